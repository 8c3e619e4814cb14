/*
 * Shows a house-ad canvas with a random game image until the player has answered it twice. The
 * persistent "ShowAd" count is raised by either button, and the static showAd flag limits the ad
 * to one showing per run. ranNum is static so that btnYes opens the link matching the image picked
 * in Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class InHouseAdsScript : MonoBehaviour
{
	public Canvas adsCanvas;
	public GameObject adsButton;
	static int ranNum; 

	public Sprite [] gamesImages;

	public static bool showAd = true;
	public string[] androidLinks;
    public string[] iosLinks;   

	// Use this for initialization
	void Start () {

		//show ad atleast2 times for beginners
		if (PlayerPrefs.GetInt("ShowAd") < 2)
		{
			Debug.Log ("show ad : " + showAd);
			if (showAd){
				// The upper bound is exclusive, so this picks 0 to Length-1; androidLinks needs at
				// least as many entries as gamesImages.
				ranNum = Random.Range (0, gamesImages.Length);
				Debug.Log (ranNum);
				adsButton.GetComponent<Image>().sprite = gamesImages[ranNum];
				adsCanvas.GetComponent<Canvas>().enabled = true;
				showAd = false;
			}
		}
	}

	public void btnNo()
	{
		adsCanvas.GetComponent<Canvas>().enabled = false;
		int savedAdCount = PlayerPrefs.GetInt("ShowAd");
		savedAdCount++;
		PlayerPrefs.SetInt("ShowAd", savedAdCount);
	}

	public void btnYes()
	{
		int savedAdCount = PlayerPrefs.GetInt("ShowAd");
		savedAdCount++;
		PlayerPrefs.SetInt("ShowAd", savedAdCount);

		adsCanvas.GetComponent<Canvas>().enabled = false;
        
        string url = androidLinks [ranNum];

        Application.OpenURL(url);
	}
}
