using UnityEngine;

public class SkipLevelScript : MonoBehaviour {

	// Use this for initialization

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (GoogleAdsScript.isRewardEarned) {
			GoogleAdsScript.isRewardEarned = false;
			GoogleAdsScript.GiveReward ();
		}
	}

	/// <summary>
	/// Tapping this object's collider asks for a rewarded video; the skip itself is granted by
	/// Update once the video's reward has arrived.
	/// </summary>
	void OnMouseDown()
	{
		GoogleAdsScript googleAds = new GoogleAdsScript ();
		googleAds.showRewardVideo ();
	}
}
