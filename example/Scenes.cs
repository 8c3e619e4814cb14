using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds each scene the game loads with the objects and scripts that the
/// game's scripts look up (scenes are not written as files).
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        if (name == "HomeScene")
            BuildHome();
        else if (name == "LevelHomeScene")
            BuildLevelGrid();
        else if (name.StartsWith("Level_"))
            BuildLevel();
    }

    public static GameObject Ui<T>(string name) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.AddComponent<T>();
        return go;
    }

    private static void BuildHome()
    {
        Ui<Image>("btnVolume");
        Ui<Text>("lblScore");
        Ui<Text>("lblMessage").GetComponent<Text>().enabled = false;
        new GameObject("HomeManager").AddComponent<HomeManagerScript>();
    }

    private static void BuildLevelGrid()
    {
        new GameObject("LevelScreenManager").AddComponent<LevelScreenManagerScript>();
        for (int level = 1; level <= LevelScreenManagerScript.totalLevels; level++)
        {
            GameObject button = Ui<Image>(level.ToString());
            button.tag = "btnLevelTag";
            button.AddComponent<Button>().interactable = false;
            Ui<Text>("Text").transform.parent = button.transform;
        }
    }

    /// <summary>Every level here is one box to cut above one target that a piece must fall on.</summary>
    private static void BuildLevel()
    {
        GameObject manager = new GameObject("LevelManager");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<SliceManagerScript>();
        manager.AddComponent<SceneControlManager>();
        foreach (string button in new[] { "btnHome", "btnReplay", "btnNextLevel" })
            Ui<Button>(button);
        GameObject.Find("btnNextLevel").AddComponent<Animator>().enabled = false;

        GameObject box = Sprite("box", new Vector3(0, 1, 0));
        box.tag = "sliceObject";
        box.AddComponent<Rigidbody2D>();

        Target("target", new Vector3(0, -3, 0));
    }

    /// <summary>A target that a sliceObject piece must hit, with a hit sound half a second long.</summary>
    public static PointObjectCollisionScript Target(string name, Vector3 position)
    {
        GameObject target = new GameObject(name);
        target.transform.position = position;
        target.AddComponent<CircleCollider2D>();
        target.AddComponent<Animator>();
        target.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
        return target.AddComponent<PointObjectCollisionScript>();
    }

    /// <summary>A sprite with a 2 by 2 square outline.</summary>
    public static GameObject Sprite(string name, Vector3 position)
    {
        GameObject sprite = new GameObject(name);
        sprite.transform.position = position;
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1) };
        return sprite;
    }
}
