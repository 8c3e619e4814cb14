// Stand-in for Firebase Analytics (no Firebase service is reached): events are logged.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Debug.Log("firebase: event " + name);
    }
}
