/*
 * Counts contacts with objects carrying the chosen tag. When enough contacts have happened, it
 * raises the saved level, adds score, submits it and shows the next-level button. Each first
 * tagged contact plays this object's sound and sets the touched object's animator flag. It then
 * starts a coroutine that disables that object's circle collider and destroys it once the sound's
 * length has passed. The contact counter and move count are static, so every instance shares them.
 * Untagged contacts in a few scene numbers switch off the other body's colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointObjectCollisionScript : MonoBehaviour {
    /// <summary>
    /// Static, so all instances add to one total, which is compared with numberOfObjects to detect
    /// completion.
    /// </summary>
    public static int countCollision = 0;
    public static int nMoves;
    public int numberOfObjects = 1;
    public string collisionTag = "sliceObject";
    /// <summary>
    /// Makes each instance count only its first tagged contact, even if it is touched again.
    /// </summary>
    private bool alreadyTouched;
    private AudioSource audioObject;
    // Use this for initialization
    void Awake () {
        audioObject = GetComponent<AudioSource>();
	}

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Taken from the first contact point and later resolved with GameObject.Find, which
        // returns the first active object with that name.
        string targetObject = col.contacts[0].otherCollider.name;
        string tagObject = col.gameObject.tag;

        if (collisionTag == tagObject)
        {
            if (!alreadyTouched)
            {

                
                audioObject.Play();
                countCollision++;
                alreadyTouched = true;
                Debug.Log("collision : " + countCollision + ",other collider : " + targetObject);

                GameObject contactObject = GameObject.Find(targetObject);
                Animator contactObjectAnim = contactObject.GetComponent<Animator>();
                
                contactObjectAnim.SetBool("isLevelCompleted", true);
                StartCoroutine(KillOnAnimationEnd(contactObject));


                if (countCollision >= numberOfObjects)
                {
                    // Example: nMoves of 1 gives 10 points, any other value gives 5.
                    int nScores = nMoves == 1 ? 10 : 5;
                    int currentScore = SaveLoad.LoadGameScore();
                    int currentLevel = SaveLoad.LoadGameLevel();
                    // Example: saved level 5 while playing level 5 gives 6 > 5, so the saved level
                    // becomes 6 and the score gains nScores. Replaying level 3 adds only 1.
                    if (SceneControlManager.currentLevel + 1 > currentLevel)
                    {
                        currentLevel++;
                        SaveLoad.SaveGameLevel(currentLevel);
                        currentScore += nScores;
                    }
                    else
                    {
                        currentScore++;
                    }

                    SaveLoad.SaveGameScore(currentScore);
                    GameLeaderBoard.SubmitScore(currentScore);
                    
                    FirebaseAnalyticsScript.logAnalyticsEvent("Level completed : "+SceneControlManager.currentLevel);
                }
            }

        }
        else
        {
            int currentScene = SceneControlManager.currentLevel;
            // In scenes 35, 58, 47 and 44, an untagged body loses its polygon collider, and in 47
            // also its box collider, so it stops colliding after one touch.
            if (currentScene == 35 || currentScene == 58 || currentScene == 47 || currentScene == 44) { 
                if (col.gameObject.GetComponent<PolygonCollider2D>() != null) {
                    col.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
                }
                if (currentScene==47 &&  col.gameObject.GetComponent<BoxCollider2D>() != null) {
                    col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }


    }

    void OnCollisionExit2D(Collision2D obj)
    {
    }

    IEnumerator KillOnAnimationEnd(GameObject contactObject)
    {

        // Runs before any wait, so the object cannot trigger another contact while the sound
        // plays.
        contactObject.GetComponent<CircleCollider2D>().enabled = false;
        // Uses the shared counter at coroutine start, and the skip button may be absent, hence the
        // null check.
        if (countCollision >= numberOfObjects)
        {
            GameObject nextBtnObject = GameObject.Find("btnNextLevel");
            Animator animator = nextBtnObject.GetComponent<Animator>();
            animator.enabled = true;
            animator.SetBool("showNext", true);
            GameObject replayBtnObject = GameObject.Find("btnReplay");
            Destroy(replayBtnObject);
            GameObject skipButtonObject = GameObject.Find("skipLevel");
            if (skipButtonObject != null)
            {
                Destroy(skipButtonObject);
            }

        }
        // Waits for this object's clip length so the sound and animation finish before the
        // destroy.
        yield return new WaitForSeconds(audioObject.clip.length);
        Destroy(contactObject);
    }
}
