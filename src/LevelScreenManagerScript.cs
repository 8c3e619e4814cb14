/*
 * Builds the level-select screen from buttons tagged "btnLevelTag", each named by its level
 * number. Buttons past the saved unlocked level are greyed, and the rest are enabled. A click
 * loads "Level_N" only when N is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelScreenManagerScript : MonoBehaviour {
	public static int totalLevels = 100;

	int currentLevel = 1;

	// Use this for initialization
	void Start () {

		loadCurrentLevel ();

		GameObject[] lstObjs = GameObject.FindGameObjectsWithTag ("btnLevelTag");
		foreach (GameObject btnLevel in lstObjs) 
		{
			string name = btnLevel.name;

			// Throws if a tagged button's name is not a whole number.
			int level = int.Parse(name);
			Transform textObj = btnLevel.GetComponentInChildren<Transform> ().Find("Text");
			Text text = textObj.gameObject.GetComponent<Text>();
			text.fontSize = 22;
			text.text = level+"";

			// Example: with currentLevel 3, level 4 is greyed and level 3 is enabled; level 1 is
			// never greyed, even if the saved level is 0.
			if (currentLevel < level && level > 1)
			{
				Color col = new Color ();
				string hex = "#B5B5B5"; 
				ColorUtility.TryParseHtmlString (hex, out col);
				// Greyed buttons keep their existing interactable state; btnLevelClicked's level
				// check is what blocks them.
				btnLevel.GetComponent<Image>().color = col;
			}else{
				Button btn = btnLevel.GetComponent<Button>();
				if (btn!=null)
				{
					btn.interactable = true;
				}
			}
		}
	}

	public void btnLevelClicked()
	{
		GameObject go = EventSystem.current.currentSelectedGameObject;

		if (go != null)
		{
			Debug.Log("Clicked on : " + go.name);
		}

		//level player selected 
		int levelInt = System.Convert.ToInt32(go.name);

		int playCount = PlayerPrefs.GetInt ("PlayCount");

		Debug.Log ("level : " + levelInt + ", current level :" + currentLevel + ", playcount : " + playCount);
		
		// Example: with currentLevel 3, clicking 5 does nothing and clicking 2 loads "Level_2".
		if (levelInt <= currentLevel)
		{
			string sceneName = "Level_" + levelInt;
			SceneControlManager.currentLevel = levelInt;

			FirebaseAnalyticsScript.logAnalyticsEvent("Level Start : " + (levelInt));
			
			Application.LoadLevel(sceneName);
		}
	}

	public void btnHomeClicked()
	{
		Application.LoadLevel ("HomeScene");
	}

	public void btnLeaderBoardClicked()
	{
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log ("Leaderboard Login Sucess!");
				Social.ShowLeaderboardUI();
			} else {
                // Authentication is retried here instead of showing a message.
                GameLeaderBoard.AuthenicateService();
			}
		});
	}

	void loadCurrentLevel()
	{
		currentLevel = SaveLoad.LoadGameLevel ();
		Debug.Log (currentLevel);
	}
}
