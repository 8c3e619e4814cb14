/*
 * Drives the end-of-level buttons: Start resizes the home, replay and next-level buttons if they
 * are found, and the handlers load the home scene, reload the current scene or load the next
 * level. The static counters persist across scene loads and are read by the slice managers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SceneControlManager : MonoBehaviour
{

	/// <summary>
	/// Static, so it survives Application.LoadLevel; btnNextLevelClicked sets it to the level being
	/// loaded.
	/// </summary>
	public static int currentLevel;
	public static int playingLevel;
	public static int retryLevelCount;


	// Use this for initialization
	void Start ()
	{
		GameObject objBtnHome = GameObject.Find ("btnHome");
		if (objBtnHome != null) {
			Button btnHome = objBtnHome.GetComponent<Button> ();
			RectTransform btnHomeRectTransform = btnHome.GetComponent<RectTransform> ();
			btnHomeRectTransform.sizeDelta = new Vector2 (26, 24);
		}
		GameObject objReplay = GameObject.Find ("btnReplay");
		if (objReplay != null) {
			Button btnReplay = objReplay.GetComponent<Button> ();
			RectTransform btnReplayRectTransform = btnReplay.GetComponent<RectTransform> ();
			btnReplayRectTransform.sizeDelta = new Vector2 (24, 24);
		}
		GameObject objBtnNextLevel = GameObject.Find ("btnNextLevel");
		if (objBtnNextLevel != null) {
			Button btnNextLevel = objBtnNextLevel.GetComponent<Button> ();
			RectTransform btnNextLevelRectTransform = btnNextLevel.GetComponent<RectTransform> ();
			btnNextLevelRectTransform.sizeDelta = new Vector2 (26, 24);
		}

		
	}

	public void btnHomeClicked ()
	{
		retryLevelCount = 0;
		Application.LoadLevel ("LevelHomeScene");
	}

	public void btnReplayClicked ()
	{
		retryLevelCount++;
		Debug.Log ("retry : " + retryLevelCount);
		// Example: the fifth replay in a row makes the count 5, and 5 % 5 is 0, so an interstitial
		// is shown and the count restarts at 0.
		if ((retryLevelCount % 5) == 0 && retryLevelCount > 0) {
			retryLevelCount = 0;
			GoogleAdsScript googleAds = new GoogleAdsScript ();
			googleAds.showInterstitial ();
		}
		Application.LoadLevel (Application.loadedLevel);

	}

	public  void btnNextLevelClicked (int level)
	{
		int playCounter = PlayerPrefs.GetInt("PlayCount");
		retryLevelCount = 0;
		playCounter++;
		// Example: a stored count of 2 becomes 3 and triggers an ad. The count is never reset, so
		// 6, 9 and so on trigger it too.
		if ((playCounter % 3) == 0 && playCounter > 0) {
			GoogleAdsScript googleAds = new GoogleAdsScript ();
			googleAds.showInterstitial ();
		}
		// The argument is the level just played, so level 3 loads scene Level_4, or ComingSoon if
		// 4 exceeds totalLevels.
		level = level + 1;
		string strLevelScene = "Level_" + level;
		currentLevel = level;
		FirebaseAnalyticsScript.logAnalyticsEvent ("Level Start : " + level);
		PlayerPrefs.SetInt("PlayCount",playCounter);
		if (level <= LevelScreenManagerScript.totalLevels) {
			Application.LoadLevel (strLevelScene);
		} else {
			Application.LoadLevel ("ComingSoon");
		}


	}
}




[Serializable]
public class ScoreControlClass
{
	// This class is used to store the Player score.

	// Player score
	public int score;

}

[Serializable]
public class GameLevelClass
{
	// This class is used to store the Player level.

	// Highest level unlocked
	public int currentLevel;

}
