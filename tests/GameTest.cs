using System;
using System.IO;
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

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(dataPath, true);
    }
}
