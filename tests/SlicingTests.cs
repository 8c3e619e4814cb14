/*
 * Checks cutting by swipes: which objects get cut and under which names, how moves are counted,
 * what the out-of-moves state offers, and how each hinge slice manager pins the pieces it makes.
 * Pieces are found by the point their outline box holds, so the checks do not depend on names.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlicingTests : GameTest
{
    [Fact]
    public void SwipeAcrossTheBoxCutsItAndSpendsAMoveWhileAMissCostsNothing()
    {
        SceneControlManager.currentLevel = 1;
        Load("Level_1");
        // The swipe at y = 4 misses the box, so no move is spent and the move marker stays.
        Host.Swipe(new Vector2(-3, 4), new Vector2(3, 4));
        Assert.NotNull(GameObject.Find("moveSlice1"));
        Assert.True(PlayGuideScript.isLineAllowed);

        // The swipe at y = 1 crosses the box: it must be replaced by box_1 and box_2 and spend the
        // only move, which removes the marker, blocks the guide line and plays the manager's
        // sound.
        Host.Swipe(new Vector2(-3, 1), new Vector2(3, 1));
        Assert.Equal(new[] { "box_1", "box_2" }, GameObject.FindGameObjectsWithTag("sliceObject").Select(piece => piece.name).OrderBy(name => name));
        Assert.Null(GameObject.Find("box"));
        Assert.Null(GameObject.Find("moveSlice1"));
        Assert.False(PlayGuideScript.isLineAllowed);
        Assert.True(Script<AudioSource>("LevelManager").isPlaying);
        Assert.Equal(1, PointObjectCollisionScript.nMoves);
    }

    [Theory]
    [InlineData(3, "inOutAnim", false)]
    [InlineData(4, null, true)]
    public void OutOfMovesEarlyLevelsHintReplayAndLaterOnesOfferSkip(int level, string replayAnimation, bool skip)
    {
        Load("HomeScene");
        SceneControlManager.currentLevel = level;
        Load("Level_" + level);
        Host.Swipe(new Vector2(-3, 1), new Vector2(3, 1));
        Host.Frame();
        // Level 3 gives the replay button an animator to hint at it, while level 4 adds no
        // animator, so the null-conditional yields null, and offers skip instead.
        Assert.Equal(replayAnimation, Script<Animator>("btnReplay")?.runtimeAnimatorController.name);
        Assert.Equal(skip, GameObject.Find("skipLevel") != null);
    }

    [Fact]
    public void WithNoVideoLoadedSkipIsNotOfferedAndAVideoIsRequestedUpToFiveFailures()
    {
        SceneControlManager.currentLevel = 5;
        Application.internetReachability = NetworkReachability.NotReachable;
        // With no network the reward request fails before it is sent, so it must not count as a
        // failure.
        new GoogleAdsScript().GoogleAdsStart();
        new GoogleAdsScript().RequestRewardVideo();
        SliceManagerScript.createSkipLevel();
        Assert.Equal(0, HomeManagerScript.rewardFailCount);

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        HomeManagerScript.rewardFailCount = 5;
        // With five failures counted no further video is loaded, while with four the request is
        // made and a video loads.
        SliceManagerScript.createSkipLevel();
        Assert.False(GoogleAdsScript.rewardAd.IsLoaded());
        HomeManagerScript.rewardFailCount = 4;
        SliceManagerScript.createSkipLevel();
        Assert.True(GoogleAdsScript.rewardAd.IsLoaded());
        // Even the call that loads a video does not create a skip button, so skip appears only
        // when a video is already loaded.
        Assert.Null(GameObject.Find("skipLevel"));
    }

    [Fact]
    public void TagSlicerCutsOnlySliceObjects()
    {
        Level<SliceManagerBasedOnTagScript>(1);
        // The swipe at y = 0.5 crosses both sprites, but only the tagged box must be cut.
        Scenes.Sprite("box", new Vector3(-2, 0, 0)).tag = "sliceObject";
        Scenes.Sprite("wall", new Vector3(2, 0, 0));
        Host.Frame();
        Host.Swipe(new Vector2(-4, 0.5f), new Vector2(4, 0.5f));
        Assert.NotNull(GameObject.Find("box_1"));
        Assert.NotNull(GameObject.Find("wall"));
        Assert.Null(GameObject.Find("wall_1"));
        Assert.Equal(1, PointObjectCollisionScript.nMoves);
    }

    /// <summary>
    /// Builds a bar tagged for hinges, with one hinge for each given x joined at (x, 1), and runs
    /// one frame so the scripts start before any swipe.
    /// </summary>
    private static GameObject HingedBar(params float[] hingeXs)
    {
        GameObject bar = Scenes.Sprite("bar", Vector3.zero);
        bar.tag = "hingeObject";
        foreach (float x in hingeXs)
            bar.AddComponent<HingeJoint2D>().connectedAnchor = new Vector2(x, 1);
        Host.Frame();
        return bar;
    }

    [Fact]
    public void PiecesHangOnTheirNearestNamedHingeAndHeavyOnesNarrow()
    {
        Level<SliceManagerHingeJointScriptNew>(5).fallingAdjustment = true;
        // This hinge is not on the bar; at x = 0.6 it is nearer the right piece than the bar's
        // hinge at 1, yet the piece must still hang at x = 1.
        new GameObject("post").AddComponent<HingeJoint2D>().connectedAnchor = new Vector2(0.6f, 0);
        HingedBar(-1, 1);
        // The vertical cut at x = 0.2 leaves the left piece as the heavier one, which hangs on the
        // hinge at -1 and is narrowed more than the lighter right piece.
        Host.Swipe(new Vector2(0.2f, -3), new Vector2(0.2f, 3));

        GameObject heavy = PieceAt(-0.5f, 0), light = PieceAt(0.6f, 0);
        Assert.Equal(-1, heavy.GetComponent<HingeJoint2D>().connectedAnchor.x);
        Assert.Equal(1, light.GetComponent<HingeJoint2D>().connectedAnchor.x);
        Assert.True(light.GetComponent<HingeJoint2D>().enableCollision);
        Assert.Equal(1 - 0.017f, heavy.transform.localScale.x, 5);
        Assert.Equal(1 - 0.002f, light.transform.localScale.x, 5);
    }

    [Fact]
    public void WithOneHingeOnlyTheNearestPieceHangsAndSliceTagFilters()
    {
        Level<SliceManagerHingeJointScriptNew>(27).sliceTag = "rock";
        Scenes.Sprite("rock", new Vector3(0, -4, 0)).tag = "rock";
        Scenes.Sprite("stone", new Vector3(0, 4, 0));
        HingedBar(1);
        // With only the hinge at 1, the right piece gets the hinge and its script, and the left
        // piece gets none. The swipe crosses both the rock and the stone, but only the rock
        // carries the slice tag.
        Host.Swipe(new Vector2(0.2f, -6), new Vector2(0.2f, 6));

        Assert.Null(PieceAt(-0.5f, 0).GetComponent<HingeJoint2D>());
        Assert.NotNull(PieceAt(0.6f, 0).GetComponent<CustomLevelScript2>());
        Assert.NotNull(GameObject.Find("rock_1"));
        Assert.Null(GameObject.Find("stone_1"));
    }

    [Fact]
    public void TwoAnchorSlicerPinsTheFirstTwoPiecesThenOnlyTheNearestPerCut()
    {
        SliceManager_HingeJointScript slicer = Level<SliceManager_HingeJointScript>(5);
        slicer.numberOfMoves = 2;
        (slicer.anchor1, slicer.connectedAnchor1, slicer.anchor2, slicer.connectedAnchor2) = (new Vector2(-0.5f, 0), new Vector2(-1, 1), new Vector2(0.5f, 0), new Vector2(1, 1));
        // Replaces the bar's outline with a U: two arms from y = -0.5 up to 1 at each side and a
        // base below.
        HingedBar().GetComponent<PolygonCollider2D>().points = new[]
        {
            new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(0.5f, 1),
            new Vector2(0.5f, -0.5f), new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 1), new Vector2(-1, 1)
        };
        // The cut at y = 0.5 splits off both arm tops and leaves the base. The first two pieces
        // are expected to be pinned, the left one at connected x = -1 and the right one at anchor
        // x = 0.5, and the base at connected x = -1.
        Host.Swipe(new Vector2(-3, 0.5f), new Vector2(3, 0.5f));
        Assert.Equal(-1, PieceAt(-0.75f, 0.75f).GetComponent<HingeJoint2D>().connectedAnchor.x);
        Assert.Equal(0.5f, PieceAt(0.75f, 0.75f).GetComponent<HingeJoint2D>().anchor.x);
        Assert.Equal(-1, PieceAt(0, -0.75f).GetComponent<HingeJoint2D>().connectedAnchor.x);

        // The second cut splits the right arm top at x = 0.75: only the piece nearer the right
        // anchor is pinned, at connected x = 1.
        Host.Swipe(new Vector2(0.75f, -3), new Vector2(0.75f, 3));
        Assert.Null(PieceAt(0.6f, 0.75f).GetComponent<HingeJoint2D>());
        Assert.Equal(1, PieceAt(0.9f, 0.75f).GetComponent<HingeJoint2D>().connectedAnchor.x);
    }

    [Fact]
    public void CentroidOfTheFirstPointsOfAnOutline()
    {
        Vector2[] points = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(9, 9) };
        // The first four points form a square with centroid (1, 1). The first three alone would
        // average to (4/3, 2/3), so the expected value is the centroid of the whole square,
        // without the outlying (9, 9).
        Vector2 centroid = SliceManager_HingeJointScript.CalculateCentroid(points, 3);
        Assert.Equal((1f, 1f), (centroid.x, centroid.y));
    }

    [Fact]
    public void MovesLabelShowsUsedOverAllowed()
    {
        // The label must exist before the manager starts, since the manager writes the used and
        // allowed moves into it.
        Scenes.Ui<Text>("lblMoves");
        SliceManager_HingeJointScriptBackup slicer = Level<SliceManager_HingeJointScriptBackup>(5);
        (slicer.numberOfMoves, slicer.anchor1, slicer.anchor2, slicer.transform.position) = (2, new Vector2(-1, 0), new Vector2(1, 0), new Vector3(10, 0, 0));
        HingedBar();
        Assert.Equal("0 / 2", Script<Text>("lblMoves").text);
        // One cut moves the count from 0 to 1 of the 2 allowed, and the left piece is pinned at
        // anchor x = -1.
        Host.Swipe(new Vector2(0.2f, -3), new Vector2(0.2f, 3));
        Assert.Equal("1 / 2", Script<Text>("lblMoves").text);
        Assert.Equal(-1, PieceAt(-0.5f, 0).GetComponent<HingeJoint2D>().anchor.x);
    }
}
