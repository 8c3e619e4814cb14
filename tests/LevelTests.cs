/*
 * Checks the level grid, level start and the replay, next and skip buttons, including when the
 * interstitial and reward ads appear. Scene changes take effect on the frame after a call, so most
 * steps call a handler and then run a frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    private static void Select(string level)
    {
        // Sets the selected object as a click would, since the level handler reads the selected
        // button to learn which level was chosen.
        EventSystem.current.currentSelectedGameObject = GameObject.Find(level);
        Script<LevelScreenManagerScript>("LevelScreenManager").btnLevelClicked();
        Host.Frame();
    }

    [Fact]
    public void GridGreysLockedLevelsAndOpensOnlyUnlockedOnes()
    {
        // With level 3 saved, levels 1 to 3 are open and 4 is the first locked one.
        SaveLoad.SaveGameLevel(3);
        Load("LevelHomeScene");
        GameObject three = GameObject.Find("3"), four = GameObject.Find("4");
        Assert.Equal("3", three.transform.Find("Text").GetComponent<Text>().text);
        Assert.True(three.GetComponent<Button>().interactable);
        Assert.Equal(1f, three.GetComponent<Image>().color.g);
        Assert.False(four.GetComponent<Button>().interactable);
        // A locked button is tinted with a reduced green channel, while an open one keeps full
        // green.
        Assert.Equal(0xB5 / 255f, four.GetComponent<Image>().color.g, 4);

        // Selecting the locked level must leave the grid in place.
        Select("4");
        Assert.Equal("LevelHomeScene", Application.loadedLevelName);
        Select("3");
        Assert.Equal("Level_3", Application.loadedLevelName);
        Assert.Equal(3, SceneControlManager.currentLevel);
        Assert.Contains("firebase: event Level Start : 3", Log());
    }

    [Fact]
    public void LevelStartSizesItsButtons()
    {
        Load("Level_3");
        Assert.Equal((26f, 24f), (Script<RectTransform>("btnHome").sizeDelta.x, Script<RectTransform>("btnHome").sizeDelta.y));
        Assert.Equal((24f, 24f), (Script<RectTransform>("btnReplay").sizeDelta.x, Script<RectTransform>("btnReplay").sizeDelta.y));
        Assert.Equal((26f, 24f), (Script<RectTransform>("btnNextLevel").sizeDelta.x, Script<RectTransform>("btnNextLevel").sizeDelta.y));
    }

    [Fact]
    public void ReplayReloadsTheLevelAndEveryFifthShowsAnInterstitial()
    {
        // The home scene is loaded first so that the ads are set up before the level.
        Load("HomeScene");
        Load("Level_3");
        for (int replay = 1; replay <= 5; replay++)
        {
            // The check runs before each click, so it proves that replays one to four showed no
            // interstitial; only the fifth shows one, and that also sets the retry counter back to
            // 0.
            Assert.DoesNotContain("admob interstitial HandleAdOpened", Log());
            Script<SceneControlManager>("LevelManager").btnReplayClicked();
            Host.Frame();
            Assert.Equal("Level_3", Application.loadedLevelName);
        }
        Assert.Contains("admob interstitial HandleAdOpened", Log());
        Assert.Equal(0, SceneControlManager.retryLevelCount);
    }

    [Theory]
    [InlineData(3, 0, "Level_4", false)]
    [InlineData(100, 2, "ComingSoon", true)]
    public void NextLoadsTheFollowingLevelAndEveryThirdPlayShowsAnInterstitial(int level, int plays, string scene, bool interstitial)
    {
        // The play count is raised by one per next click: from 0 to 1 shows no interstitial, while
        // from 2 to 3 shows one. Level 100 has no following level, so its next click goes to
        // ComingSoon.
        Load("HomeScene");
        PlayerPrefs.SetInt("PlayCount", plays);
        Load("Level_" + level);
        Script<SceneControlManager>("LevelManager").btnNextLevelClicked(level);
        Host.Frame();
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(level + 1, SceneControlManager.currentLevel);
        Assert.Equal(plays + 1, PlayerPrefs.GetInt("PlayCount"));
        Assert.Equal(interstitial, Log().Contains("admob interstitial HandleAdOpened"));
        Assert.Contains("firebase: event Level Start : " + (level + 1), Log());
    }

    /// <summary>
    /// A single cut at y = 1 uses up the moves on these levels, and one more frame lets the
    /// out-of-moves controls appear.
    /// </summary>
    private static void RunOutOfMoves(int level)
    {
        SceneControlManager.currentLevel = level;
        Load("Level_" + level);
        Host.Swipe(new Vector2(-3, 1), new Vector2(3, 1));
        Host.Frame();
    }

    [Fact]
    public void SkipButtonShowsTheVideoAndItsRewardLoadsTheNextLevel()
    {
        Load("HomeScene");
        SaveLoad.SaveGameLevel(4);
        RunOutOfMoves(4);
        // Pressing skip shows the reward video; the saved level does not change until the frames
        // after the reward.
        GameObject.Find("skipLevel").SendMessage("OnMouseDown");
        Assert.Equal(4, SaveLoad.LoadGameLevel()); // the ad's reward event only marks it; the button's next frame gives it
        Host.Frame(2);
        Assert.Equal("Level_5", Application.loadedLevelName);
        Assert.Equal(5, SaveLoad.LoadGameLevel());
        Assert.Equal(1, PlayerPrefs.GetInt("PlayCount"));
        Assert.Contains("firebase: event Level start : 5, rewarded level : 4", Log());
    }

    [Theory]
    [InlineData(100, 100, 101, "ComingSoon")]
    [InlineData(3, 8, 8, "Level_4")]
    public void RewardSavesTheNextLevelOnlyWhenNew(int level, int saved, int savedAfter, string scene)
    {
        Load("HomeScene");
        SaveLoad.SaveGameLevel(saved);
        SceneControlManager.currentLevel = level;
        // The skip object gives the reward something to act on without running the whole level.
        new GameObject("skipLevel").AddComponent<SkipLevelScript>();
        new GoogleAdsScript().showRewardVideo();
        Host.Frame(2);
        Assert.Equal(scene, Application.loadedLevelName);
        // Level 100 saves 101 because it is newer than the saved 100; level 3 leaves the saved 8
        // unchanged, as 4 is not new.
        Assert.Equal(savedAfter, SaveLoad.LoadGameLevel());
    }

    [Fact]
    public void SkipWithNoVideoLoadedRequestsOneAndSkipsNothing()
    {
        // With no network no reward video is loaded, so showing one is expected to request a video
        // instead.
        Application.internetReachability = NetworkReachability.NotReachable;
        Load("HomeScene");
        Load("Level_6");
        SceneControlManager.currentLevel = 6;
        Log(clear: true);
        new GoogleAdsScript().showRewardVideo();
        Host.Frame();
        Assert.Contains("admob reward request", Log());
        Assert.Equal("Level_6", Application.loadedLevelName);
        // Nothing has been saved in this test, so level 1 is what reads back.
        Assert.Equal(1, SaveLoad.LoadGameLevel());
    }
}
