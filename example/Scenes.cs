// The example's scenes, registered in build order: each builds the GameObjects that the scripts
// look up, with public fields wired as the Unity inspector would; art is blank placeholders.
using System;
using EVP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code; the names given matter because the scripts and tests find
/// objects with GameObject.Find and Transform.Find.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Clearing first lets Register run again, as each test does, without adding duplicates. The
    /// order fixes the build indices: MainMenu 0, LevelSelection 1, Level1 to Level10 at 2 to 11,
    /// Level11 at 12, Environment Selection 13, LevelSelectionScroll 14.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes.Clear();
        Add("MainMenu", MainMenu);
        Add("LevelSelection", LevelSelection);
        for (int i = 1; i <= 10; i++)
        {
            // The ten ordinary levels have identical builds; only the scene name differs.
            Add("Level" + i, () => Level(false));
        }
        Add("Level11", () => Level(true));
        // An empty scene, so loading it only prints its name.
        Add("Environment Selection", () => { });
        Add("LevelSelectionScroll", LevelSelectionScroll);
    }

    /// <summary>
    /// Each load prints the scene name before any of its objects is built.
    /// </summary>
    private static void Add(string name, Action build) => Engine.Scenes.Add((name, () =>
    {
        Console.WriteLine("-- scene " + name + " loaded");
        build();
    }));

    /// <summary>
    /// A null parent makes a root object. SetActive calls Engine.Wake, which does nothing while a
    /// scene is loading, so Awake waits until the whole scene exists; outside a load, as for the
    /// tests' Wall, it wakes the new object at once.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // The condition uses Object's bool conversion, so a destroyed parent also gives a root
        // object.
        g.transform.parent = parent ? parent.transform : null;
        g.SetActive(active);
        return g;
    }

    public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>A UI click: the event system selects the button, then its handler runs.</summary>
    public static void Click(GameObject button, Action handler)
    {
        // Sets the selected object before the handler runs, so a handler that reads
        // EventSystem.current sees the clicked button.
        EventSystem.current.currentSelectedGameObject = button;
        handler();
    }

    public static void MainMenu()
    {
        // MainMenuScript.ModeButtonClicked finds this sound by name, so every scene with buttons
        // builds one.
        Make<AudioSource>("buttonclick");
        MainMenuAnimationScript slides = Make<MainMenuAnimationScript>("MainMenu");
        slides.img1 = Make("img1", slides.gameObject);
        slides.img2 = Make("img2", slides.gameObject);
        slides.img3 = Make("img3", slides.gameObject);
        slides.img4 = Make("img4", slides.gameObject);
        slides.gameObject.AddComponent<MainMenuScript>();
    }

    public static void LevelSelection()
    {
        Make<AudioSource>("buttonclick");
        Make<Image>("Loading").enabled = false;
        GameObject levels = Make("Levels");
        for (int i = 1; i <= 10; i++)
        {
            // Each LevelN gets Lock as child 0; the tests read that child as the lock indicator.
            Make("Lock", Make("Level" + i, levels));
        }
        LevelSelectionScript selection = Make<LevelSelectionScript>("LevelSelection");
        selection.levelbackground = Make("levelbackground");
        selection.scrollrect = Make<ScrollRect>("ScrollView");
    }

    public static void LevelSelectionScroll()
    {
        Make<AudioSource>("buttonclick");
        Make<Image>("Loading").enabled = false;
        Make<LevelSelectionScriptScroll>("LevelSelectionScroll");
    }

    /// <summary>A parking level; Level11 adds the objectives of modes 2 and 3 and the opponents.</summary>
    public static void Level(bool objectives)
    {
        Make<AudioSource>("buttonclick");
        // Started at build, so the level's own sound is playing from the start and the fail and
        // complete paths can be seen stopping it.
        Make<AudioSource>("GPSound").Play();
        Make<AudioSource>("LevelFailsound");
        Make<AudioSource>("LevelCompleteSound");
        Make<Image>("failedimage").enabled = false;
        Make<Image>("completeimage").enabled = false;
        Make("PleaseWait");
        Make<GoogleMobileAdsDemoScript>("GoogleMobileAds");

        GameObject cars = Make("Cars");
        // Four buses tagged Player, which PassengerScript checks, lined up at x 0 to 3 on z = -30,
        // away from the spot.
        for (int i = 0; i < 4; i++)
        {
            GameObject bus = Make("Bus" + (i + 1), cars);
            bus.tag = "Player";
            bus.AddComponent<Collider>();
            bus.AddComponent<Rigidbody>();
            bus.transform.position = new Vector3(i, 1, -30);
        }
        // Only Bus1 gets input and nitro, so FindObjectOfType of either finds that bus.
        cars.transform.GetChild(0).gameObject.AddComponent<VehicleStandardInput>();
        cars.transform.GetChild(0).gameObject.AddComponent<VehicleNitro>();

        GameplayScript game = Make<GameplayScript>("Gameplay");
        GameObject controls = Make("Racing Controls");
        // Order matters: controls 2 show the first two buttons and controls 1 shows SteeringWheel,
        // all under Racing Controls.
        game.GameButtons = new[] { Make("LeftButton", controls), Make("RightButton", controls), Make("SteeringWheel", controls) };
        game.TimeText = Make<Text>("TimeText");
        // A 30-second clock; the tests' Level helper replaces it after Awake and before the first
        // frame.
        game.LevelTime = 30;
        // Built inactive, so the dialog's script gets no Awake, Start or Update until
        // SetActive(true) wakes it.
        game.GameCompleteDialog = Make("GameCompleteDialog", null, false);
        game.GameCompleteDialog.AddComponent<GameCompleteScript>();
        // Child found by name when the tests check whether Next is hidden.
        Make("Next", game.GameCompleteDialog);
        game.GameFailDialog = Make("GameFailDialog", null, false);
        game.GameFailDialog.AddComponent<GameFailScript>();
        game.RewardText = Make<Text>("RewardText");
        game.TimeBonus = Make<Text>("TimeBonus");
        game.pausedialouge = Make("PauseDialog", null, false);
        game.pausedialouge.AddComponent<PauseMenuScript>();
        game.nitrobuttonsound = Make<AudioSource>("NitroSound");
        game.warningtext = Make<Text>("WarningText", null, false);

        FlameAnimation flame = Make<FlameAnimation>("NitroFlame");
        flame.Flame = Make<Image>("Flame");
        flame.Flame.enabled = false;
        flame.flame1 = new Sprite { name = "flame1" };
        flame.flame2 = new Sprite { name = "flame2" };
        flame.flame3 = new Sprite { name = "flame3" };
        flame.flame4 = new Sprite { name = "flame4" };

        LensFlayerHandlerScript police = Make<LensFlayerHandlerScript>("PoliceCar");
        police.car1BL = Make<LensFlare>("BlueFlare");
        police.car1RL = Make<LensFlare>("RedFlare");
        police.car1BL.enabled = police.car1RL.enabled = false;

        FinalPositionScript spot = Make<FinalPositionScript>("ParkingSpot");
        // The spot stands at (12, 0, 40), turned 90° about the y axis; the tests expect parked
        // buses at (12, 1, 40) with this rotation.
        spot.transform.position = new Vector3(12, 0, 40);
        spot.transform.rotation = new Quaternion(0, 0.7071f, 0, 0.7071f);
        // Marker is child 0 and arrow child 1; both are checked as hidden once the bus is parked.
        Make("Marker", spot.gameObject);
        Make("arrow", spot.gameObject);
        // The passengers start inactive; the one passenger has the Animator whose walk flag is
        // read and the PassengerScript that counts boarding.
        spot.Characters = Make("Characters", spot.gameObject, false);
        Make<Animator>("Passenger", spot.Characters).gameObject.AddComponent<PassengerScript>();
        spot.parkingImage = Make<Image>("ParkingGauge", null, false);
        // Starts empty; Image otherwise defaults to a fill of 1.
        spot.parkingImage.fillAmount = 0;
        spot.MainCamera = Make("Main Camera");
        spot.ParkingCamera = Make("ParkingCamera", null, false);
        // Four empty slots, left null here.
        spot.Buses = new GameObject[4];

        // Only Level11 passes true: ten inactive objectives, named from 1, and two opponent cars.
        if (objectives)
        {
            game.LevelObjectives = Make("LevelObjectives");
            for (int i = 1; i <= 10; i++)
            {
                Make("Objective" + i, game.LevelObjectives, false);
            }
            GameObject opponent = Make("Opponent");
            Make("OpponentCar1", opponent);
            Make("OpponentCar2", opponent);
        }
    }
}
