/*
 * Turns mouse drags into a limited number of sprite cuts and re-attaches hinge joints to pieces
 * cut from hinged objects. Start resets the shared move and collision counters and lays out one
 * icon per allowed cut. On each button release, Update slices along the drag line; a cut that hits
 * something uses one move, removes one icon and plays the sound. Pieces tagged as hinge pieces
 * look up joints by a name derived from their own and get a copy of the nearest joint's settings.
 * When all moves are used, the shared skip-level routine runs once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SliceManagerHingeJointScriptNew : MonoBehaviour
{
    /// <summary>
    /// Cuts allowed in the level; it also sets how many icons Start creates and when Update stops
    /// reading input.
    /// </summary>
    public int numberOfMoves = 1;
    /// <summary>
    /// The value "none" slices every sprite; any other value is turned into a tag filter in Update.
    /// </summary>
    public string sliceTag = "none";

    private Vector3 mouseStartPosition;
    private bool mousePressed;
    /// <summary>
    /// Counts successful cuts only; a release that cuts nothing leaves it unchanged.
    /// </summary>
    private int sliceCounter;

    /// <summary>
    /// When set, hinged pieces heavier than 0.44 are narrowed by an extra 0.015 on x.
    /// </summary>
    public bool fallingAdjustment;

    /// <summary>
    /// Keeps the moves-exhausted branch of Update from calling createSkipLevel again on every
    /// frame.
    /// </summary>
    private bool isMovesMessageUpdated;
    private Sprite movesSprite;
    private AudioSource aSource;

    /// <summary>
    /// Pairs a cut piece with a loaded HingeJoint2D whose name matches the piece's derived parent
    /// name; distance runs from the joint's connectedAnchor to the piece's collider centre and
    /// decides which candidate wins.
    /// </summary>
    public class HingeSliceObjectClass
    {
        public GameObject hingeObject;
        public float distance;
        public HingeJoint2D hingeParentObject;
    }

    // Use this for initialization
    void Awake()
    {
        // Start and Update need this AudioSource on the same object, because it plays on every
        // successful cut.
        aSource = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        // These static counters are shared with PointObjectCollisionScript; statics keep their
        // values across scene loads, so each scene resets them.
        PointObjectCollisionScript.countCollision = 0;
        PointObjectCollisionScript.nMoves = 0;

        sliceCounter = 0;

        // Leftmost icon x so the row is centred: 1 move gives 0; 4 moves gives -0.35*2 + 0.175 =
        // -0.525; 3 moves gives -0.35*1 = -0.35. Integer division drops the half for odd counts.
        float adjustMovesPosition = -0.35f;
        if (numberOfMoves == 1)
        {
            adjustMovesPosition = 0.0f;
        }
        else if (numberOfMoves % 2 == 0)
        {
            adjustMovesPosition = -0.35f * (numberOfMoves / 2) + 0.175f;
        }
        else
        {
            adjustMovesPosition = -0.35f * (numberOfMoves / 2);
        }

        movesSprite = Resources.Load<Sprite>("slice-moves");

        // Icons are named moveSlice{n} so Update can find and destroy one per used cut; i counts
        // down, so moveSlice1 is the rightmost icon.
        for (int i = numberOfMoves; i > 0; i--)
        {
            GameObject movesGameObj = new GameObject("moveSlice" + i);
            SpriteRenderer movesSpriteRenderer = movesGameObj.AddComponent<SpriteRenderer>();
            movesSpriteRenderer.sprite = movesSprite;
            movesGameObj.transform.position = new Vector3(adjustMovesPosition, 4.58f, 0f);
            movesGameObj.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
            adjustMovesPosition = adjustMovesPosition + 0.35f;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (sliceCounter < numberOfMoves)
        {
            // The position is read on every frame, so the release frame has the end point of the
            // drag.
            var mouseCurrentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButton(0))
            {
                // Only the first frame of a press stores the start, so holding the button keeps
                // the original point.
                if (!mousePressed)
                    mouseStartPosition = mouseCurrentPosition;
                mousePressed = true;
            }
            else if (mousePressed)
            {
                // SliceAllSprites fills this list with one entry per sprite that was cut.
                var slices = new List<SpriteSlicer2DSliceInfo>();

                if (sliceTag == "none")
                {
                    SpriteSlicer2D.SliceAllSprites(mouseStartPosition, mouseCurrentPosition, false, ref slices);
                }
                else
                {
                    // The filter adds hinge pieces to the set tag; the field itself stays as set.
                    string tagFilter = sliceTag + " | hingeObject";
                    SpriteSlicer2D.SliceAllSprites(mouseStartPosition, mouseCurrentPosition, false, ref slices, tagFilter);
                }

                // This is reset before the results are checked, so a drag that cut nothing still
                // ends and the next press starts a new line.
                mousePressed = false;

                if (slices.Count > 0)
                {
                    sliceCounter++;

                    // Hinge handling runs per sliced sprite, and the tiny-hinge list collects,
                    // from that sprite's pieces only, those with exactly one matching joint.
                    for (int s = 0; s < slices.Count; s++)
                    {
                        List<HingeSliceObjectClass> objectListForTinyHinge = new List<HingeSliceObjectClass>();
                        for (int i = 0; i < slices[s].ChildObjects.Count; i++)
                        {
                            GameObject curObj = slices[s].ChildObjects[i];

                            if (curObj.tag == "hingeObject" || curObj.tag == "hingeObject1")
                            {
                                // The parent name is the piece's name minus its last
                                // underscore-separated part; for example, "Left_Arm_3" gives
                                // "Left_Arm", and a name without an underscore gives an empty
                                // string.
                                string[] parentName = curObj.name.Split('_');
                                string curObjParentName = string.Empty;
                                for (int j = 0; j < parentName.Length - 1; j++)
                                {
                                    if (j > 0)
                                        curObjParentName += "_";
                                    curObjParentName += parentName[j];
                                }

                                // Every loaded HingeJoint2D, inactive ones included, is searched
                                // again for each hinge piece.
                                HingeJoint2D[] hingeJoints = Resources.FindObjectsOfTypeAll<HingeJoint2D>();
                                List<HingeSliceObjectClass> hingeParentFoundList = new List<HingeSliceObjectClass>();

                                PolygonCollider2D curObjCollider = curObj.GetComponent<PolygonCollider2D>();
                                for (int j = 0; j < hingeJoints.Length; j++)
                                {
                                    if (hingeJoints[j].name == curObjParentName.Trim())
                                    {
                                        HingeSliceObjectClass hingeSliceObject = new HingeSliceObjectClass();
                                        hingeSliceObject.distance = Vector2.Distance(hingeJoints[j].connectedAnchor, curObjCollider.bounds.center);
                                        hingeSliceObject.hingeObject = curObj;
                                        hingeSliceObject.hingeParentObject = hingeJoints[j];
                                        hingeParentFoundList.Add(hingeSliceObject);
                                    }
                                }

                                Debug.Log("parent name : " + curObjParentName + "  ,,object name : " + curObj.name + " ,hingeCount :" + hingeParentFoundList.Count);
                                // When several joints share the name, the one whose
                                // connectedAnchor is nearest the piece's collider centre is
                                // copied; for example, distances 0.8, 0.3 and 0.5 pick index 1.
                                if (hingeParentFoundList.Count>1)
                                {
                                    int hingeIndex = 0;
                                    float prevDistance = hingeParentFoundList[0].distance;
                                    for (int j = 0; j < hingeParentFoundList.Count; j++)
                                    {
                                        if (hingeParentFoundList[j].distance < prevDistance)
                                        {
                                            prevDistance = hingeParentFoundList[j].distance;
                                            hingeIndex = j;
                                        }
                                    }
                                    
                                    // The new joint copies anchors, motor and limits from the
                                    // chosen joint, while enableCollision is forced on rather than
                                    // copied.
                                    curObj.AddComponent<HingeJoint2D>();
                                    curObj.GetComponent<HingeJoint2D>().anchor = hingeParentFoundList[hingeIndex].hingeParentObject.anchor;
                                    curObj.GetComponent<HingeJoint2D>().connectedAnchor = hingeParentFoundList[hingeIndex].hingeParentObject.connectedAnchor;

                                    curObj.GetComponent<HingeJoint2D>().enableCollision = true;

                                    curObj.GetComponent<HingeJoint2D>().motor = hingeParentFoundList[hingeIndex].hingeParentObject.motor;
                                    curObj.GetComponent<HingeJoint2D>().useMotor = hingeParentFoundList[hingeIndex].hingeParentObject.useMotor;
                                    curObj.GetComponent<HingeJoint2D>().limits = hingeParentFoundList[hingeIndex].hingeParentObject.limits;
                                    curObj.GetComponent<HingeJoint2D>().useLimits = hingeParentFoundList[hingeIndex].hingeParentObject.useLimits;

                                    Vector3 localScale = curObj.GetComponent<Transform>().localScale;

                                    // Every piece hinged in this branch is narrowed by 0.002 on x,
                                    // and the falling adjustment takes 0.015 more off heavy
                                    // pieces.
                                    localScale.x -= 0.002f;
                                    if(fallingAdjustment)
                                    {
                                        // With fallingAdjustment on, the piece is expected to
                                        // carry a Rigidbody2D.
                                        Rigidbody2D curRigid = curObj.GetComponent<Rigidbody2D>();
                                        if(curRigid.mass > 0.44)
                                        {
                                            localScale.x -= 0.015f;
                                        }
                                    }
                                    curObj.GetComponent<Transform>().localScale = localScale;
                                }
                                else if (hingeParentFoundList.Count > 0)
                                {
                                    // With exactly one match, hinging waits until all pieces of
                                    // this sprite have been seen.
                                    objectListForTinyHinge.Add(hingeParentFoundList[0]);
                                }

                            }

                        }
                        // Of this sprite's single-match pieces, only the one nearest its joint
                        // gets a HingeJoint2D; the others stay unhinged, and this path changes no
                        // scale.
                        if(objectListForTinyHinge.Count>0)
                        {
                            int hingeIndex = 0;
                            float prevDistance = objectListForTinyHinge[0].distance;
                            for (int j = 0; j < objectListForTinyHinge.Count; j++)
                            {
                                if (objectListForTinyHinge[j].distance < prevDistance)
                                {
                                    prevDistance = objectListForTinyHinge[j].distance;
                                    hingeIndex = j;
                                }
                            }

                            GameObject curObj = objectListForTinyHinge[hingeIndex].hingeObject;
                            curObj.AddComponent<HingeJoint2D>();
                            curObj.GetComponent<HingeJoint2D>().anchor = objectListForTinyHinge[hingeIndex].hingeParentObject.anchor;
                            curObj.GetComponent<HingeJoint2D>().connectedAnchor = objectListForTinyHinge[hingeIndex].hingeParentObject.connectedAnchor;

                            curObj.GetComponent<HingeJoint2D>().enableCollision = true;

                            curObj.GetComponent<HingeJoint2D>().motor = objectListForTinyHinge[hingeIndex].hingeParentObject.motor;
                            curObj.GetComponent<HingeJoint2D>().useMotor = objectListForTinyHinge[hingeIndex].hingeParentObject.useMotor;
                            curObj.GetComponent<HingeJoint2D>().limits = objectListForTinyHinge[hingeIndex].hingeParentObject.limits;
                            curObj.GetComponent<HingeJoint2D>().useLimits = objectListForTinyHinge[hingeIndex].hingeParentObject.useLimits;

                            int currentLevel = SceneControlManager.currentLevel;
                            // Only level 27 adds an extra script to the re-hinged piece; other
                            // levels fall through.
                            switch (currentLevel)
                            {
                                case 27:
                                    curObj.AddComponent<CustomLevelScript2>();
                                    break;
                            }
                        }
                    }

                    // sliceCounter was already incremented, so the first cut removes moveSlice1,
                    // the rightmost icon.
                    GameObject movesObj = GameObject.Find("moveSlice" + sliceCounter);
                    if (movesObj)
                    {
                        Destroy(movesObj.gameObject);
                    }

                    // Publishes the moves used to the shared counter that Start reset.
                    PointObjectCollisionScript.nMoves = sliceCounter;
                    aSource.Play();
                }

            }
        }
        else if (sliceCounter == numberOfMoves && !isMovesMessageUpdated)
        {
            // Runs once when the moves reach the limit; createSkipLevel lives on
            // SliceManagerScript and both slicers share it.
            isMovesMessageUpdated = true;
            SliceManagerScript.createSkipLevel();
        }
    }

}
