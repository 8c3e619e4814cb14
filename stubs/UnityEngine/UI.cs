// Stand-in for the Unity engine (not the engine): UI components, the event system and scene loading.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public int fontSize = 14;
        public Color color = new Color(0.196f, 0.196f, 0.196f);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; } = new EventSystem();

        /// <summary>Set by the host when it clicks a button.</summary>
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string pending;

        /// <summary>The scene is emptied and built at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!Application.levels.Contains(sceneName))
                Application.levels.Add(sceneName);
        }
    }
}
