/*
 * Limits slicing moves as a row of icons, like the tag-based manager, but pieces tagged
 * hingeObject that come out of a cut are pinned with a HingeJoint2D to one of two configured
 * anchor pairs. Each piece uses the pair whose connected anchor lies nearer the centre of the
 * piece's collider bounds. While the running hinge count is two or less, each such piece is hinged
 * at once; after that, only the nearest hinge piece of each sliced sprite is hinged. Helper
 * methods measure polygon colliders in world space and compute a polygon centroid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SliceManager_HingeJointScript : MonoBehaviour {
	
	private Vector3 mouseStartPosition;
	private bool mousePressed;
	private int sliceCounter;
	public int numberOfMoves=1;
	/// <summary>
	/// Public and not reset in Start, so it counts hinge pieces over every cut and starts from the
	/// inspector value.
	/// </summary>
	public int hingeCounter;
	public string sliceTag="none";
	bool isMovesMessageUpdated=false;
	private Sprite movesSprite;

	AudioSource aSource;
	/// <summary>
	/// anchor is local to the hinged piece. With no connectedBody set, connectedAnchor is a world
	/// point, which is why it is also the point that distances are measured from.
	/// </summary>
	public Vector2 anchor1;
	public Vector2 connectedAnchor1;
	public Vector2 anchor2;
	public Vector2 connectedAnchor2;

	/// <summary>
	/// One candidate for a hinge: the piece, its distance to the nearer connected anchor and that
	/// pair's anchors.
	/// </summary>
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
		movesSprite = Resources.Load<Sprite> ("slice-moves");
		// Centres the row of move icons around x = 0: 4 moves start at -0.525, 3 moves at -0.35,
		// each icon 0.35 apart.
		float posX=-0.35f;
		if(numberOfMoves==1) {
			posX = 0f;
		} else	if(numberOfMoves%2==0) {
			posX = -0.35f * (numberOfMoves/2) + 0.175f;
		} else {
			posX = -0.35f * (numberOfMoves/2);
		}
		for (int i = numberOfMoves; i > 0; i--) {
			GameObject movesObject = new GameObject ("moveSlice" + i);
			SpriteRenderer movesSpriteRenderer = movesObject.AddComponent<SpriteRenderer> ();
			movesSpriteRenderer.sprite = movesSprite;
			movesObject.transform.position = new Vector3 (posX, 4.58f, 0);
			movesObject.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
			posX += 0.35f;
		}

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
						// The filter adds hinge pieces to the set tag; the field itself stays as set.
						string tagFilter = sliceTag + " | hingeObject";
						SpriteSlicer2D.SliceAllSprites (mouseStartPosition, mousePosition, false, ref slicedItems, tagFilter);
					}
					mousePressed = false;
					if (slicedItems.Count > 0) {
						sliceCounter++;
						for (int i = 0; i < slicedItems.Count; i++) {
							// A fresh list for each sliced sprite, so the nearest-piece rule adds
							// at most one extra joint per sprite that was cut.
							List<HingeSliceObjectClass> slicedHingeItems = new List<HingeSliceObjectClass> ();
							for (int j = 0; j < slicedItems [i].ChildObjects.Count; j++) {
								GameObject sliceitem = slicedItems [i].ChildObjects [j];
								if (sliceitem.tag == "hingeObject") {
									hingeCounter++;
									PolygonCollider2D poligon = sliceitem.GetComponent<PolygonCollider2D> ();
									Debug.Log("name : "+sliceitem.name+",poly center : "+poligon.bounds.center);


									// bounds.center is the world-space centre of the collider's
									// bounding box, not its centroid. Example: a centre at (1,0)
									// with connected anchors (0,0) and (3,0) gives d1 = 1 and d2 =
									// 2, so pair 1 is used; equal distances also pick pair 1.
									float d1 = Vector2.Distance (connectedAnchor1, poligon.bounds.center);
									float d2 = Vector2.Distance (connectedAnchor2, poligon.bounds.center);

									// With the counter starting at 0, the first two hinge pieces
									// produced are hinged directly, whichever sprite they come
									// from.
									if (hingeCounter <= 2) {


										Vector2 anchor;
										Vector2 connectedAnchor;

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
										// Lets the hinged piece still collide with the body it is
										// jointed to.
										sliceitem.GetComponent<HingeJoint2D> ().enableCollision = true;
										Debug.Log("hingecount : "+hingeCounter+",name : "+sliceitem.name+",d1 : "+d1+",d2 : "+d2);
									
									} else {
		
									
										float dist;
										Vector2 anchor;
										Vector2 connectedAnchor;


				
										// Past the direct-hinge limit, the piece is only recorded,
										// with the shorter of its two distances.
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
									}
								}
							}

							if (slicedHingeItems.Count > 0) {
								int closesthingeObjectIndex = 0;
								float closestDistance = slicedHingeItems [0].distance;
								// The strict < keeps the earliest piece on ties; index 0 is both
								// the start value and the first one compared, so a one-item list
								// picks it.
								for (int k = 0; k < slicedHingeItems.Count; k++) {
									
									if (slicedHingeItems [k].distance < closestDistance) {
										closestDistance = slicedHingeItems [k].distance;
										closesthingeObjectIndex = k;
									}
									PolygonCollider2D poligon = slicedHingeItems [k].hingeObject.GetComponent<PolygonCollider2D> ();
									string obName=slicedHingeItems [k].hingeObject.name;
									Debug.Log("name : "+obName+", max : "+poligon.bounds.max+",min : "+poligon.bounds.min+",center : "+poligon.bounds.center+",extents: "+poligon.bounds.extents);
								}
								// Only this nearest piece gets a joint; the sprite's other hinge
								// pieces are left free.
								GameObject hingeSliceObject = slicedHingeItems [closesthingeObjectIndex].hingeObject;
								hingeSliceObject.AddComponent<HingeJoint2D> ();
								hingeSliceObject.GetComponent<HingeJoint2D> ().anchor = slicedHingeItems [closesthingeObjectIndex].hingeAnchor;
								hingeSliceObject.GetComponent<HingeJoint2D> ().connectedAnchor = slicedHingeItems [closesthingeObjectIndex].hingeAncherConnected;
								hingeSliceObject.GetComponent<HingeJoint2D> ().enableCollision = true;
							}




						}

						// Removes the icon whose number equals the moves used, so icons disappear
						// from the right, one per cut.
						GameObject movesObject =GameObject.Find ("moveSlice"+sliceCounter);
						if(movesObject) {
							Destroy(movesObject.gameObject);
						}
						PointObjectCollisionScript.nMoves = sliceCounter;
						aSource.Play();

					}
				}
			}
		} else if (sliceCounter == numberOfMoves && !isMovesMessageUpdated) {
			isMovesMessageUpdated = true;
			if (SceneControlManager.currentLevel < 4) {
				createAnimReplayEffect ();
			}
			SliceManagerScript.createSkipLevel ();
		}

	}
	/// <summary>
	/// Returns the world position of the collider vertex nearest to point, or Vector3.zero if the
	/// collider has no points.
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
	/// Same search as FindClosest, but returns the distance itself, or Infinity when there are no
	/// points.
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
	/// Averages the collider's vertices in world space; for uneven polygons this vertex mean
	/// differs from the area centroid.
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

	/// <summary>
	/// Area centroid of points[0..lastPointIndex] by the shoelace formula, closing the polygon from
	/// the last point back to the first. Example: the square (0,0),(2,0),(2,2),(0,2) with
	/// lastPointIndex 3 sums factors to 8, giving area 4 and centroid (1,1).
	/// </summary>
	public static Vector2 CalculateCentroid(Vector2[] points, int lastPointIndex)
	{
		float cx = 0;
		float cy = 0;
		float area = 0;
		float factor = 0;
		Vector2 centroid = new Vector2(0, 0);
		for (int i = 0; i <= lastPointIndex; i++)
		{
			int j;
			j = (i + 1) % (lastPointIndex + 1);
			factor = points[i].x * points[j].y - points[j].x * points[i].y;
			area += factor;
			cx += (points[i].x + points[j].x) * factor;
			cy += (points[i].y + points[j].y) * factor;
		}
		area *= 0.5f;
		cx *= (1 / (6 * area));
		cy *= (1 / (6 * area));
		centroid = new Vector2(cx, cy);
		
		return centroid;
	}

	/// <summary>
	/// btnReplay must exist in the scene, since Find returns null otherwise; the inOutAnim
	/// controller is loaded from a Resources folder.
	/// </summary>
	void createAnimReplayEffect() {
		GameObject replayObj = GameObject.Find ("btnReplay");
		replayObj.AddComponent<Animator> ();
		RuntimeAnimatorController animReplayCont = Resources.Load<RuntimeAnimatorController> ("inOutAnim");
		Animator animReplay = replayObj.GetComponent<Animator> ();
		animReplay.runtimeAnimatorController = animReplayCont;
	}



}
