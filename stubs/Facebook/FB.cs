// Stand-in for the Facebook SDK for Unity (no Facebook service is reached): calls are logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void Init(Action onInitComplete, Action<bool> onHideUnity = null)
        {
            Debug.Log("facebook: initialised");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("facebook: app activated");

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Debug.Log("facebook: event " + logEvent + " " + string.Join(", ", (parameters ?? new Dictionary<string, object>()).Select(pair => pair.Key + "=" + pair.Value)));
    }
}
