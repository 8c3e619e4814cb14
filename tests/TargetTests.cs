/*
 * Tests what happens when objects hit a level's target. Each test loads a level scene, hits the
 * target with a tagged piece or an untagged rock, then checks the saved level and score, buttons,
 * animation, audio, leaderboard and log. The static fields currentLevel and nMoves are set before
 * a level loads or before a hit, and the asserted countCollision depends on them.
 */
using UnityEngine;
using Xunit;

public class TargetTests : GameTest
{
    /// <summary>
    /// Pieces carry the "sliceObject" tag, unlike the rock used later, so their hits count toward
    /// completing the level.
    /// </summary>
    private static GameObject Piece()
    {
        GameObject piece = Scenes.Sprite("piece", new Vector3(0, -3, 0));
        piece.tag = "sliceObject";
        return piece;
    }

    [Fact]
    public void FallingPieceHittingTheTargetCompletesTheLevel()
    {
        Load("HomeScene");
        SceneControlManager.currentLevel = 1;
        Load("Level_1");
        // An empty "skipLevel" object is created only so the test can check that completion
        // removes it.
        new GameObject("skipLevel");
        Host.Swipe(new Vector2(-3, 1), new Vector2(3, 1));
        Host.Frame();
        GameObject target = GameObject.Find("target");
        // box_2 hits before box_1, yet countCollision still ends at 1.
        Hit(target, GameObject.Find("box_2"));
        Hit(target, GameObject.Find("box_1"));

        Assert.Equal(1, PointObjectCollisionScript.countCollision);
        Assert.True(target.GetComponent<AudioSource>().isPlaying);
        Assert.True(target.GetComponent<Animator>().GetBool("isLevelCompleted"));
        Assert.False(target.GetComponent<CircleCollider2D>().enabled);
        Animator next = Script<Animator>("btnNextLevel");
        Assert.True(next.enabled && next.GetBool("showNext"));
        Assert.Null(GameObject.Find("btnReplay"));
        Assert.Null(GameObject.Find("skipLevel"));
        Assert.Equal(2, SaveLoad.LoadGameLevel());
        Assert.Equal(10, SaveLoad.LoadGameScore());
        Assert.Equal(10, Social.reportedScores[GameLeaderBoard.leaderboardID]);
        Assert.Contains("firebase: event Level completed : 1", Log());

        // The target survives 20 more frames and is gone after 10 further frames.
        Host.Frame(20);
        Assert.NotNull(GameObject.Find("target"));
        Host.Frame(10);
        Assert.Null(GameObject.Find("target"));
    }

    [Theory]
    [InlineData(2, 2, 2, 3, 5)]
    [InlineData(3, 5, 1, 5, 1)]
    public void ScoreIsFiveForMoreMovesAndOneForAnOldLevel(int level, int saved, int moves, int savedAfter, int score)
    {
        SaveLoad.SaveGameLevel(saved);
        SceneControlManager.currentLevel = level;
        Load("Level_" + level);
        PointObjectCollisionScript.nMoves = moves;
        Hit(GameObject.Find("target"), Piece());
        Assert.Equal(savedAfter, SaveLoad.LoadGameLevel());
        Assert.Equal(score, SaveLoad.LoadGameScore());
    }

    [Fact]
    public void OnlyTheLastTargetCompletesTheLevel()
    {
        SceneControlManager.currentLevel = 1;
        Load("Level_1");
        PointObjectCollisionScript first = Script<PointObjectCollisionScript>("target");
        PointObjectCollisionScript second = Scenes.Target("target2", new Vector3(2, -3, 0));
        // Both targets need two objects, so the first hit alone leaves level 1 saved and btnReplay
        // present.
        first.numberOfObjects = second.numberOfObjects = 2;
        Hit(first.gameObject, Piece());
        Assert.Equal(1, SaveLoad.LoadGameLevel());
        Assert.NotNull(GameObject.Find("btnReplay"));
        Hit(second.gameObject, Piece());
        Assert.Equal(2, SaveLoad.LoadGameLevel());
        Assert.Null(GameObject.Find("btnReplay"));
    }

    [Theory]
    [InlineData(35, false, true)]
    [InlineData(47, false, false)]
    [InlineData(36, true, true)]
    public void OtherObjectsHittingTheTargetLoseTheirCollidersInSomeLevels(int level, bool polygon, bool box)
    {
        SceneControlManager.currentLevel = level;
        Load("Level_" + level);
        GameObject rock = Scenes.Sprite("rock", new Vector3(0, -3, 0));
        rock.AddComponent<BoxCollider2D>();
        Hit(GameObject.Find("target"), rock);
        Assert.Equal((polygon, box), (rock.GetComponent<PolygonCollider2D>().enabled, rock.GetComponent<BoxCollider2D>().enabled));
        // A hit from an untagged object leaves countCollision at 0.
        Assert.Equal(0, PointObjectCollisionScript.countCollision);
    }
}
