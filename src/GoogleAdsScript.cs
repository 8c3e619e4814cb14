/*
 * Wraps the AdMob plugin for banner, interstitial and rewarded video ads, and turns a completed
 * rewarded view into a move to the next level. GoogleAdsStart must run first: it initializes the
 * SDK and binds the rewarded-ad instance that RequestRewardVideo and showRewardVideo dereference.
 * The interstitial and rewarded ad live in static fields, so one instance can show what another
 * requested. Both show methods fall back to a new request when nothing is loaded. The reward event
 * only sets a flag, and the static GiveReward does the saving and scene loading. Every request in
 * this class uses the Android IDs.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GoogleAdsScript : MonoBehaviour
{
	public static string android_AppID = "ca-app-pub-0000000000000000~0000000000";
	public static string android_BannerID = "ca-app-pub-0000000000000000/0000000001";
	public static string android_InterstitialID = "ca-app-pub-0000000000000000/0000000002";
    public static string android_RewardID = "ca-app-pub-0000000000000000/0000000003";
    
    public static string ios_AppID = "ca-app-pub-0000000000000000~0000000000";
	public static string ios_BannerID = "ca-app-pub-0000000000000000~0000000000";
	public static string ios_InterstitialID = "ca-app-pub-0000000000000000~0000000000";
	public static string ios_RewardID = "ca-app-pub-0000000000000000~0000000000";

	/// <summary>
	/// Instance field that each RequestBanner call overwrites with a new banner.
	/// </summary>
	private BannerView bannerView;
    /// <summary>
    /// Static and null until the first RequestInterstitial call, which showInterstitial relies on.
    /// </summary>
    private static InterstitialAd interstitial;
    /// <summary>
    /// Null until GoogleAdsStart assigns it.
    /// </summary>
    public static RewardBasedVideoAd rewardAd;
    // Set by the reward event, which may arrive off the main thread; SkipLevelScript's Update gives it.
    public static volatile bool isRewardEarned;

    /// <summary>
    /// Each call adds the reward handlers again, so a second call would make every reward event run
    /// its handlers twice.
    /// </summary>
    public void GoogleAdsStart()
    {
        // Initialize the Google Mobile Ads SDK.
        
        MobileAds.Initialize(android_AppID);
        
        //rewarded ad
        rewardAd = RewardBasedVideoAd.Instance;
        rewardAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardAd.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardAd.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardAd.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>
    /// Every call builds and loads a new banner; only the latest is kept in bannerView.
    /// </summary>
    public void RequestBanner()
	{
        Debug.Log("admob banner request");
		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView(android_BannerID, AdSize.Banner, AdPosition.Bottom);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the banner with the request.
		bannerView.LoadAd(request);
	}

	/// <summary>
	/// A fresh ad object is built per call, so the handlers attach once to each object and none
	/// accumulate on the old one.
	/// </summary>
	public void RequestInterstitial()
	{
        Debug.Log("admob interstitial request");
        
        interstitial = new InterstitialAd(android_InterstitialID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;
    }

    public void RequestRewardVideo()
    {
		Debug.Log("admob reward request");
		AdRequest request = new AdRequest.Builder().Build();
        // The unit ID goes with each load call, because the rewarded ad is a shared instance
        // rather than built per ad unit.
        rewardAd.LoadAd(request, android_RewardID);
    }

    public void showInterstitial()
    {
        Debug.Log("admob interstitial show");
        // If no ad is loaded, nothing is shown this time; a new request is made so that a later
        // call can show it.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }else
        {
            Debug.Log("admob interstitial show - not available");
            RequestInterstitial();
        }
    }

    public void showRewardVideo()
    {
		Debug.Log("admob reward show");
        if (rewardAd.IsLoaded())
        {
            rewardAd.Show();
        }else
        {
            // Same fallback as the interstitial, without a log line; the caller gets no reward
            // unless a later show completes.
            RequestRewardVideo();
        }
    }

    //for interstitial
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("admob interstitial HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("admob interstitial HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log("admob interstitial HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("admob interstitial HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log("admob interstitial HandleAdLeavingApplication event received");
    }

    //for rewardad
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("admob HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("admob HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("admob HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.Log("admob HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("admob HandleRewardBasedVideoClosed event received");
    }

    /// <summary>
    /// The reward type and amount are only logged. Any completed rewarded view advances exactly one
    /// level, on the main thread's next frame.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("admob HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " " + type);
        isRewardEarned = true;
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("admob HandleRewardBasedVideoLeftApplication event received");
    }

    /// <summary>
    /// Advances the player from SceneControlManager.currentLevel to the next level, unlocking one
    /// more level if needed, counting a play and loading the new scene.
    /// </summary>
    public static void GiveReward()
    {
        //unlock level

        SceneControlManager.retryLevelCount = 0;
        int tempLevelPlayed = SceneControlManager.currentLevel;

        // The saved value is the highest unlocked level, the same value the level screen reads to
        // decide which buttons are open.
        int latestLevel = SaveLoad.LoadGameLevel();
        // Example: current 5 and saved 5 gives 6 > 5, so 6 is saved; current 3 and saved 8 gives 4
        // > 8 false, so nothing is saved. The saved value only ever grows by one here.
        if (SceneControlManager.currentLevel + 1 > latestLevel)
        {
            latestLevel++;
            SaveLoad.SaveGameLevel(latestLevel);
            Debug.Log("update latest level : " + latestLevel);
        }

        // PlayerPrefs.GetInt returns 0 when the key is missing, so the first play counts as 1.
        int playCount = PlayerPrefs.GetInt("PlayCount");
        tempLevelPlayed++;
        string sceneName = "Level_" + tempLevelPlayed;
        Debug.Log("giving reward : newlevel : " + tempLevelPlayed + ", level : " + sceneName);

        // The second number, tempLevelPlayed - 1, equals the level the player was on before the
        // reward.
        FirebaseAnalyticsScript.logAnalyticsEvent("Level start : " + (tempLevelPlayed) + ", rewarded level : " + ((tempLevelPlayed) - 1));

        SceneControlManager.currentLevel = tempLevelPlayed;
        playCount++;
        PlayerPrefs.SetInt("PlayCount", playCount);

        // Example: with 100 levels, leaving level 100 gives 101 and loads "ComingSoon" instead of
        // "Level_101".
        if (tempLevelPlayed <= LevelScreenManagerScript.totalLevels)
            SceneManager.LoadScene(sceneName);
        else
            SceneManager.LoadScene("ComingSoon");
        
    }

    /// <summary>
    /// Returns true for any carrier or local-network reachability; it does not confirm that a
    /// server can be reached.
    /// </summary>
    public static bool checkInternetConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }

        return true;
    }

}
