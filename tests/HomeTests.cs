/*
 * Checks the home screen and its in-house popup by loading scenes, calling button handlers
 * directly and reading labels, sprites, saved preferences, opened addresses and the captured log.
 * A scene change needs one host frame after the call before the new scene exists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void HomeRestoresSettingsAndStartsServicesOnTheFirstVisitOnly()
    {
        // A saved volume of 1 marks sound as off, so the home scene must mute the listener and
        // show the off sprite.
        PlayerPrefs.SetInt("GameVolume", 1);
        SaveLoad.SaveGameScore(7);
        Load("HomeScene");

        Assert.Equal("7", Script<Text>("lblScore").text);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("soundOff", Script<Image>("btnVolume").sprite.name);
        foreach (string line in new[] { "facebook: app activated", "Leaderboard Login Sucess!", "BannerView", "InterstitialAd", "firebase: event Home Screen" })
            Assert.Contains(line, Log());
        Assert.True(GoogleAdsScript.rewardAd.IsLoaded());

        // Clearing the log keeps only the second visit's output. The start counter is reset to 0
        // for each test, so only the first HomeScene load of a test counts as a first visit and
        // starts services.
        Log(clear: true);
        Load("LevelHomeScene");
        Load("HomeScene");
        Assert.DoesNotContain("facebook", Log());
        Assert.DoesNotContain("admob", Log());
    }

    [Fact]
    public void SoundButtonMutesAndUnmutesAndSavesTheChoice()
    {
        Load("HomeScene");
        (int, float, string) Sound() => (PlayerPrefs.GetInt("GameVolume"), AudioListener.volume, Script<Image>("btnVolume").sprite.name);

        // Each click flips the saved flag, the listener volume and the button sprite together: 1
        // goes with 0 volume and "soundOff", 0 with full volume and "soundOn".
        Script<HomeManagerScript>("HomeManager").btnVolumeClicked();
        Assert.Equal((1, 0f, "soundOff"), Sound());
        Script<HomeManagerScript>("HomeManager").btnVolumeClicked();
        Assert.Equal((0, 1f, "soundOn"), Sound());
    }

    [Fact]
    public void NavigationButtonsLoadTheirScenes()
    {
        Load("HomeScene");
        Script<HomeManagerScript>("HomeManager").btnPlayClicked();
        // LoadScene only records the scene, and the scene is rebuilt at the start of the next
        // frame, so the frame must run before the name is checked.
        Host.Frame();
        Assert.Equal("LevelHomeScene", Application.loadedLevelName);
        Script<LevelScreenManagerScript>("LevelScreenManager").btnHomeClicked();
        Host.Frame();
        Assert.Equal("HomeScene", Application.loadedLevelName);

        Load("Level_2");
        SceneControlManager.retryLevelCount = 3;
        // Going home from a level is expected to clear the retry counter as well as change scenes.
        Script<SceneControlManager>("LevelManager").btnHomeClicked();
        Host.Frame();
        Assert.Equal("LevelHomeScene", Application.loadedLevelName);
        Assert.Equal(0, SceneControlManager.retryLevelCount);
    }

    [Fact]
    public void LeaderboardButtonShowsTheBoardWhenSignedIn()
    {
        Load("HomeScene");
        Script<HomeManagerScript>("HomeManager").btnLeaderBoardClicked();
        Assert.Contains("leaderboard shown", Log());
    }

    [Fact]
    public void LeaderboardButtonNotSignedInWarnsOnHomeAndRetriesOnTheLevelScreen()
    {
        // With no network the sign-in fails, which is what makes the warning appear.
        Application.internetReachability = NetworkReachability.NotReachable;
        Load("HomeScene");
        Script<HomeManagerScript>("HomeManager").btnLeaderBoardClicked();
        Text message = Script<Text>("lblMessage");
        Assert.Equal("Please login into game center!", message.text);
        Assert.True(message.enabled);
        // After 160 frames the warning's alpha must have faded to nearly zero.
        Host.Frame(160);
        Assert.True(message.color.a < 0.01f);

        Load("LevelHomeScene");
        // The log is cleared after the load so that only the button's own output is checked.
        Log(clear: true);
        Script<LevelScreenManagerScript>("LevelScreenManager").btnLeaderBoardClicked();
        Assert.Contains("Leaderboard Login failed", Log());
        Assert.DoesNotContain("leaderboard shown", Log());
    }

    [Fact]
    public void StoreButtonsOpenTheirAddresses()
    {
        Load("HomeScene");
        HomeManagerScript home = Script<HomeManagerScript>("HomeManager");
        home.btnReviewClicked();
        home.btnOtherClicked();
        home.btnNoAdsClicked();
        // The order matches the three calls; the second button opens an empty address.
        Assert.Equal(new[] { "http://play.google.com/store/apps/details?id=com.example.game", "", "itms-apps://itunes.apple.com/app/id0000000000" }, Application.openedURLs);
    }

    [Fact]
    public void LevelAchievedIsLoggedToFacebook()
    {
        HomeManagerScript.appevents_level("12");
        Assert.Contains("facebook: event fb_mobile_level_achieved fb_level=12", Log());
    }

    /// <summary>
    /// Builds the popup with its canvas hidden and two sprites paired by index with two links, then
    /// runs one frame so the script can decide whether to show.
    /// </summary>
    private static InHouseAdsScript Popup()
    {
        InHouseAdsScript ads = new GameObject("InHouseAds").AddComponent<InHouseAdsScript>();
        ads.adsCanvas = new GameObject("adsCanvas").AddComponent<Canvas>();
        ads.adsCanvas.enabled = false;
        ads.adsButton = Scenes.Ui<Image>("adsButton");
        ads.gamesImages = new[] { new Sprite { name = "game0" }, new Sprite { name = "game1" } };
        ads.androidLinks = new[] { "link0", "link1" };
        Host.Frame();
        return ads;
    }

    [Fact]
    public void PopupShowsOnceARunAndYesOpensTheGameShown()
    {
        InHouseAdsScript ads = Popup();
        Assert.True(ads.adsCanvas.enabled);
        string shown = ads.adsButton.GetComponent<Image>().sprite.name;
        ads.btnYes();
        Assert.False(ads.adsCanvas.enabled);
        // The sprite name's last character is its index, so the opened link must carry the same
        // index as the game shown.
        Assert.Equal("link" + shown.Last(), Application.openedURLs.Single());
        Assert.Equal(1, PlayerPrefs.GetInt("ShowAd"));

        // A second popup in the same test stays hidden, because answering is expected to end the
        // showing for this run.
        Assert.False(Popup().adsCanvas.enabled);
    }

    [Fact]
    public void PopupStopsAfterTwoAnswers()
    {
        for (int answers = 0; answers < 2; answers++)
        {
            // The static flag is set back to true before each popup, as at the start of a new run,
            // so the limit after two answers can only come from saved state.
            InHouseAdsScript.showAd = true;
            InHouseAdsScript ads = Popup();
            Assert.True(ads.adsCanvas.enabled);
            ads.btnNo();
            Assert.False(ads.adsCanvas.enabled);
        }
        InHouseAdsScript.showAd = true;
        Assert.False(Popup().adsCanvas.enabled);
        Assert.Empty(Application.openedURLs);
    }
}
