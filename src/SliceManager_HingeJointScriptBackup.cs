/*
 * Counts slicing moves against a limit and shows them as used / total text in the lblMoves label.
 * On mouse release it slices sprites along the drag, filtered by sliceTag plus hingeObject unless
 * sliceTag is "none". It pins hingeObject pieces with a HingeJoint2D at whichever of two anchor
 * pairs has its anchor nearer the piece's vertex average. The piece taken while the hinge count is
 * 1 is hinged at once; later ones are collected for each sliced sprite, and only the nearest is
 * hinged. Once the limit is reached, input is simply ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SliceManager_HingeJointScriptBackup : MonoBehaviour {
	
	private Vector3 mouseStartPosition;
	private bool mousePressed;
	private int sliceCounter;
	public int numberOfMoves=1;
	/// <summary>
	/// Keeps counting across all cuts and is not reset in Start.
	/// </summary>
	public int hingeCounter;
	public string sliceTag="none";

	GameObject lblMoves;

	AudioSource aSource;
	public Vector2 anchor1;
	public Vector2 connectedAnchor1;
	public Vector2 anchor2;
	public Vector2 connectedAnchor2;
	
	public class  HingeSliceObjectClass
	{
		public GameObject hingeObject;
		public float distance;
		public Vector2 hingeAnchor;
		public Vector2 hingeAncherConnected;
	}
	
	void Awake() {
		aSource = GetComponent<AudioSource>();
	}
	// Use this for initialization
	void Start () {
		PointObjectCollisionScript.countCollision = 0;
		PointObjectCollisionScript.nMoves = 0;
		
		sliceCounter = 0;
		// lblMoves must exist with a Text component; at start it shows, for example, "0 / 3".
		lblMoves = GameObject.Find ("lblMoves");
		lblMoves.GetComponent<Text>().text = sliceCounter.ToString() + " / " + numberOfMoves.ToString ();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (sliceCounter < numberOfMoves) {
			var mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			if (Input.GetMouseButton (0)) {
				if (!mousePressed) {
					mouseStartPosition = mousePosition;
				}
				mousePressed = true;
			} else {
				if (mousePressed == true) {
					List<SpriteSlicer2DSliceInfo> slicedItems = new List<SpriteSlicer2DSliceInfo> ();
					if(sliceTag=="none") {
						SpriteSlicer2D.SliceAllSprites (mouseStartPosition, mousePosition, false, ref slicedItems);
					} else {
						string tagFilter = sliceTag + " | hingeObject";
						SpriteSlicer2D.SliceAllSprites (mouseStartPosition, mousePosition, false, ref slicedItems, tagFilter);
					}
					mousePressed = false;
					if (slicedItems.Count > 0) {
						sliceCounter++;
						for (int i = 0; i < slicedItems.Count; i++) {
							List<HingeSliceObjectClass> slicedHingeItems = new List<HingeSliceObjectClass> ();
							for (int j = 0; j < slicedItems [i].ChildObjects.Count; j++) {
								GameObject sliceitem = slicedItems [i].ChildObjects [j];
								if (sliceitem.tag == "hingeObject") {
									hingeCounter++;
									PolygonCollider2D poligon = sliceitem.GetComponent<PolygonCollider2D> ();
									// Distances here run from anchor1 and anchor2, not the
									// connected anchors, to the world-space vertex average of the
									// piece.
									Vector3 vectorCenter=FindCenter (poligon);
									float d1 = Vector2.Distance (anchor1, vectorCenter);
									float d2 = Vector2.Distance (anchor2, vectorCenter);
									// Only a count of exactly 1 takes the direct path, so with the
									// counter starting at 0, just the very first hinge piece is
									// hinged unconditionally.
									if (hingeCounter == 1) {
										
										
										Vector2 anchor;
										Vector2 connectedAnchor;
										
										// Ties go to pair 1 because the test is strict.
										if (d2 < d1) {
											anchor = anchor2;
											connectedAnchor = connectedAnchor2;
										} else {   
											anchor = anchor1;
											connectedAnchor = connectedAnchor1;
											
										}
										sliceitem.AddComponent<HingeJoint2D> ();
										sliceitem.GetComponent<HingeJoint2D> ().anchor = anchor;
										sliceitem.GetComponent<HingeJoint2D> ().connectedAnchor = connectedAnchor;
										sliceitem.GetComponent<HingeJoint2D> ().enableCollision = true;
										Debug.Log("name : "+sliceitem.name+","+d1+","+d2);
										
									} else {
										
										
										float dist;
										Vector2 anchor;
										Vector2 connectedAnchor;
										
										
										
										// Records the shorter distance and its pair for the
										// nearest-piece pass below.
										if (d2 < d1) {
											dist = d2;
											anchor = anchor2;
											connectedAnchor = connectedAnchor2;
										} else {
											dist = d1;			
											anchor = anchor1;
											connectedAnchor = connectedAnchor1;
										}
										HingeSliceObjectClass hingeSliceObject = new HingeSliceObjectClass ();
										hingeSliceObject.hingeObject = sliceitem;
										hingeSliceObject.distance = dist;
										hingeSliceObject.hingeAnchor = anchor;
										hingeSliceObject.hingeAncherConnected = connectedAnchor;
										slicedHingeItems.Add (hingeSliceObject);
										Debug.Log("name : "+sliceitem.name+","+d1+","+d2);
									}
								}
							}
							
							if (slicedHingeItems.Count > 0) {
								int closesthingeObjectIndex = 0;
								float closestDistance = slicedHingeItems [0].distance;
								// Linear scan for the smallest distance; the earliest piece wins
								// ties.
								for (int k = 0; k < slicedHingeItems.Count; k++) {
									
									if (slicedHingeItems [k].distance < closestDistance) {
										closestDistance = slicedHingeItems [k].distance;
										closesthingeObjectIndex = k;
									}
								}
								GameObject hingeSliceObject = slicedHingeItems [closesthingeObjectIndex].hingeObject;
								// One joint per sliced sprite after the first hinge; that sprite's
								// other hinge pieces stay free.
								hingeSliceObject.AddComponent<HingeJoint2D> ();
								hingeSliceObject.GetComponent<HingeJoint2D> ().anchor = slicedHingeItems [closesthingeObjectIndex].hingeAnchor;
								hingeSliceObject.GetComponent<HingeJoint2D> ().connectedAnchor = slicedHingeItems [closesthingeObjectIndex].hingeAncherConnected;
								hingeSliceObject.GetComponent<HingeJoint2D> ().enableCollision = true;
							}
							
							
							
							
						}
						// Fetched again on each cut before updating, for example to "2 / 3" after
						// the second counted move.
						lblMoves = GameObject.Find ("lblMoves");
						lblMoves.GetComponent<Text>().text = sliceCounter.ToString() + " / " + numberOfMoves.ToString ();
						PointObjectCollisionScript.nMoves = sliceCounter;
						aSource.Play();
						
					}
				}
			}
		}
		
	}
	/// <summary>
	/// World-space vertex of the collider nearest to point, or Vector3.zero if there are no
	/// vertices.
	/// </summary>
	Vector2 FindClosest(PolygonCollider2D poly, Vector2 point)
	{
		float closestDistance = Mathf.Infinity;
		Vector3 closest = Vector3.zero;
		
		foreach (Vector2 localPoint in poly.points)
		{
			Vector3 worldPoint = poly.transform.TransformPoint (localPoint);
			float distance = Vector2.Distance (worldPoint, point);
			
			if (distance < closestDistance)
			{
				closestDistance = distance;
				closest = worldPoint;
			}
		}
		
		return closest;
	}
	
	/// <summary>
	/// Distance from point to the nearest world-space vertex, or Infinity if there are no vertices.
	/// </summary>
	float FindClosestDistance(PolygonCollider2D poly, Vector2 point)
	{
		float closestDistance = Mathf.Infinity;
		
		foreach (Vector2 localPoint in poly.points)
		{
			Vector3 worldPoint = poly.transform.TransformPoint (localPoint);
			float distance = Vector2.Distance (worldPoint, point);
			
			if (distance < closestDistance)
			{
				closestDistance = distance;
				
			}
		}
		
		return closestDistance;
	}
	
	/// <summary>
	/// Mean of the world-space vertices, used as the piece centre in the distance test above.
	/// </summary>
	Vector3 FindCenter(PolygonCollider2D poly)
	{
		Vector3 totalpoints = Vector3.zero;
		
		foreach (Vector2 localPoint in poly.points)
		{
			Vector3 worldPoint = poly.transform.TransformPoint (localPoint);
			totalpoints += worldPoint;
		}
		
		return totalpoints /poly.points.Length;
		
	}
	

	
	
}
