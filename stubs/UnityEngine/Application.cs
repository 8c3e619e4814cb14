// Stand-in for the Unity engine (not the engine): the application, its saved settings, assets,
// input and the sign-in and leaderboard service (Social), as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SliceGame");

        /// <summary>Scene names in the order first loaded; a scene's index is its place here.</summary>
        internal static readonly List<string> levels = new List<string>();

        /// <summary>A per-user folder, made when asked for; the host and tests may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }

        /// <summary>Reachable unless the host says otherwise; the machine's network is not consulted.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Every address opened, in order: there is no browser.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static string loadedLevelName { get; internal set; }

        public static int loadedLevel => levels.IndexOf(loadedLevelName);

        public static void OpenURL(string url)
        {
            Debug.Log("open url : " + url);
            openedURLs.Add(url);
        }

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        public static void LoadLevel(int index) => SceneManager.LoadScene(levels[index]);
    }

    public static class Resources
    {
        /// <summary>Finds an asset by file name, without extension, in Resources/ beside the program.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            bool found = Directory.Exists(folder) && Directory.EnumerateFiles(folder, path + ".*").Any();
            return found ? new T { name = path } : null;
        }

        /// <summary>Includes components of inactive objects.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => GameObject.scene.SelectMany(go => go.components).OfType<T>().ToArray();
    }

    /// <summary>Kept in a file under persistentDataPath, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, int> Read()
        {
            string path = FilePath;
            return File.Exists(path)
                ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FilePath, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    /// <summary>One pointer (mouse or touch) and the keys; the host sets them before each frame.</summary>
    public static class Input
    {
        private static bool pressed, pressedBefore;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => pressed;

        public static bool GetMouseButtonDown(int button) => pressed && !pressedBefore;

        public static bool GetMouseButtonUp(int button) => !pressed && pressedBefore;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);

        public static void SetPointer(Vector3 screenPosition, bool isPressed)
        {
            mousePosition = screenPosition;
            pressed = isPressed;
        }

        public static void SetKey(KeyCode key, bool isPressed)
        {
            if (isPressed) keys.Add(key);
            else keys.Remove(key);
        }

        internal static void EndFrame()
        {
            pressedBefore = pressed;
            keysBefore.Clear();
            keysBefore.UnionWith(keys);
        }
    }

    /// <summary>
    /// Stand-in for the sign-in and leaderboard service: sign-in succeeds while the network is
    /// reachable; scores reported by a signed-in user are kept per leaderboard.
    /// </summary>
    public static class Social
    {
        public static LocalUser localUser { get; internal set; } = new LocalUser();

        public static readonly Dictionary<string, long> reportedScores = new Dictionary<string, long>();

        public static void ShowLeaderboardUI() => Debug.Log("leaderboard shown");

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
                reportedScores[board] = score;
            callback(localUser.authenticated);
        }

        public class LocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = Application.internetReachability != NetworkReachability.NotReachable;
                callback(authenticated);
            }
        }
    }
}
