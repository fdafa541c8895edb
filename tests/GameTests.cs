/*
 * Exercises the game end to end through its scenes: each test clears stored preferences, loads a
 * scene by build index, then drives it with text commands handed to Program.Run in order and
 * checks which objects are active, what UI texts read and what PlayerPrefs hold. Commands such as
 * "wait 3.1", "key Escape", "arrive" or "MainMenu.PressPlayBtn" are plain strings, so a renamed
 * button handler only fails at run time. Helpers build on one another: Menu loads scene 1,
 * VehicleChoice goes from there to vehicle choice, and Level jumps straight into scene 2 with a
 * chosen level and vehicle.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so this runs before every test; clearing PlayerPrefs
    /// makes coins, unlocked levels and bought vehicles start from zero, and the network is reset
    /// because one theory changes it.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Scenes.Register();
    }

    /// <summary>
    /// Commands run strictly in the given order; a "wait" advances time before the next command
    /// runs.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    /// <summary>
    /// Captures everything the commands write to the console; the finally block restores the real
    /// writer even when a command throws, so later tests are not left writing into this
    /// StringWriter.
    /// </summary>
    static string Output(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Play(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so this means active in the scene, not merely
    /// existing.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Throws if the object is inactive or missing, so callers first make sure it is shown.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static void Menu()
    {
        // The short wait lets the newly loaded menu finish starting up before the first command.
        SceneManager.LoadScene(1);
        Play("wait 0.1");
    }

    static void VehicleChoice()
    {
        Menu();
        Play("MainMenu.PressPlayBtn", "levelSelection.SelectMission 0");
    }

    static void Level(int level, int vehicle = 0)
    {
        // Level and vehicle indices are zero-based; level 2 shows "Level3" and vehicle 1 is
        // "Vehicle2".
        PlayerPrefs.SetInt("levelNo", level);
        PlayerPrefs.SetInt("selectedTrain", vehicle);
        SceneManager.LoadScene(2);
        // 3.1 seconds is just past the three-second point where the HUD appears, so play has
        // started.
        Play("wait 3.1");
    }

    [Fact]
    public void SplashLoadsTheMenuAfterFourSeconds()
    {
        SceneManager.LoadScene(0);
        // At 3.9 s the splash is still up; after another 0.2 s, 4.1 s in total, the menu scene
        // must be loaded.
        Play("wait 3.9");
        Assert.True(Shown("Splash"));
        Play("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Shown("MainPanel"));
    }

    [Fact]
    public void MenuPanelsOpenAndGoBack()
    {
        Menu();
        Play("MainMenu.PressPlayBtn");
        Assert.True(Shown("LevelPanel"));
        Assert.False(Shown("MainPanel"));
        Play("MainMenu.PressBackBtn");
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("LevelPanel"));
        // Backing out of vehicle choice returns to the level panel, not the main panel.
        Play("MainMenu.PressPlayBtn", "levelSelection.SelectMission 0", "MainMenu.PressBackfrmTruckSelect");
        Assert.True(Shown("LevelPanel"));
        Assert.False(Shown("VehicleCanvas"));
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        Menu();
        Play("key Escape");
        Assert.True(Shown("QuitPanel"));
        Play("MainMenu.PressNoBtn");
        Assert.False(Shown("QuitPanel"));
        Play("key Escape", "MainMenu.PressYesBtn");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void MoreGamesOpensTheStorePage()
    {
        Menu();
        // Output captures the console line the menu writes when it opens the store address.
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Sample+Studio", Output("MainMenu.PressMoreGames"));
    }

    [Fact]
    public void EachRewardedVideoAdds350ToTheStoredCoins()
    {
        VehicleChoice();
        // This captured press counts as the first video, so the next press brings the total to 2 ×
        // 350 = 700.
        Assert.Contains("rewarded video", Output("MainMenu.PressWatchVideoBtn"));
        Play("MainMenu.PressWatchVideoBtn");
        Assert.Equal(700, PlayerPrefs.GetInt("PlayerScore"));
        // Buying the 500-coin vehicle leaves 200, and one more video adds 350 for 550.
        Play("TrainSelection.nextCharacter", "TrainSelection.PressBuyBtn", "TrainSelection.PressYesBtn", "MainMenu.PressWatchVideoBtn");
        Assert.Equal(550, PlayerPrefs.GetInt("PlayerScore"));
    }

    [Theory]
    [InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, "127.0.0.1", true)]
    [InlineData(NetworkReachability.NotReachable, "127.0.0.1", false)]
    [InlineData(NetworkReachability.ReachableViaCarrierDataNetwork, "127.0.0.1", false)]
    [InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, "not an address", false)]
    public void WatchVideoIsEnabledOnlyWhenThePingAnswers(NetworkReachability network, string address, bool enabled)
    {
        Application.internetReachability = network;
        SceneManager.LoadScene(1);
        var check = Object.FindObjectOfType<CheckConnection>();
        check.pingAddress = address;
        // Starting from the opposite value means the assertion only passes if the connection check
        // actually set it.
        check.watchVideo.interactable = !enabled;
        Play("wait 0.1");
        Assert.Equal(enabled, check.watchVideo.interactable);
    }

    [Fact]
    public void LevelsUpToLevelNewAreUnlocked()
    {
        // With levelNew 2, levels 0 to 2 open and 3 and 4 stay locked with their lock images
        // showing.
        PlayerPrefs.SetInt("levelNew", 2);
        Menu();
        Play("MainMenu.PressPlayBtn");
        var levels = Object.FindObjectOfType<levelManager>();
        Assert.Equal(new[] { true, true, true, false, false }, Array.ConvertAll(levels.levelList, b => b.interactable));
        Assert.Equal(new[] { false, false, false, true, true }, Array.ConvertAll(levels.lockImgs, i => i.gameObject.activeSelf));
    }

    [Fact]
    public void ChoosingALevelStoresItAndOpensVehicleChoice()
    {
        Menu();
        Play("MainMenu.PressPlayBtn", "levelSelection.SelectMission 3");
        Assert.Equal(3, PlayerPrefs.GetInt("levelNo"));
        Assert.True(Shown("VehicleCanvas"));
        Assert.False(Shown("MenuCanvas"));
        // A selection of 8 must not overwrite the stored 3, while vehicle choice still opens.
        Play("MainMenu.PressBackfrmTruckSelect", "levelSelection.SelectMission 8");
        Assert.Equal(3, PlayerPrefs.GetInt("levelNo"));
        Assert.True(Shown("VehicleCanvas"));
    }

    [Fact]
    public void BrowsingShowsEachVehicleWithLockPriceAndCoins()
    {
        PlayerPrefs.SetInt("PlayerScore", 1234);
        VehicleChoice();
        Play("TrainSelection.nextCharacter", "wait 1");
        Assert.True(Shown("Vehicle2"));
        Assert.False(Shown("Vehicle1"));
        Assert.Equal("500", Text("Price"));
        Assert.True(Shown("LockImage"));
        Assert.Equal("1234", Text("Coins"));
        // After one second the turntable's yaw is expected between 25 and 27 degrees.
        Assert.InRange(GameObject.Find("Turntable").transform.eulerAngles.y, 25, 27);
        Play("TrainSelection.nextCharacter");
        Assert.Equal("900", Text("Price"));
        // The third vehicle is the last, so the next button hides; the first vehicle hides the
        // previous button and has no lock.
        Assert.False(Shown("NextButton"));
        Play("TrainSelection.previousCharacter", "TrainSelection.previousCharacter");
        Assert.True(Shown("Vehicle1"));
        Assert.False(Shown("LockImage"));
        Assert.False(Shown("PreviousButton"));
    }

    [Fact]
    public void BuyingNeedsEnoughCoinsAndSavesTheVehicle()
    {
        PlayerPrefs.SetInt("PlayerScore", 600);
        VehicleChoice();
        Play("TrainSelection.nextCharacter", "TrainSelection.PressBuyBtn");
        // The confirmation text carries a trailing space after the price.
        Assert.Equal("500 ", Text("ConfirmPrice"));
        Play("TrainSelection.PressNoBtn");
        Assert.False(Shown("AreYouSure"));
        Play("TrainSelection.PressBuyBtn", "TrainSelection.PressYesBtn");
        Assert.Equal(100, PlayerPrefs.GetInt("PlayerScore"));
        // The bought second vehicle is stored under "train1", matching its zero-based index; 600 −
        // 500 leaves 100.
        Assert.Equal(1, PlayerPrefs.GetInt("train1"));
        Assert.True(Shown("SelectButton"));
        // The third vehicle costs 900, more than the 100 left, so coins stay 100 and "train2"
        // stays 0.
        Play("TrainSelection.nextCharacter", "TrainSelection.PressBuyBtn", "TrainSelection.PressYesBtn");
        Assert.True(Shown("NotEnoughMoney"));
        Assert.Equal(100, PlayerPrefs.GetInt("PlayerScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("train2"));
        Play("TrainSelection.PressCrossBtn");
        Assert.False(Shown("NotEnoughMoney"));
    }

    [Fact]
    public void VehicleChoiceSwitchesPanelsAndCameraThenLoadsTheGame()
    {
        VehicleChoice();
        var camera = GameObject.Find("VehicleCamera").GetComponent<Camera>();
        Play("TrainSelection.trainsSelection");
        // Vehicle choice raises the vehicle camera to depth 1; the level panel drops it to −2.
        Assert.Equal(1, camera.depth);
        Play("TrainSelection.activateLevelPanel");
        Assert.True(Object.FindObjectOfType<TrainSelection>().levelPanel.activeSelf);
        Assert.Equal(-2, camera.depth);
        Play("TrainSelection.BackToMainmenu");
        Assert.True(Shown("MenuCanvas"));
        Assert.False(Shown("LevelPanel"));
        Play("TrainSelection.nextCharacter", "TrainSelection.selectCurrentCharacter");
        Assert.Equal(1, PlayerPrefs.GetInt("selectedTrain"));
        // Choosing the current vehicle stores its index and loads the game scene.
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MissionBriefingShowsHidesAndLoadsItsScene()
    {
        Menu();
        Play("missionSelection.missionSelected 2");
        Assert.True(Shown("Briefing2"));
        Assert.False(Shown("Briefing1"));
        Assert.False(Shown("MissionScroll"));
        Play("missionSelection.Back_to_MissionSelection");
        Assert.False(Shown("Briefing2"));
        Assert.True(Shown("MissionScroll"));
        Play("missionSelection.missionSelected 2", "missionSelection.AcceptSelectedMission");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelStartsWithTheChosenVehicleAtTheLevelsSpawn()
    {
        PlayerPrefs.SetInt("levelNo", 2);
        PlayerPrefs.SetInt("selectedTrain", 1);
        SceneManager.LoadScene(2);
        Play("wait 0.1");
        var vehicle = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("Vehicle2", vehicle.name);
        Assert.True(Shown("Level3"));
        // Exactly one of the two intro cameras may be active.
        Assert.True(Shown("IntroCameraA1") != Shown("IntroCameraB1"));
        Assert.Equal(GameObject.Find("Spawn").transform.position, vehicle.transform.position);
        Assert.True(Shown("Traffic3"));
        // Level 2 starts just under three minutes, read 0.1 s after loading.
        Assert.StartsWith("2:59:", Object.FindObjectOfType<GameManager>().timer.text);
        Assert.False(Shown("HUD"));
        Play("wait 3");
        Assert.True(Shown("HUD"));
        // After the intro the follow camera is detached to the scene root.
        Assert.Null(GameObject.Find("FollowCamera2").transform.parent);
    }

    [Fact]
    public void CountdownBorrowsAMinuteAndFailsAtZero()
    {
        // No stored level means level 0, which starts under two minutes: after 0.02 s it reads
        // 1:59.
        SceneManager.LoadScene(2);
        Play("wait 0.02");
        Assert.StartsWith("1:59:", Object.FindObjectOfType<GameManager>().timer.text);
        // 118.02 s in, time is not yet up; at 121.02 s the two minutes have run out, the mission
        // fails and the vehicle is frozen.
        Play("wait 118");
        Assert.False(Shown("MissionFailed"));
        Play("wait 3");
        Assert.True(Shown("MissionFailed"));
        Assert.StartsWith("0:0:", Text("Timer"));
        Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void PauseFreezesTheVehicleAndTheCountdown()
    {
        Level(0);
        Play("GameManager.PressPauseBtn");
        var paused = Text("Timer");
        Play("wait 1");
        Assert.True(Shown("PausePanel"));
        // The timer text must not change during a one-second wait while paused.
        Assert.Equal(paused, Text("Timer"));
        Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic);
        Play("GameManager.PressResumeBtn", "wait 1");
        Assert.False(Shown("PausePanel"));
        Assert.NotEqual(paused, Text("Timer"));
        Assert.False(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void RetryReloadsTheLevelAndMainMenuLoadsTheMenu()
    {
        Level(0);
        var before = GameObject.Find("GameManager");
        Play("GameManager.PressRetryBtn");
        // Unity's bool conversion is false for a destroyed object, so this proves the reload
        // replaced the scene's objects.
        Assert.False(before);
        Assert.Equal(2, Application.loadedLevel);
        Play("wait 0.1", "GameManager.PressMainMenuBtn");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ControlSwitchGoesThroughTheVehicleController()
    {
        Level(0);
        // Each press toggles the control mode, and the vehicle controller reports the new mode on
        // the console.
        Assert.Contains("Controls: tilt", Output("GameManager.PressControlsSwitch"));
        Assert.Contains("Controls: steering buttons", Output("GameManager.PressControlsSwitch"));
    }

    [Theory]
    [InlineData(0, 0, 100, 1)]
    [InlineData(1, 3, 200, 3)]
    [InlineData(4, 4, 500, 5)]
    public void ArrivingCompletesTheMissionWithTheLevelsReward(int level, int levelNew, int reward, int unlocked)
    {
        PlayerPrefs.SetInt("levelNew", levelNew);
        PlayerPrefs.SetInt("PlayerScore", 50);
        Level(level);
        Play("arrive");
        var timer = Text("Timer");
        Play("wait 1");
        Assert.True(Shown("MissionComplete"));
        Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(50 + reward, PlayerPrefs.GetInt("PlayerScore"));
        Assert.Equal(unlocked, PlayerPrefs.GetInt("levelNew"));
        // The timer must stop on arrival, so its text one second later is unchanged.
        Assert.Equal(timer, Text("Timer"));
    }

    [Fact]
    public void NextLevelLoadsTheFollowingLevel()
    {
        Level(0);
        Play("arrive", "ActivateTrain.PressNxtBtn", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("levelNo"));
        Assert.True(Shown("Level2"));
        // Finishing the last level, index 4, wraps round to level 0.
        Level(4);
        Play("arrive", "ActivateTrain.PressNxtBtn", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("levelNo"));
        Assert.True(Shown("Level1"));
    }

    [Fact]
    public void SkipCosts500CoinsOrShowsNotEnough()
    {
        PlayerPrefs.SetInt("PlayerScore", 499);
        Level(0);
        // 499 coins is one short of the 500-coin skip price.
        Play("ActivateTrain.PressSkipMissionbtn");
        Assert.True(Shown("NotEnoughMoney"));
        Play("ActivateTrain.PressCrossBtn");
        Assert.False(Shown("NotEnoughMoney"));
        PlayerPrefs.SetInt("PlayerScore", 800);
        Level(0);
        Play("ActivateTrain.PressSkipMissionbtn", "wait 0.1");
        // 800 − 500 = 300, and the skip loads the next level.
        Assert.Equal(300, PlayerPrefs.GetInt("PlayerScore"));
        Assert.True(Shown("Level2"));
        // Exactly 500 coins is enough; skipping level 4 wraps to Level1.
        PlayerPrefs.SetInt("PlayerScore", 500);
        Level(4);
        Play("ActivateTrain.PressSkipMissionbtn", "wait 0.1");
        Assert.True(Shown("Level1"));
    }

    [Fact]
    public void FollowCameraTrailsBehindAndLooksAtTheVehicle()
    {
        Level(1);
        Play("wait 5");
        var camera = GameObject.Find("FollowCamera1").transform;
        var offset = camera.position - GameObject.Find("Vehicle1").transform.position;
        // Offsets are compared to one decimal place: 10 behind on x, 5 above, level on z, facing
        // along +x at yaw 90.
        Assert.Equal(-10, offset.x, 1);
        Assert.Equal(5, offset.y, 1);
        Assert.Equal(0, offset.z, 1);
        Assert.Equal(90, camera.eulerAngles.y, 1);
    }

    [Fact]
    public void TimedActivatorShowsHidesDestroysAndReloads()
    {
        Level(0);
        Assert.True(Shown("StartHint"));
        Assert.False(Shown("LevelTitle"));
        Play("wait 5");
        // By 8.1 s in total the start hint has been hidden by its timer.
        Assert.False(Shown("StartHint"));
        SceneManager.LoadScene(2);
        var timers = Object.FindObjectOfType<TimedObjectActivator>();
        // Switching the first entry to ReloadLevel means the scene reloads after its delay,
        // destroying this activator.
        timers.entries.entries[0].action = TimedObjectActivator.Action.ReloadLevel;
        Play("wait 3.1");
        Assert.False(timers);
    }

    [Fact]
    public void TimedDestructorEndsItsObjectWithOrWithoutChildren()
    {
        Level(0);
        Assert.False(Shown("Intro"));
        // The logo survives at the scene root after its parent is destroyed, while the dust
        // objects are gone with their children.
        Assert.Null(GameObject.Find("IntroLogo").transform.parent);
        Assert.False(Shown("Dust"));
        Assert.False(Shown("DustCloud"));
    }

    [Fact]
    public void ScreenshotKeySavesNumberedFilesSizedByQuality()
    {
        Level(0);
        var shots = Object.FindObjectOfType<CaptureScreenshot>();
        shots.path = Directory.CreateTempSubdirectory().FullName + "/";
        Play("key F12");
        shots.quality = CaptureScreenshot.SCQuality.HIGH;
        Play("key F12");
        var low = File.ReadAllBytes(shots.path + "Screenshot0.png");
        var high = File.ReadAllBytes(shots.path + "Screenshot1.png");
        // PNG stores the image width as a big-endian integer at bytes 16 to 19; the default
        // quality is expected to be 800 wide and HIGH 3200.
        Assert.Equal(800, low[16] << 24 | low[17] << 16 | low[18] << 8 | low[19]);
        Assert.Equal(3200, high[16] << 24 | high[17] << 16 | high[18] << 8 | high[19]);
        Assert.True(high.Length > low.Length);
    }
}
