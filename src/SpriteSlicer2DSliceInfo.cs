/*
 * Holds the result of cutting one sprite: the original object, where the cut line entered and left
 * it, and the resulting pieces.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteSlicer2DSliceInfo
{
    List<GameObject> m_ChildObjects = new List<GameObject>();

    public GameObject SlicedObject { get; set; }

    public Vector2 SliceEnterWorldPosition { get; set; }

    public Vector2 SliceExitWorldPosition { get; set; }

    public List<GameObject> ChildObjects { get { return m_ChildObjects; } set { m_ChildObjects = value; } }
}
