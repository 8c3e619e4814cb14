using UnityEngine;

/// <summary>
/// Attached to the main camera; it does nothing at start.
/// </summary>
public class MainCameraScript : MonoBehaviour {

	// Use this for initialization
	private void Start () {
        
    }
}
