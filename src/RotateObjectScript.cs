/*
 * Spins this object about its z axis at speed degrees per second.
 */
using UnityEngine;

public class RotateObjectScript : MonoBehaviour
{
    public int speed = 100;
    //get speed of rotation

    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, Time.deltaTime*speed));
    }
}
