using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Facebook.Unity;

using System.Diagnostics;
using System.Collections.Generic;  //for dictionary event logging
using Debug = UnityEngine.Debug;

/// <summary>
/// Home screen. It restores the sound setting and the score. On first entry it sets up Facebook,
/// the leaderboard, ads and analytics.
/// </summary>
public class HomeManagerScript : MonoBehaviour
{
	public static int PlayerVolume = 0;

	// Use this for initialization
	void Awake () {
		// PlayerPrefs returns 0 for a missing key, so a fresh install starts with sound on.
		PlayerVolume = PlayerPrefs.GetInt("GameVolume");
		// false because the value was just read and does not need writing back.
		changeVolumeOptions (false);

		loadScore ();
	}
	public static int startCount = 0;
	public static int rewardFailCount = 0;

	void Start () {

		// startCount is static and survives scene loads, so returning home does not initialise the
		// SDKs or request ads again.
		if (startCount == 0)
		{
			startCount = 1;

            UnityEngine.Debug.Log("home screen loaded");
	
			// Initialize FB
			FB.Init(this.OnFBInitComplete, null);

			//leaderboard
			GameLeaderBoard.AuthenicateService();

			GoogleAdsScript googleAds = new GoogleAdsScript();
			googleAds.GoogleAdsStart();
			googleAds.RequestBanner();
			googleAds.RequestInterstitial();
			googleAds.RequestRewardVideo();

			FirebaseAnalyticsScript.logAnalyticsEvent("Home Screen");

			rewardFailCount = 0;
		}

	}

	void Update()
	{
		//back button
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Process.GetCurrentProcess().Kill();
		}
	}

	void OnApplicationQuit()
	{

	}


	public void btnPlayClicked()
	{
		Application.LoadLevel ("LevelHomeScene");
	}

	public void btnLeaderBoardClicked()
	{
		// On failure a message is shown and faded out by FadeOutCR.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log ("Leaderboard Login Sucess!");
				Social.ShowLeaderboardUI();
			} else {
                GameObject lblMessage = GameObject.Find ("lblMessage");
				Text message = lblMessage.GetComponent<Text> ();
				message.text = "Please login into game center!";
				message.enabled = true;
				StartCoroutine (FadeOutCR (message));

                Debug.Log ("Leaderboard Login failed");
			}
		});
	}

	IEnumerator FadeOutCR(Text txt)
	{
		float duration = 3f;     // how long the fade takes
		float currentTime = 0f;  // track how long we've been fading

		// Basic time-based while loop.  Keep doing this until out time is > the duration.
		while (currentTime < duration)
		{
			// Track the % alpha we should be at.
			float alpha = Mathf.Lerp(1f, 0f, currentTime / duration);  // Lerp from 1 to 0 over the duration.
			// NOTE: ^^^^  Inherently, this takes *the same amount of time* to fade out from 1 -> 0.8 as it does 0.8 -> 0.0
         
			// Apply the alpha to whatever color we already have.
			txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, alpha);
         
			// Update our time.
			currentTime += Time.deltaTime;
         
			// Wait until the next frame.
			yield return null;
		}   
	}

	public void btnReviewClicked()
	{
		string url = "http://play.google.com/store/apps/details?id=com.example.game";

		Application.OpenURL(url);
	}

	public void btnOtherClicked()
	{
		string url = string.Empty;
		
		Application.OpenURL(url);
	}

	public void btnNoAdsClicked()
	{
		string url = "itms-apps://itunes.apple.com/app/id0000000000";
		Application.OpenURL(url);
	}

	/// <summary>
	/// 0 means sound on and 1 means muted; changeVolumeOptions applies the new value and saves it.
	/// </summary>
	public void btnVolumeClicked()
	{
		if (PlayerVolume == 0) {
			PlayerVolume = 1;
		} else {
			PlayerVolume = 0;
		}

		changeVolumeOptions (true);
	}

	/// <summary>
	/// A value of 1 mutes all audio through AudioListener.volume and shows the soundOff sprite. Any
	/// other value plays at full volume. The scene needs an object named btnVolume.
	/// </summary>
	void changeVolumeOptions(bool isSave)
	{
		GameObject btnVolume = GameObject.Find ("btnVolume");
		Sprite volumeOn = Resources.Load<Sprite>("soundOn");
		Sprite volumeOff = Resources.Load<Sprite>("soundOff");

		if (PlayerVolume == 1) {
			AudioListener.volume = 0f;
			btnVolume.GetComponent<Image>().sprite = volumeOff;
		}else {
			AudioListener.volume = 1f;
			btnVolume.GetComponent<Image>().sprite = volumeOn;
		}

		if (isSave)
		{
			PlayerPrefs.SetInt ("GameVolume", PlayerVolume);
		}

	}

	//score

	void loadScore()
	{
		// The scene needs an object named lblScore that has a Text component.
		int savedCoins = SaveLoad.LoadGameScore ();

		GameObject lblScore = GameObject.Find ("lblScore");
		lblScore.GetComponent<Text> ().text = savedCoins.ToString ();
	}

	//--->analytics

	public static void appevents_level(string level)
	{
		// Any exception from logging is ignored, so analytics cannot interrupt the caller.
		try
		{
			Dictionary<string, object> eventParameters = new Dictionary<string, object>();
			eventParameters["fb_level"] = level;
			// Log an event with no valueToSum
			FB.LogAppEvent("fb_mobile_level_achieved", null, eventParameters);
		}catch(System.Exception e)
		{}
	}

	//---> Facebook intergration
	
	void OnFBInitComplete()
	{
		Debug.Log ("hello fb");
		FB.ActivateApp();
	}

	//----> FB ends

}
