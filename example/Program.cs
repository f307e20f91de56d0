/*
 * Runs the game without a window, driven by text commands. Start registers one builder per scene
 * name, queues the splash scene and plays one frame so that scene is built; Run then reads lines
 * until the input ends. Each line becomes one of four things: frames of game time (wait), a
 * button's onClick (click), a forced level failure at a point on the track (crash), or a printout
 * of the shown texts, buttons, revive timer and game status (show). The Build methods create each
 * scene's objects and wire their fields and listeners, and Engine calls them at the start of the
 * frame after a scene load. A click or crash that finds its target then plays one frame, so queued
 * loads, Start and Update take effect before the next command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: builds the scenes in code, in place of scene files, plays frames and
/// turns typed lines into clicks.
/// </summary>
public static class Program
{
    /// <summary>
    /// Game time of one frame; wait turns seconds into frames with it, so wait 1.5 plays 15 frames
    /// of 0.1 s.
    /// </summary>
    const float FrameTime = 0.1f;

    public static void Main()
    {
        Start();
        Run(Console.In);
    }

    public static void Start()
    {
        // Splash is not a member of Scenes, so it is keyed by its literal name; the other keys
        // must equal the enum member names, since loads such as GSF_MainMenu's pass
        // Scenes.X.ToString().
        Engine.Scenes["Splash"] = BuildSplash;
        Engine.Scenes[Scenes.MainMenu.ToString()] = BuildMainMenu;
        Engine.Scenes[Scenes.Gameplay.ToString()] = BuildGameplay;
        // LoadScene only records the name; the Frame below builds the splash scene and then runs
        // Start on its behaviours.
        SceneManager.LoadScene("Splash");
        Engine.Frame(FrameTime);
    }

    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces do no harm; an empty line gives no words,
            // FirstOrDefault yields null and the line lands in default.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int index = 0;
            float number = 0f;
            // Only a two-word line can carry a number, read with the invariant culture so the
            // decimal mark is '.'; "wait 1,5" or "wait 1 2" fails and falls to default.
            bool numbered = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            switch (words.FirstOrDefault())
            {
                case "wait" when numbered:
                    // Seconds are rounded to whole frames: wait 2.5 plays 25 frames, while wait
                    // 0.04 rounds to 0 and plays none.
                    for (int i = 0; i < Math.Round(number / FrameTime); i++)
                        Engine.Frame(FrameTime);
                    break;
                // && binds tighter than ||, so "click Name" uses index 0 and "click Name k" needs
                // an integer k; any other third word falls to default.
                case "click" when words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out index):
                    Click(words[1], index);
                    break;
                case "crash" when numbered:
                    Crash(number);
                    break;
                case "show" when words.Length == 1:
                    Show();
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
    }

    static void Click(string name, int index)
    {
        // Only shown, interactable buttons with exactly that name count, in order of creation; an
        // index past the end or below zero gives null.
        Button button = Shown<Button>().Where(b => b.name == name && b.interactable).ElementAtOrDefault(index);
        if (button == null)
        {
            Console.WriteLine("No button " + name + " " + index + " to click.");
            return;
        }
        button.onClick.Invoke();
        // The extra frame lets a scene load queued by the listener happen and lets new behaviours
        // run Start before the next command.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// The car stops that far along the track and the level fails, as the full game's driving code does.
    /// </summary>
    static void Crash(float percent)
    {
        LevelProgressTracker tracker = UnityEngine.Object.FindObjectOfType<LevelProgressTracker>();
        if (tracker == null)
        {
            Console.WriteLine("No level is played.");
            return;
        }
        // The car goes to that share of the finish line's z; with BuildGameplay's finish at z
        // 1000, crash 60 puts it at z 600 and sets x and y to 0. This matches the tracker's
        // percentage only while the car started at z 0.
        tracker.player.position = new Vector3(0f, 0f, tracker.finishLine.position.z * percent / 100f);
        GameplayManager.Instance.currentGameStatus = GameStatus.LevelFailed;
        // This frame's Update makes the tracker recompute ProgressPercentage from the new
        // position.
        Engine.Frame(FrameTime);
    }

    static void Show()
    {
        foreach (Text text in Shown<Text>())
            Console.WriteLine(PathOf(text.transform) + ": " + text.text);
        foreach (Button button in Shown<Button>())
            Console.WriteLine(PathOf(button.transform) + (button.interactable ? " [button]" : " [button, off]"));
        ReviveOfferWall revive = UnityEngine.Object.FindObjectOfType<ReviveOfferWall>();
        // The timer prints only while the panel is really visible, meaning it and every parent are
        // active.
        if (revive != null && revive.OfferWall.activeInHierarchy)
            Console.WriteLine("Revive timer: " + revive.timerProgressBar.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        // After the gameplay scene is unloaded, Instance still holds the old object, but the
        // engine's == treats objects of an unloaded scene as null, so no status is printed.
        if (GameplayManager.Instance != null)
            Console.WriteLine("Game status: " + GameplayManager.Instance.currentGameStatus);
    }

    static IEnumerable<T> Shown<T>() where T : Component
    {
        // Takes the first T on each shown object, in order of creation; an object hidden by any
        // parent is skipped.
        return Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(found => found != null);
    }

    /// <summary>
    /// Builds a slash path from the root, e.g. VehiclesOfferwall/OfferWall/WatchBtn.
    /// </summary>
    static string PathOf(Transform transform) => transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;

    /// <summary>
    /// Only scene builders reach this, and Engine runs them with syncing off, so no Awake or
    /// OnEnable fires here; they fire when the finished scene is synced as a whole.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool shown = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(shown);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool shown = true) where T : Component, new()
    {
        return Make(name, parent, shown).AddComponent<T>();
    }

    static Button MakeButton(string name, Transform parent, UnityAction onClick = null)
    {
        Button button = Add<Button>(name, parent);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    static void BuildSplash()
    {
        GSF_SplashScreen splash = Add<GSF_SplashScreen>("SplashScreen");
        splash.NextScene = Scenes.MainMenu;
        // Seconds of game time: with 0.1 s frames, the tests find no main menu 1.6 s after start
        // but do find it at 2.6 s.
        splash.WaitTime = 2f;
    }

    static void BuildMainMenu()
    {
        Add<GSF_MainMenu>("MainMenu");
        // Two unlocked vehicles complete this challenge, and vehicle 0 is unlocked from the start.
        Add<Challenges>("Challenges").challenges = new[] { new Challenge { Name = "Two vehicles", UnlockedVehicles = 2 } };

        VehiclesOfferwall offerwall = Add<VehiclesOfferwall>("VehiclesOfferwall");
        // The panel starts hidden, so its Info text and buttons are not shown or clickable until
        // it is activated.
        offerwall.OfferWall = Make("OfferWall", offerwall.transform, false);
        offerwall.infoTxt = Add<Text>("Info", offerwall.OfferWall.transform);
        offerwall.showVideoBtn = MakeButton("WatchBtn", offerwall.OfferWall.transform, offerwall.ShowRewardedVideo);
        MakeButton("CloseBtn", offerwall.OfferWall.transform, () => offerwall.ShowOfferWall(false));

        // The template sits under a hidden root, so Shown and FindObjectOfType skip it and its
        // buttons never count toward a click index.
        GameObject item = Make("VehicleItem", Make("Prefabs", null, false).transform);
        Add<Image>("DisplayImage", item.transform);
        Transform unlockBtn = MakeButton("UnlockBtn", item.transform).transform;
        Add<Image>("Icon", unlockBtn);
        Add<Text>("Price", unlockBtn);
        MakeButton("SelectBtn", item.transform);

        VehicleSelection selection = Add<VehicleSelection>("VehicleSelection");
        selection.vehicleItemPrefab = item;
        selection.itemsContainer = Make("Items", selection.transform).transform;
        selection.coinsText = Add<Text>("Coins", selection.transform);
        selection.vehiclesOfferwall = offerwall;
        // Vehicle 0 starts unlocked and free, and vehicles 1 to 4 each use one VehicleUnlockType;
        // the last one's price of 3 is three videos.
        selection.vehicleItems = new[]
        {
            Vehicle(false, VehicleUnlockType.Coins, 0f),
            Vehicle(true, VehicleUnlockType.Coins, 500f),
            Vehicle(true, VehicleUnlockType.Trophies, 10f),
            Vehicle(true, VehicleUnlockType.RealCurrency, 1.999f, "vehicle_4"),
            Vehicle(true, VehicleUnlockType.RewardedVideo, 3f)
        };
    }

    /// <summary>
    /// Its sprites are blank placeholders.
    /// </summary>
    static VehicleItem Vehicle(bool locked, VehicleUnlockType unlockType, float price, string productId = null)
    {
        return new VehicleItem { vehicleImage = new Sprite(), unlockBtnIcon = new Sprite(), isLocked = locked, vehicleUnlockType = unlockType, price = price, inAppProductId = productId };
    }

    static void BuildGameplay()
    {
        Add<GameplayManager>("GameplayManager");
        LevelProgressTracker tracker = Add<LevelProgressTracker>("LevelProgressTracker");
        tracker.player = Add<PlayerCar>("PlayerCar").transform;
        tracker.finishLine = Make("FinishLine").transform;
        // With the car at the origin, a finish at z 1000 makes "crash P" place the car at z 10·P,
        // that is, P percent of the track.
        tracker.finishLine.position = new Vector3(0f, 0f, 1000f);

        UIManager hud = Add<UIManager>("HUD");
        hud.coinsTxt = Add<Text>("Coins", hud.transform);
        hud.trophiesTxt = Add<Text>("Trophies", hud.transform);
        hud.coinsChangeIndicator = ChangeIndicator("CoinsChange", hud.transform);
        hud.trophiesChangeIndicator = ChangeIndicator("TrophiesChange", hud.transform);
        hud.perfectDriftIndicator = Add<Animator>("PerfectDrift", hud.transform, false);
        hud.closeDodgedIndicator = Add<Animator>("CloseDodged", hud.transform, false);
        hud.speedBumpIndicator = Add<Animator>("SpeedBump", hud.transform, false);
        hud.boostIndicator = Add<Animator>("Boost", hud.transform, false);
        hud.unlockCarNotif = Make("UnlockCarNotif", hud.transform, false);
        hud.levelCompleteCoinsEffect = Add<ParticleSystem>("CoinsEffect", hud.transform);

        ReviveOfferWall revive = Add<ReviveOfferWall>("ReviveOfferWall");
        revive.levelProgressTracker = tracker;
        revive.OnRewardedVideoComplete = new UnityEvent();
        // Hidden until the level fails; show prints the timer only while the panel is visible.
        revive.OfferWall = Make("OfferWall", revive.transform, false);
        revive.timerProgressBar = Add<Image>("Timer", revive.OfferWall.transform);
        MakeButton("WatchBtn", revive.OfferWall.transform, revive.ShowRewardedVideo);
    }

    static Animator ChangeIndicator(string name, Transform parent)
    {
        Animator indicator = Add<Animator>(name, parent, false);
        // The HUD's change amount lives on this child Text, where GetComponentInChildren<Text>
        // finds it.
        Add<Text>("Child", indicator.transform);
        return indicator;
    }
}
