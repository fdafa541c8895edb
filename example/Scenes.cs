// The game's three scenes, built in code from the real scripts with their fields set as the Unity
// scenes would hold them (the scene files themselves are not in the project).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Timed = UnityStandardAssets.Utility.TimedObjectActivator;

/// <summary>
/// Each builder only creates objects and sets fields; no script runs until the next
/// SceneManager.Frame, so fields set after AddComponent are in place when Awake and Start run.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The keys are build indices for SceneManager.LoadScene and Application.LoadLevel;
        // LoadScene clears the old scene's objects before it calls the builder.
        SceneManager.scenes[0] = Splash;
        SceneManager.scenes[1] = Menu;
        SceneManager.scenes[2] = Game;
    }

    /// <summary>
    /// The constructor adds the object to SceneManager.objects; an inactive object hides its whole
    /// subtree from Find, FindObjectOfType and the frame loop, since they test activeInHierarchy.
    /// </summary>
    static GameObject Create(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Create(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The position is in world space and is set after parenting, so moving the parent later
    /// carries the camera along with it.
    /// </summary>
    static Camera CameraAt(string name, GameObject parent, Vector3 position, bool active = true)
    {
        var camera = Create(name, parent, active).AddComponent<Camera>();
        camera.transform.position = position;
        return camera;
    }

    // Private [SerializeField] fields, as the scene file sets them.
    static void Serialized(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Splash()
    {
        Create("Splash").AddComponent<splash>();
    }

    static void Menu()
    {
        var menuCanvas = Create("MenuCanvas");
        var mainPanel = Create("MainPanel", menuCanvas);
        var watchVideo = Create("WatchVideoButton", mainPanel).AddComponent<Button>();
        watchVideo.interactable = false;
        var connection = mainPanel.AddComponent<CheckConnection>();
        connection.watchVideo = watchVideo;
        // The ping goes to the local machine, so the check does not depend on an outside host.
        connection.pingAddress = "127.0.0.1";

        // The panel is created inactive, so levelManager and levelSelection get no Awake, Start or
        // Update until a script activates it.
        var levelPanel = Create("LevelPanel", menuCanvas, false);
        var levels = levelPanel.AddComponent<levelManager>();
        levels.levelList = new Button[5];
        levels.lockImgs = new Image[5];
        // LevelButton1 to LevelButton5 fill indices 0 to 4, and all start locked: not
        // interactable, each with a Lock image as its child.
        for (int i = 0; i < 5; i++)
        {
            levels.levelList[i] = Create("LevelButton" + (i + 1), levelPanel).AddComponent<Button>();
            levels.levelList[i].interactable = false;
            levels.lockImgs[i] = Create("Lock", levels.levelList[i].gameObject).AddComponent<Image>();
        }
        var quitPanel = Create("QuitPanel", menuCanvas, false);

        // This is a root object, not under MenuCanvas, so hiding the menu canvas does not hide it.
        var vehicleCanvas = Create("VehicleCanvas", null, false);
        var selection = levelPanel.AddComponent<levelSelection>();
        selection.mainMenu = levelPanel;
        selection.CarSelection = vehicleCanvas;
        // MainMenucan is a Canvas component on MenuCanvas itself, not on a new object.
        selection.MainMenucan = menuCanvas.AddComponent<Canvas>();

        var menu = Create("MainMenu").AddComponent<MainMenu>();
        menu.MainPanal = mainPanel;
        menu.SelectLevel = levelPanel;
        menu.menuCanvas = menuCanvas;
        menu.selectTruckCanvas = vehicleCanvas;
        menu.QuitPanal = quitPanel;

        var missions = Create("Missions").AddComponent<missionSelection>();
        // The AudioSource sits beside missionSelection; the stub's PlayOneShot prints the clip's
        // name, which is why both clips are named.
        missions.gameObject.AddComponent<AudioSource>();
        missions.levelSelectSound = new AudioClip { name = "LevelSelect" };
        missions.clickSound = new AudioClip { name = "Click" };
        missions.MissionScrollPanel = Create("MissionScroll", missions.gameObject);
        missions.MissionBriefingPanel = Create("MissionBriefing", missions.gameObject, false);
        // Briefing1 is missionBriefings[0]; both briefings and their panel start hidden.
        missions.missionBriefings.Add(Label("Briefing1", missions.MissionBriefingPanel, "Mission 1: deliver the load to the depot", false).gameObject);
        missions.missionBriefings.Add(Label("Briefing2", missions.MissionBriefingPanel, "Mission 2: cross the city before time runs out", false).gameObject);
        missions.loadingText = Label("MissionLoading", missions.gameObject, "Loading...");

        var trains = vehicleCanvas.AddComponent<TrainSelection>();
        trains.Trucks = Create("Turntable", vehicleCanvas);
        trains.trains = new List<GameObject>();
        // Vehicle1 to Vehicle3 are hidden children of Turntable, held at trains[0] to trains[2].
        for (int i = 0; i < 3; i++) trains.trains.Add(Create("Vehicle" + (i + 1), trains.Trucks, false));
        trains.trainSelectCamera = CameraAt("VehicleCamera", vehicleCanvas, new Vector3(0, 2, -6));
        trains.trainSelectCamera.depth = -2;
        trains.mainCanvas = menuCanvas;
        trains.levelPanel = levelPanel;
        trains.nextButton = Create("NextButton", vehicleCanvas);
        trains.prevButton = Create("PreviousButton", vehicleCanvas, false);
        trains.buyButton = Create("BuyButton", vehicleCanvas);
        trains.selectButton = Create("SelectButton", vehicleCanvas);
        trains.priceText = Label("Price", vehicleCanvas);
        trains.playerScoreText = Label("Coins", vehicleCanvas);
        trains.LockImg = Create("LockImage", vehicleCanvas);
        trains.loadingTxt = Label("Loading", vehicleCanvas, "Loading...", false).gameObject;
        trains.areYouSure = Create("AreYouSure", vehicleCanvas, false);
        // The confirm price lives inside AreYouSure, so it shows only together with that dialog.
        trains.cyclePrice = Label("ConfirmPrice", trains.areYouSure);
        trains.notEnoughMoney = Create("NotEnoughMoney", vehicleCanvas, false);
    }

    static void Game()
    {
        var activate = Create("ActivateTrain").AddComponent<ActivateTrain>();
        var manager = Create("GameManager").AddComponent<GameManager>();
        activate.Level1Trains = new List<GameObject>();
        var cameras = new GameObject[6];
        for (int i = 0; i < 3; i++)
        {
            // The vehicles are roots, created inactive and tagged Player, so Program's show prints
            // their position once they are active.
            var vehicle = Create("Vehicle" + (i + 1), null, false);
            vehicle.tag = "Player";
            vehicle.AddComponent<Rigidbody>();
            vehicle.AddComponent<RMCRealisticMotorcycleController>();
            // The Body child carries the Collider tagged Trucks that the host's arrive command
            // passes to missionComplete.
            Create("Body", vehicle).AddComponent<Collider>().gameObject.tag = "Trucks";
            // cameras[2i] is vehicle i+1's follow camera and cameras[2i+1] its cab camera, so A1
            // and A2 belong to Vehicle1, the B pair to Vehicle2 and the C pair to Vehicle3.
            cameras[2 * i] = CameraAt("FollowCamera" + (i + 1), vehicle, new Vector3(0, 5, -10)).gameObject;
            cameras[2 * i + 1] = CameraAt("CabCamera" + (i + 1), vehicle, new Vector3(0, 2, 1)).gameObject;
            var follow = cameras[2 * i].AddComponent<SmoothFollow>();
            // These private fields are set by reflection: SmoothFollow tracks this vehicle's
            // transform with a rotation damping of 3 and a height damping of 2.
            Serialized(follow, "target", vehicle.transform);
            Serialized(follow, "rotationDamping", 3f);
            Serialized(follow, "heightDamping", 2f);
            activate.Level1Trains.Add(vehicle);
        }
        manager.cameraChildA1 = cameras[0];
        manager.cameraChildA2 = cameras[1];
        manager.cameraChildB1 = cameras[2];
        manager.cameraChildB2 = cameras[3];
        manager.cameraChildC1 = cameras[4];
        manager.cameraChildC2 = cameras[5];

        var levels = new GameObject[5];
        var spawns = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            levels[i] = Create("Level" + (i + 1), null, false);
            spawns[i] = Create("Spawn", levels[i]).transform;
            // Level i+1's spawn sits at x = 100(i+1) and faces yaw 90i, so Level3 gets (300, 0, 0)
            // at 180 degrees.
            spawns[i].position = new Vector3(100 * (i + 1), 0, 0);
            spawns[i].rotation = Quaternion.Euler(0, 90 * i, 0);
        }
        // levelNo is a copy of the array that SpawnPoint.Levels and missionComplete.Levels share,
        // so index i means Level i+1 throughout.
        activate.levelNo = new List<GameObject>(levels);
        activate.cameraAnim1 = new[] { CameraAt("IntroCameraA1", null, new Vector3(0, 30, -40), false).gameObject, CameraAt("IntroCameraA2", null, new Vector3(40, 30, 0), false).gameObject };
        activate.cameraAnim2 = new[] { CameraAt("IntroCameraB1", null, new Vector3(0, 50, 0), false).gameObject, CameraAt("IntroCameraB2", null, new Vector3(-40, 30, 0), false).gameObject };

        manager.trafficCarM1 = Create("Traffic1", null, false);
        manager.Trafic2 = new[] { Create("Traffic2", null, false) };
        manager.Traffic3 = new[] { Create("Traffic3", null, false) };
        manager.Traffic4 = new[] { Create("Traffic4", null, false) };
        manager.Traffic5 = new[] { Create("Traffic5", null, false) };
        // The HUD is hidden at first, and its children stay hidden with it even where their own
        // flag is set, as with Timer.
        var hud = Create("HUD", null, false);
        manager.mainCanvas = hud.AddComponent<Canvas>();
        manager.timer = Label("Timer", hud);
        manager.pausepanal = Create("PausePanel", hud, false);
        manager.missionFail = Create("MissionFailed", hud, false);
        manager.missionCompletePanal = Create("MissionComplete", hud, false);
        manager.loadingTxt = Create("Loading", hud, false);
        // These two go on ActivateTrain, not on GameManager, though they sit under the HUD.
        activate.loadingImg = Create("NextLoading", hud, false);
        activate.notEnoughMoney = Create("NotEnoughMoney", hud, false);

        var spawnPoint = Create("SpawnPoint").AddComponent<SpawnPoint>();
        spawnPoint.Spawnpoints = spawns;
        spawnPoint.Levels = levels;
        var finish = Create("Finish");
        finish.AddComponent<Collider>();
        var complete = finish.AddComponent<missionComplete>();
        // The completion panel is the same object that the GameManager holds, so either script can
        // show it.
        complete.moiisionCompletePanal = manager.missionCompletePanal;
        complete.Levels = levels;

        var hint = Label("StartHint", null, "Reach the finish before the time runs out", false).gameObject;
        var timers = Create("IntroTimers").AddComponent<Timed>();
        // The hint is made inactive; the entries activate it after 3, deactivate it after 8, and
        // destroy LevelTitle after 3.
        timers.entries.entries = new[]
        {
            new Timed.Entry { target = hint, action = Timed.Action.Activate, delay = 3 },
            new Timed.Entry { target = hint, action = Timed.Action.Deactivate, delay = 8 },
            new Timed.Entry { target = Label("LevelTitle", null, "Get ready").gameObject, action = Timed.Action.Destroy, delay = 3 },
        };
        var intro = Create("Intro").AddComponent<TimedObjectDestructor>();
        Label("IntroLogo", intro.gameObject, "Drive!");
        // These are set before any Awake, since scripts wake only in the next frame: Intro times
        // out after 3 and detaches IntroLogo before it goes.
        Serialized(intro, "m_DetachChildren", true);
        Serialized(intro, "m_TimeOut", 3f);
        var dust = Create("Dust");
        Create("DustCloud", dust);
        // Dust's destructor keeps the script's own field defaults, unlike Intro's.
        dust.AddComponent<TimedObjectDestructor>();

        Create("Screenshot").AddComponent<CaptureScreenshot>();
    }
}
