/*
 * Limits the player to a fixed number of sprite cuts, using the same press-and-release input as
 * the hinge slicer but with no hinge handling. Start resets the shared counters, allows the guide
 * line and lays out the move icons. On each release, Update slices, and the first successful cut
 * turns the guide line off. Once all moves are used, levels below 4 animate the replay button and
 * createSkipLevel runs once; the hinge slicer calls createSkipLevel as well.
 */
using System.Collections.Generic;
using UnityEngine;

public class SliceManagerScript : MonoBehaviour
{
    public int numberOfMoves = 1;

    private Vector3 mouseStartPosition;
    private bool mousePressed;
    private int sliceCounter;
    private bool isMovesMessageUpdated;

    private GameObject lblMovesMessage;

    private Sprite movesSprite;
    private AudioSource aSource;

    // Use this for initialization
    void Awake()
    {
        aSource = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        PointObjectCollisionScript.countCollision = 0;
        PointObjectCollisionScript.nMoves = 0;

        sliceCounter = 0;
        // The guide line stays allowed until the first cut that hits something.
        PlayGuideScript.isLineAllowed = true;

        movesSprite = Resources.Load<Sprite>("slice-moves");

        // Same icon layout as the hinge slicer: 4 moves start at -0.525, 3 moves at -0.35, 0.35
        // apart.
        float adjustMovesPosition = -0.35f;
        if(numberOfMoves == 1)
        {
            adjustMovesPosition = 0.0f;
        }
        else if(numberOfMoves %2 == 0)
        {
            adjustMovesPosition = - 0.35f * (numberOfMoves / 2) + 0.175f;
        }
        else
        {
            adjustMovesPosition = -0.35f * (numberOfMoves / 2);
        }
        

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
        if(sliceCounter < numberOfMoves)
        {
            var mouseCurrentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButton(0))
            {
                if (!mousePressed)
                    mouseStartPosition = mouseCurrentPosition;
                mousePressed = true;
            }
            else if(mousePressed)
            {
                var slices = new List<SpriteSlicer2DSliceInfo>();

                // Passes true where the hinge slicer passes false, and uses no tag filter.
                SpriteSlicer2D.SliceAllSprites(mouseStartPosition, mouseCurrentPosition, true, ref slices);

                mousePressed = false;

                if(slices.Count > 0)
                {
                    PlayGuideScript.isLineAllowed = false;

                    sliceCounter++;
                    // sliceCounter is incremented first, so cut n removes icon moveSlice n.
                    GameObject movesObj = GameObject.Find("moveSlice" + sliceCounter);
                    if (movesObj)
                    {
                        Destroy(movesObj.gameObject);
                    }

                    PointObjectCollisionScript.nMoves = sliceCounter;
                    aSource.Play();
                }

            }
        }
        else if (sliceCounter == numberOfMoves && !isMovesMessageUpdated)
        {
            isMovesMessageUpdated = true;
            // Levels below 4 get the replay animation, and createSkipLevel acts only above level
            // 3, so the two split on the same boundary.
            if (SceneControlManager.currentLevel < 4)
            {
                createAnimReplayEffect();
            }
            createSkipLevel();
        }
    }

    /// <summary>
    /// Expects an object named btnReplay in the scene and gives it an Animator driven by the
    /// inOutAnim controller loaded from Resources.
    /// </summary>
    private void createAnimReplayEffect()
    {
        GameObject replayButton = GameObject.Find("btnReplay");
        replayButton.AddComponent<Animator>();

        RuntimeAnimatorController animReplayCont = Resources.Load<RuntimeAnimatorController>("inOutAnim");
        Animator animReplay = replayButton.GetComponent<Animator>();
        animReplay.runtimeAnimatorController = animReplayCont;
    }

    public static void createSkipLevel()
    {
        // Does nothing at levels up to 3 or when the connection check fails.
        if (SceneControlManager.currentLevel >3 && GoogleAdsScript.checkInternetConnection())
        {
            // The skip button is built only when a rewarded ad is ready: a sprite at (1.81, -3)
            // with SkipLevelScript, a trigger CircleCollider2D and the same in/out animation.
            if(GoogleAdsScript.rewardAd.IsLoaded())
            {
                Sprite skipLevelSprite = Resources.Load<Sprite>("skip-level");
                GameObject skipLevel = new GameObject("skipLevel");
                SpriteRenderer skipLevelSpriteRender = skipLevel.AddComponent<SpriteRenderer>();
                skipLevelSpriteRender.sprite = skipLevelSprite;
                skipLevel.transform.position = new Vector3(1.81f, -3f, 0f);
                skipLevel.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

                skipLevel.AddComponent<SkipLevelScript>();

                skipLevel.AddComponent<CircleCollider2D>();
                skipLevel.GetComponent<CircleCollider2D>().isTrigger = true;


                skipLevel.AddComponent<Animator>();
                RuntimeAnimatorController anim = Resources.Load<RuntimeAnimatorController>("inOutAnim");
                Animator animR = skipLevel.GetComponent<Animator>();
                animR.runtimeAnimatorController = anim;
            }
            else
            {
                // This static counter is bumped before the check, so failures 1 to 5 trigger a new
                // request and later ones do not.
                HomeManagerScript.rewardFailCount++;
                if (HomeManagerScript.rewardFailCount < 6)
                {
                    GoogleAdsScript googleAds = new GoogleAdsScript();
                    googleAds.RequestRewardVideo();
                }
            }
        }
    }

}
