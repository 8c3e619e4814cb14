using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Hands the game's analytics events to Firebase Analytics.
/// </summary>
public class FirebaseAnalyticsScript : MonoBehaviour
{
	public static void logAnalyticsEvent(string eventName)
	{
		FirebaseAnalytics.LogEvent(eventName);
	}
}
