using UnityEngine;

public class SkipLevelScript : MonoBehaviour {

	// Use this for initialization

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Tapping this object's collider asks for a rewarded video; the skip itself is not granted
	/// here.
	/// </summary>
	void OnMouseDown()
	{
		GoogleAdsScript gs = new GoogleAdsScript ();
		gs.showRewardVideo ();
	}
}
