// Stand-in for the Unity engine's player loop (not the engine), driven by the host program
// (example/ and tests/): it loads scenes, runs frames and steps coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        private static readonly List<Routine> routines = new List<Routine>();

        /// <summary>Builds the objects of the scene the game loads; scenes are not written as files.</summary>
        public static Action<string> sceneBuilder;

        /// <summary>
        /// Runs frames: a pending scene load first, then Awake (for scripts not yet awoken), Start and
        /// Update on the scripts of active objects, then the coroutines that were waiting before the frame.
        /// </summary>
        public static void Frame(int count = 1, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++)
            {
                Time.deltaTime = deltaTime;
                List<Routine> waiting = routines.ToList();
                if (SceneManager.pending != null)
                    LoadScene();
                foreach (MonoBehaviour script in Scripts())
                    if (script.phase == 0) Awake(script);
                foreach (MonoBehaviour script in Scripts())
                    if (script.phase == 1 && script.enabled) { script.phase = 2; Call(script, "Start"); }
                foreach (MonoBehaviour script in Scripts())
                    if (script.phase == 2 && script.enabled) Call(script, "Update");
                foreach (Routine routine in waiting)
                {
                    if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                        routines.Remove(routine);
                    else if ((routine.wait -= deltaTime) <= 0 && !Step(routine))
                        routines.Remove(routine);
                }
                Input.EndFrame();
            }
        }

        /// <summary>A press at one world point, a drag to another and a release, one frame each.</summary>
        public static void Swipe(Vector2 from, Vector2 to)
        {
            Touch(from, true);
            Touch(to, true);
            Touch(to, false);
        }

        /// <summary>Puts the pointer on a world point, pressed or not, and runs a frame.</summary>
        public static void Touch(Vector2 worldPoint, bool pressed)
        {
            Input.SetPointer(Camera.main.WorldToScreenPoint(worldPoint), pressed);
            Frame();
        }

        /// <summary>Empties the scene and puts the engine and services back as a new start finds them.</summary>
        public static void Reset(string persistentDataPath)
        {
            EmptyScene();
            sceneBuilder = null;
            SceneManager.pending = null;
            Application.loadedLevelName = null;
            Application.persistentDataPath = persistentDataPath;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.openedURLs.Clear();
            AudioListener.volume = 1f;
            Input.SetPointer(Vector3.zero, false);
            Input.EndFrame();
            Social.localUser = new Social.LocalUser();
            Social.reportedScores.Clear();
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }

        internal static void Awake(MonoBehaviour script)
        {
            script.phase = 1;
            Call(script, "Awake");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Step(routine))
                routines.Add(routine);
        }

        /// <summary>Calls a script's method by name, whatever its access; no such method, no call.</summary>
        internal static void Call(MonoBehaviour script, string methodName, object value = null)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] arguments = method?.GetParameters().Length == 1 ? new[] { value } : null;
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        private static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
                return false;
            routine.wait = routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0;
            return true;
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (MonoBehaviour script in GameObject.scene.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
                if (script && script.gameObject.activeInHierarchy)
                    yield return script;
        }

        private static void LoadScene()
        {
            string name = SceneManager.pending;
            SceneManager.pending = null;
            EmptyScene();
            Application.loadedLevelName = name;
            sceneBuilder?.Invoke(name);
        }

        private static void EmptyScene()
        {
            foreach (GameObject go in GameObject.scene.ToArray())
                Object.Destroy(go);
            routines.Clear();
        }
    }
}
