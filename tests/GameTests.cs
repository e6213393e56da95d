/*
 * Plays the example's scenes through Player.Act and Engine.Frame and checks the objects, labels
 * and saved prefs that the game's scripts leave behind. Before each test the constructor resets
 * the shared static engine state and prefs and captures the console. Helpers open a scene, start a
 * level through the menu, run frames and look objects up by name. Said flushes the scripts'
 * gathered messages into the captured console and returns them, clearing both, so a test can check
 * only what one action printed.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, played on the example's scenes with a player's actions.</summary>
public class GameTests
{
    readonly StringWriter console = new StringWriter();

    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test and puts the
    /// engine back to a known start.
    /// </summary>
    public GameTests()
    {
        Engine.Scenes = Scenes.All;
        Engine.Quitting = false;
        // Deletes the prefs file as well, so values saved by an earlier test are gone.
        PlayerPrefs.DeleteAll();
        // Flushed before SetOut, so messages left from an earlier test go to the old writer and
        // not into this test's console.
        Engine.Flush();
        Console.SetOut(console);
    }

    static void Open(int scene)
    {
        Application.LoadLevel(scene);
        // LoadLevel only marks the scene as pending; this frame builds it and runs Start and one
        // Update.
        Engine.Frame(Player.FrameTime);
    }

    static void StartLevel(int level)
    {
        Open(0);
        // 3.1 s is 186 frames, past the three seconds after which levelselection loads the level.
        Play($"levelselection {level}", "wait 3.1");
    }

    static void Play(params string[] actions)
    {
        foreach (var action in actions) Player.Act(action);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Player.FrameTime);
    }

    /// <summary>
    /// Returns the first object with the name in creation order; when there is none it gives null,
    /// so the helpers below throw.
    /// </summary>
    static GameObject Obj(string name) => Engine.Objects.Find(o => o.name == name);
    static bool Shown(string name) => Obj(name).activeInHierarchy;
    static string Label(string name) => Obj(name).GetComponent<Text>().text;
    static string Icon() => Obj("soundBtn").GetComponent<Image>().sprite.name;
    /// <summary>
    /// First throws when no object carries the script.
    /// </summary>
    static T Script<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    string Said()
    {
        // Flushing writes the scripts' messages into the captured console, so they are part of the
        // text returned.
        Engine.Flush();
        var said = console.ToString();
        console.GetStringBuilder().Clear();
        return said;
    }

    [Fact]
    public void MenuOpensWithSavedCoinsCarsAndLevels()
    {
        // Saved before Open so that the menu's Start reads them.
        PlayerPrefs.SetInt("coins", 700);
        PlayerPrefs.SetInt("Car2", 1);
        PlayerPrefs.SetInt("level", 3);
        Open(0);
        Assert.True(Shown("mainPanel"));
        Assert.False(Shown("CarSelectionPanel"));
        Assert.Equal("700", Label("TotalCoins"));
        Assert.False(Obj("lockButton2").activeSelf);
        Assert.True(Obj("lockButton1").activeSelf);
        Assert.Equal("sound on", Icon());
        Assert.False(AudioListener.pause);
        var unlocked = Obj("lvls").transform.Cast<Transform>().Select(t => t.GetComponent<Button>().interactable);
        // These are the 62 buttons in order; with level 3 saved, only the first four, indices 0 to
        // 3, are interactable.
        Assert.Equal(Enumerable.Range(0, Scenes.Levels + 1).Select(i => i <= 3), unlocked);
        Assert.True(Shown("removebtn") && Shown("unlockbtn"));

        PlayerPrefs.SetInt("level", 59);
        PlayerPrefs.SetInt("removeads", 1);
        Open(0);
        // With level 59 and removeads both saved, neither button is shown.
        Assert.False(Shown("removebtn") || Shown("unlockbtn"));
    }

    [Fact]
    public void MenuPanelsOpenAndGoBack()
    {
        Open(0);
        Play("Buttons play");
        Assert.True(Shown("CarSelectionPanel"));
        Assert.False(Shown("mainPanel"));
        Play("Carselection", "Buttons back");
        Assert.True(Shown("CarSelectionPanel"));
        Assert.False(Shown("LevelSelectionPanel"));
        Play("Buttons back");
        Assert.True(Shown("mainPanel"));
        Assert.False(Shown("CarSelectionPanel"));

        // Nothing in the scripts opens the settings panel: its button does it in the scene.
        Obj("mainPanel").SetActive(false);
        Obj("settingPanel").SetActive(true);
        Play("Buttons back");
        Assert.True(Shown("mainPanel"));
        Assert.False(Shown("settingPanel"));

        // Back on the main panel asks to quit instead of going anywhere.
        Play("Buttons back");
        Assert.True(Shown("quitPanel"));
        Assert.False(Shown("mainPanel"));
        Play("Buttons quitNo");
        Assert.True(Shown("mainPanel"));
        Assert.False(Shown("quitPanel"));
        Assert.False(Engine.Quitting);
        Play("Buttons back", "Buttons quitYes");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void BrowsingCarsWrapsAndOffersPlayOrBuy()
    {
        Open(0);
        // Left from car 0 wraps to car 5, which is not owned, so Buy replaces Play.
        Play("Buttons play", "leftRight left");
        Assert.Equal(new[] { "car 5" }, Obj("cars").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name));
        Assert.True(Shown("BuyButton"));
        Assert.False(Shown("playButtonCar"));
        Play("leftRight right");
        Assert.True(Shown("car 0"));
        Assert.False(Shown("car 5"));
        Assert.True(Shown("playButtonCar"));
        Assert.False(Shown("BuyButton"));
    }

    [Fact]
    public void BuyingACarTakesItsPriceOrSaysNotEnoughCoins()
    {
        PlayerPrefs.SetInt("coins", 1200);
        Open(0);
        // Right moves to car 1, priced 500: 1200 − 500 = 700.
        Play("Buttons play", "leftRight right", "Buttons Buy");
        Assert.Equal(700, PlayerPrefs.GetInt("coins"));
        Assert.Equal("700", Label("ScoreText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.False(Obj("lockButton1").activeSelf);
        Assert.True(Shown("playButtonCar"));
        Assert.False(Shown("BuyButton"));

        // Car 2 costs 1000, more than the 700 left, so nothing is spent.
        Play("leftRight right", "Buttons Buy");
        Assert.True(Shown("notEnoughCoinsPanel"));
        Assert.Equal(700, PlayerPrefs.GetInt("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car2"));
        Play("Buttons Ok");
        Assert.False(Shown("notEnoughCoinsPanel"));

        PlayerPrefs.SetInt("coins", 1000);
        // Exactly 1000 coins is enough, and the balance goes to 0.
        Play("Buttons Buy");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car2"));
    }

    [Fact]
    public void ChoosingACarAndALevelLoadsTheLevelAfterThreeSeconds()
    {
        PlayerPrefs.SetInt("Car3", 1);
        Open(0);
        // Three rights reach car 3, which is owned, so Carselection opens the level list.
        Play("Buttons play", "leftRight right", "leftRight right", "leftRight right", "Carselection");
        Assert.Equal(3, mainmenu.currentCar);
        Assert.True(Shown("LevelSelectionPanel"));
        // Clears what came before, so the check below sees only what levelselection printed.
        Said();
        Play("levelselection 2");
        Assert.Equal(2, mainmenu.currentlevel);
        Assert.True(Shown("LoadingScreenPanel"));
        Assert.Contains("ad: interstitial", Said());
        // 2.9 s is 174 frames and the next 0.2 s brings the total to 186, so the load falls
        // between them.
        Play("wait 2.9");
        Assert.Equal("MainMenu", Engine.SceneName);
        Play("wait 0.2");
        Assert.Equal("Demo", Engine.SceneName);
    }

    [Fact]
    public void SoundTurnsOffAndStaysOffUntilTurnedOn()
    {
        Open(0);
        Play("Buttons sound");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal("sound off", Icon());
        Assert.True(AudioListener.pause);
        Open(0);
        Assert.Equal("sound off", Icon());
        Assert.True(AudioListener.pause);
        Play("Buttons sound");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal("sound on", Icon());
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void RateMoreAndPromoButtonsOpenTheirStorePages()
    {
        Open(0);
        Play("Buttons rateUs", "Buttons more", "ad0", "ad1", "ad2", "ad3", "ad4", "ad5", "ad6", "ad7");
        var pages = Said().Split('\n').Where(l => l.StartsWith("open https://play.google.com/store/apps/")).Distinct();
        Assert.Equal(10, pages.Count());
    }

    [Fact]
    public void RewardedVideoInTheMenuAddsCoins()
    {
        PlayerPrefs.SetInt("coins", 50);
        Open(0);
        Play("rewardedvideo");
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));
        Assert.Equal("150", Label("TotalCoins"));
        Assert.False(mainmenu.coinsrewarded);
    }

    [Fact]
    public void LevelStartsFromItsTableAndSpawnPointAfterTheIntro()
    {
        StartLevel(5);
        var game = Script<gameplay>();
        // Level 5's row gives 120 s and 6 checkpoints, and its spawn point is positions[4].
        Assert.Equal(120f, game.timer);
        Assert.Equal(6, game.checkpointcount);
        Assert.Equal(game.positions[4].transform.position, Obj("car").transform.position);
        Assert.True(Shown("page 0"));
        Assert.False(Shown("page 1"));
        // The intro shows page 0, then page 1, and the timer does not run until both are gone.
        Play("wait 0.9");
        Assert.False(Shown("page 0"));
        Assert.True(Shown("page 1"));
        Play("wait 0.85");
        Assert.False(Shown("page 0") || Shown("page 1"));
        Assert.Equal(120f, game.timer);
        Play("wait 0.9");
        Assert.True(game.timer < 120);
    }

    [Fact]
    public void CountdownHoldsOnceForBonusTimeThenFails()
    {
        StartLevel(1);
        var game = Script<gameplay>();
        Play("wait 3");
        // 119 and some seconds left are shown as 01:59.
        Assert.Equal("01:59", Label("timeText"));
        // The countdown holds while GamePlayPannel is hidden.
        Obj("GamePlayPannel").SetActive(false);
        var timer = game.timer;
        Play("wait 1");
        Assert.Equal(timer, game.timer);
        Obj("GamePlayPannel").SetActive(true);

        // After 112 s more, about 8 s remain and the reward offer appears; the timer stops while
        // the offer is open.
        Play("wait 112");
        Assert.InRange(game.timer, 7.9f, 8f);
        Assert.True(Shown("penelReward"));
        timer = game.timer;
        Play("wait 5");
        Assert.Equal(timer, game.timer);
        // The stub's video saves rewardTime 15, which gameplay adds once; a second video does not
        // add it again.
        Play("ShowRewardedUnityAppLovin");
        Assert.Equal(timer + 15, game.timer);
        Assert.False(Shown("penelReward"));
        Play("ShowRewardedUnityAppLovin");
        Assert.True(game.timer < timer + 15);

        // The remaining time runs out within these 23 s, so the fail panel shows and time stops.
        Play("wait 23");
        Assert.True(Shown("FailPannel"));
        Assert.False(Shown("GamePlayPannel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("time over", Said());
    }

    [Fact]
    public void CheckpointWinsTheLevelAndSavesProgressForward()
    {
        StartLevel(3);
        // The heli's trigger does not finish the level.
        Play("trigger heli");
        Assert.False(Shown("completePannel"));
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Play("trigger CheckPoint");
        // A win pays 50 coins and saves the level as both level and Completedscore.
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal("50", Label("ScoreText"));
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal(3, PlayerPrefs.GetInt("Completedscore"));
        Assert.True(Shown("completePannel"));
        Assert.False(Shown("GamePlayPannel"));
        Assert.False(Obj("camera").GetComponent<RCCCarCamera>().enabled);
        Assert.False(Obj("camera").GetComponent<RCCCamManager>().enabled);
        Assert.False(Obj("car").activeSelf);

        // Winning a lower level pays again but leaves the saved progress at 3.
        StartLevel(2);
        Play("trigger CheckPoint");
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal(3, PlayerPrefs.GetInt("Completedscore"));
    }

    [Fact]
    public void PauseStopsTimeAndShowsPauseAdsUnlessRemoved()
    {
        StartLevel(1);
        Said();
        Play("GamePauseButton");
        Assert.True(Shown("PausePannel"));
        Assert.False(Shown("GamePlayPannel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ad: pause ad", Said());
        Play("resumeButton");
        Assert.False(Shown("PausePannel"));
        Assert.True(Shown("GamePlayPannel"));
        Assert.Equal(1, Time.timeScale);

        // With removeads saved, the pause shows no ad.
        PlayerPrefs.SetInt("removeads", 1);
        Said();
        Play("GamePauseButton");
        Assert.DoesNotContain("ad: pause ad", Said());
    }

    [Fact]
    public void RestartMainMenuAndNextLoadTheirScenes()
    {
        StartLevel(2);
        var first = Script<gameplay>();
        Play("Restart");
        Assert.Equal("Demo", Engine.SceneName);
        // Restart rebuilds Demo, so a new gameplay instance replaces the old one.
        Assert.NotSame(first, Script<gameplay>());
        Play("MainMenu");
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.True(Shown("mainPanel"));

        StartLevel(2);
        Play("NextButton");
        // NextButton opens LevelMenu, which starts on the level list with the loading panel shown.
        Assert.Equal("LevelMenu", Engine.SceneName);
        Assert.True(Shown("LevelSelectionPanel"));
        Assert.False(Shown("mainPanel"));
        Assert.False(mainmenu.levleselect);
        // The loading panel is still shown 3.9 s later and gone 0.2 s after that.
        Play("wait 3.9");
        Assert.True(Shown("LoadingScreenPanel"));
        Play("wait 0.2");
        Assert.False(Shown("LoadingScreenPanel"));
    }

    [Fact]
    public void PromoButtonsTakeTurnsEvery801Frames()
    {
        string[] Promos() => Enumerable.Range(0, 8).Select(i => "ad" + i).Where(Shown).ToArray();
        Open(0);
        // Open already ran one frame, so the first four show through frame 801 and the last four
        // from frame 802, for 801 frames each.
        Frames(800);
        Assert.Equal(new[] { "ad0", "ad1", "ad2", "ad3" }, Promos());
        Frames(1);
        Assert.Equal(new[] { "ad4", "ad5", "ad6", "ad7" }, Promos());
        Frames(800);
        Assert.Equal(new[] { "ad4", "ad5", "ad6", "ad7" }, Promos());
        Frames(1);
        Assert.Equal(new[] { "ad0", "ad1", "ad2", "ad3" }, Promos());
    }

    [Fact]
    public void LookscriptFacesTheHeliAndFollowsIt()
    {
        StartLevel(1);
        var look = Obj("lookscript").transform;
        var heli = Obj("heli").transform;
        // The object faces the heli when its forward vector is within 1e-4 of the unit vector
        // pointing towards the heli.
        bool Faces(Transform from) => Vector3.Distance(Vector3.Normalize(heli.position - from.position), from.forward) < 1e-4f;
        Assert.True(Faces(look));
        heli.position = new Vector3(-30, 5, -40);
        Frames(1);
        Assert.True(Faces(look));

        // With no heli in the scene it waits, then finds the heli once there is one.
        heli.gameObject.SetActive(false);
        // An object added mid-scene gets Start on the next frame, since its behaviour has not
        // started yet.
        look = new GameObject("look2").transform;
        look.gameObject.AddComponent<lookscript>();
        Frames(2);
        // There is no active heli for two frames, and no error is logged.
        Assert.DoesNotContain("error", Said());
        heli.gameObject.SetActive(true);
        Frames(1);
        Assert.True(Faces(look));
    }
}
