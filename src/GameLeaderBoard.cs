using UnityEngine;

/// <summary>
/// Signs the player in to the leaderboard service and reports scores to the game's leaderboard.
/// </summary>
public class GameLeaderBoard : MonoBehaviour
{
	public static string leaderboardID = "CgkI0000000000EAIQAQ";

	public static void AuthenicateService()
	{
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log ("Leaderboard Login Sucess!");
			} else {
				Debug.Log ("Leaderboard Login failed");
			}
		});
	}

	public static void SubmitScore(int score)
	{
		Social.ReportScore(score, leaderboardID, (bool success) => {
			Debug.Log ("Leaderboard score " + score + " submitted : " + success);
		});
	}
}
