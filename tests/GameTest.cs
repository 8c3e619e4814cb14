using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: an empty scene, its own save folder, the scripts' static
/// counters as a new run has them, and the console log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string dataPath = Directory.CreateTempSubdirectory().FullName;
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Host.Reset(dataPath);
        Host.sceneBuilder = Scenes.Build;
        Console.SetOut(log);
        HomeManagerScript.startCount = 0;
        HomeManagerScript.rewardFailCount = 0;
        HomeManagerScript.PlayerVolume = 0;
        SceneControlManager.currentLevel = 0;
        SceneControlManager.retryLevelCount = 0;
        PointObjectCollisionScript.countCollision = 0;
        PointObjectCollisionScript.nMoves = 0;
        PlayGuideScript.isLineAllowed = true;
        InHouseAdsScript.showAd = true;
        GoogleAdsScript.rewardAd = null;
        GoogleAdsScript.isRewardEarned = false;
    }

    /// <summary>Everything logged since the test began, or since the last call with clear set.</summary>
    protected string Log(bool clear = false)
    {
        string text = log.ToString();
        if (clear)
            log.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Loads a scene as the game does and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
    }

    protected static T Script<T>(string objectName) => GameObject.Find(objectName).GetComponent<T>();

    /// <summary>Delivers a collision as the physics engine would: other runs into target.</summary>
    protected static void Hit(GameObject target, GameObject other) =>
        target.SendMessage("OnCollisionEnter2D", new Collision2D(other, target.GetComponent<Collider2D>()));

    /// <summary>A level of the given number run by slice manager T, with a camera and a replay button.</summary>
    protected static T Level<T>(int level) where T : MonoBehaviour, new()
    {
        SceneControlManager.currentLevel = level;
        new GameObject("Main Camera").AddComponent<Camera>();
        Scenes.Ui<UnityEngine.UI.Button>("btnReplay");
        GameObject manager = new GameObject("SliceManager");
        manager.AddComponent<AudioSource>();
        return manager.AddComponent<T>();
    }

    /// <summary>The active piece whose outline's box holds the point.</summary>
    protected static GameObject PieceAt(float x, float y) => Resources.FindObjectsOfTypeAll<PolygonCollider2D>()
        .First(piece => piece.gameObject.activeInHierarchy && piece.bounds.min.x < x && x < piece.bounds.max.x && piece.bounds.min.y < y && y < piece.bounds.max.y).gameObject;

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(dataPath, true);
    }
}
