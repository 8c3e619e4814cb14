using UnityEngine;

/// <summary>
/// Added to the piece hung on its hinge in level 27; it adds no behaviour of its own.
/// </summary>
public class CustomLevelScript2 : MonoBehaviour
{
}
