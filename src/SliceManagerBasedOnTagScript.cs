/*
 * Counts the player's drag-to-slice moves against a per-level limit and shows one icon for each
 * remaining move. Update records where a mouse drag starts and, on release, slices tagged sprites
 * along the drag line. A cut that hits something uses up a move, removes an icon and stores the
 * count in PointObjectCollisionScript. Once all moves are spent, it runs its end-of-moves step
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SliceManagerBasedOnTagScript : MonoBehaviour {
	
	private Vector3 mouseStartPosition;
	private bool mousePressed;
	private int sliceCounter;
	private bool isMovesMessageUpdated=false;

	public int numberOfMoves=1;
	private Sprite movesSprite;
	GameObject lblMovesMessage;

	AudioSource aSource;
	
	void Awake() {
		aSource = GetComponent<AudioSource>();
	}
	// Use this for initialization
	void Start () {
		// Resets the static counters left over from a previous level or retry.
		PointObjectCollisionScript.countCollision = 0;
		PointObjectCollisionScript.nMoves = 0;
		
		sliceCounter = 0;

		movesSprite = Resources.Load<Sprite> ("slice-moves");
		float posX=-0.35f;
		if(numberOfMoves==1) {
			posX = 0f;
		} else	if(numberOfMoves%2==0) {
			// Example: 2 moves start at -0.35 + 0.175 = -0.175, giving icons at -0.175 and 0.175.
			posX = -0.35f * (numberOfMoves/2) + 0.175f;
		} else {
			posX = -0.35f * (numberOfMoves/2);
		}
		// Icons are numbered down from the left, so moveSlice1 is the rightmost and is the first
		// one removed.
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
					// Slice the sprites!
					List<SpriteSlicer2DSliceInfo> slicedItems = new List<SpriteSlicer2DSliceInfo>();
					
					// We will only slice sprites that have the sliceObject tag.
					SpriteSlicer2D.SliceAllSprites(mouseStartPosition, mousePosition, true, ref slicedItems, "sliceObject");
					
					// Reset the mouse state:
					mousePressed = false;
					// A drag that cuts nothing costs no move.
					if(slicedItems.Count > 0) {
						sliceCounter++;
						GameObject movesObject =GameObject.Find ("moveSlice"+sliceCounter);
						if(movesObject) {
							Destroy(movesObject.gameObject);
						}
						PointObjectCollisionScript.nMoves = sliceCounter;
						aSource.Play();

					}
				}
			}
		}else if(sliceCounter == numberOfMoves && !isMovesMessageUpdated) {
			isMovesMessageUpdated=true;
			// Only levels below 4 animate the replay button.
			if (SceneControlManager.currentLevel < 4) {
				createAnimReplayEffect ();
			}
			SliceManagerScript.createSkipLevel();
		}
		
	}

	void createAnimReplayEffect() {
		GameObject replayObj = GameObject.Find ("btnReplay");
		replayObj.AddComponent<Animator> ();
		RuntimeAnimatorController animReplayCont = Resources.Load<RuntimeAnimatorController> ("inOutAnim");
		Animator animReplay = replayObj.GetComponent<Animator> ();
		animReplay.runtimeAnimatorController = animReplayCont;
	}

	
}
