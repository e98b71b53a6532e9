/*
 * Drives the game scripts through the example's scenes under xUnit. Each test sets PlayerPrefs,
 * loads a scene, advances the stub engine in 0.01 s frames and then asserts on objects, prefs,
 * Time.timeScale and console output. The engine, PlayerPrefs, timeScale and the ad and pause flags
 * are all static and shared, so test parallelization is off and the constructor resets them. Ads
 * are counted by capturing console output, and the animation tests compress frame-by-frame state
 * into a string of changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ChartboostSDK;
using EVP;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/JOBS.md, through the example's scenes, and the rules they rest on.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before each one; Register also
    /// empties and refills the scene list.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Advertisement.ready = false;
        PauseMenuScript.isGamePaused = false;
        Scenes.Register();
    }

    /// <summary>
    /// Load runs only Awake, so one 0.01 s frame follows to run the new scene's Start.
    /// </summary>
    private static void Open(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame(0.01f);
    }

    /// <summary>
    /// LevelTime is set after the load has run Awake and before the first frame runs Start and
    /// Update, so the level starts with the test's time.
    /// </summary>
    private static GameplayScript Level(string scene, float levelTime = 30)
    {
        Application.LoadLevel(scene);
        GameplayScript game = Object.FindObjectOfType<GameplayScript>();
        game.LevelTime = levelTime;
        Engine.Frame(0.01f);
        return game;
    }

    /// <summary>
    /// Maps loadedLevel, a build index, back to the registered scene name.
    /// </summary>
    private static string Loaded() => Engine.Scenes[Application.loadedLevel].name;

    /// <summary>
    /// Console.Out is restored in finally, so a failing action does not leave later tests writing
    /// into this buffer.
    /// </summary>
    private static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private static bool Sound(string name) => GameObject.Find(name).GetComponent<AudioSource>().isPlaying;

    /// <summary>
    /// n occurrences split the text into n + 1 parts. Chartboost and Google interstitials print
    /// this phrase; the Unity Ads video and "no interstitial cached" do not.
    /// </summary>
    private static int Ads(string output) => output.Split("interstitial shown").Length - 1;

    // The states seen frame by frame, each change once.
    private static string Trace(Func<string> state, int frames)
    {
        List<string> seen = new List<string> { state() };
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(0.01f);
            if (state() != seen.Last())
            {
                seen.Add(state());
            }
        }
        return string.Join(" ", seen);
    }

    [Fact]
    public void SlideshowShowsANewImageEverySixSecondsAndWraps()
    {
        Application.LoadLevel("MainMenu");
        MainMenuAnimationScript slides = Object.FindObjectOfType<MainMenuAnimationScript>();
        GameObject[] images = { slides.img1, slides.img2, slides.img3, slides.img4 };
        Engine.Run(0.5f);
        // Appending img1 gives a fifth check, 24.5 s in, which expects the show to have wrapped to
        // the first image.
        foreach (GameObject image in images.Append(slides.img1))
        {
            Assert.Equal(new[] { image }, images.Where(g => g.activeSelf));
            Engine.Run(6);
        }
    }

    [Fact]
    public void MainMenuStoresControlsAndModeAndOpensLevelSelection()
    {
        Application.LoadLevel("MainMenu");
        MainMenuScript menu = Object.FindObjectOfType<MainMenuScript>();
        menu.ControlsButtonClicked(3);
        menu.ModeButtonClicked(2);
        Assert.Equal((3, 2, "LevelSelection"), (PlayerPrefs.GetInt("Controls"), PlayerPrefs.GetInt("SelectedMode"), Loaded()));
    }

    [Theory]
    [InlineData(1, 3, "oooLLLLLLL")]
    [InlineData(2, 7, "ooooo-----")]
    [InlineData(3, 2, "-----ooLLL")]
    public void LevelSelectionLocksByMode(int mode, int unlocked, string buttons)
    {
        PlayerPrefs.SetInt("SelectedMode", mode);
        PlayerPrefs.SetInt("totalLevels" + mode, unlocked);
        Open("LevelSelection");
        Transform levels = GameObject.Find("Levels").transform;
        IEnumerable<Transform> all = Enumerable.Range(0, 10).Select(levels.GetChild);
        // '-' is a hidden button, 'L' a shown one with an active lock, 'o' a shown open one. Mode
        // 1 with 3 unlocked gives three open and seven locked; mode 2 shows only the first five
        // buttons; mode 3 hides the first five and opens 2 of the rest.
        Assert.Equal(buttons, string.Concat(all.Select(b => !b.gameObject.activeSelf ? '-' : b.GetChild(0).gameObject.activeSelf ? 'L' : 'o')));
        // In mode 3, Level10 is moved to x = -950; otherwise it stays at 0.
        Assert.Equal(mode == 3 ? -950 : 0, levels.GetChild(9).localPosition.x);
    }

    [Theory]
    [InlineData(1, "Level2")]
    [InlineData(2, "Level11")]
    public void UnlockedLevelLoadsAfterASecondAndALockedOneNothing(int mode, string scene)
    {
        PlayerPrefs.SetInt("SelectedMode", mode);
        PlayerPrefs.SetInt("totalLevels" + mode, 2);
        Open("LevelSelection");
        LevelSelectionScript selection = Object.FindObjectOfType<LevelSelectionScript>();
        // Level3 is index 2, beyond the 2 unlocked levels, so nothing loads even after 1.5 s.
        Scenes.Click(GameObject.Find("Level3"), () => selection.LevelButtonClicked(2));
        Engine.Run(1.5f);
        Assert.Equal("LevelSelection", Loaded());
        Scenes.Click(GameObject.Find("Level2"), () => selection.LevelButtonClicked(1));
        // The level number, index plus one, is stored under a key with the mode appended as soon
        // as the button is clicked, before the load.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel" + mode));
        Engine.Run(1.1f);
        // A mode 1 level opens its own scene, Level2; in mode 2 every level opens Level11.
        Assert.Equal(scene, Loaded());
    }

    [Fact]
    public void LevelSelectionShowsAnInterstitialAndCachesAnotherSelectClicksAndBackLoadsTheSceneBefore()
    {
        // The Chartboost stub prints "shown" only when an interstitial was cached and clears the
        // cache on showing, so the next assert passing means another was cached after the show.
        Assert.Contains("Chartboost: interstitial shown", Output(() => Open("LevelSelection")));
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
        LevelSelectionScript selection = Object.FindObjectOfType<LevelSelectionScript>();
        selection.SelectButtonClicked();
        Assert.True(Sound("buttonclick"));
        selection.BackButtonClicked();
        Assert.Equal("MainMenu", Loaded());
    }

    [Fact]
    public void ScrollListStoresTheLevelAndOpensEnvironmentSelectionOrGoesBack()
    {
        Open("LevelSelectionScroll");
        Object.FindObjectOfType<LevelSelectionScriptScroll>().LevelButtonClicked(2);
        // The scroll list stores index plus one, here 3, under CurrentLevel without a mode suffix.
        Assert.Equal((3, "Environment Selection"), (PlayerPrefs.GetInt("CurrentLevel"), Loaded()));
        Open("LevelSelectionScroll");
        Object.FindObjectOfType<LevelSelectionScriptScroll>().BackButtonClicked();
        Assert.Equal("MainMenu", Loaded());
    }

    [Theory]
    [InlineData(2, "LeftButton RightButton", false)]
    [InlineData(1, "SteeringWheel", false)]
    [InlineData(3, "", true)]
    public void LevelStartShowsTheChosenControlsAndStartsTheClock(int controls, string shown, bool tilt)
    {
        PlayerPrefs.SetInt("Controls", controls);
        GameplayScript game = Level("Level1");
        Assert.False(game.RacingControls.activeSelf);
        game.ShowGameButtons();
        Engine.Run(2.5f);
        Assert.Equal(shown, string.Join(" ", game.GameButtons.Where(b => b.activeSelf).Select(b => b.name)));
        Assert.Equal(tilt, Object.FindObjectOfType<VehicleStandardInput>().tilt);
        Assert.Equal("0 : 27", game.TimeText.text);
    }

    [Fact]
    public void TimeOutRunsTheFailSequenceOnce()
    {
        GameplayScript game = Level("Level1", 1);
        game.ShowGameButtons();
        // The three captures are joined, so the ad count covers the whole sequence: fail image,
        // then please wait, then the dialog about four seconds after the clock runs out.
        string output = Output(() => Engine.Run(1.5f));
        Assert.True(game.levelFailsprite.enabled);
        output += Output(() => Engine.Run(1));
        Assert.True(game.pleasewaitImage.activeSelf && !game.levelFailsprite.enabled);
        output += Output(() => Engine.Run(2.5f));
        Assert.Equal(1, Ads(output));
        Assert.True(game.GameFailDialog.activeSelf && !game.RacingControls.activeSelf);
        Assert.Equal((0f, "0 : 00"), (Time.timeScale, game.TimeText.text));
        Assert.True(Sound("LevelFailsound") && !Sound("GPSound"));
    }

    [Fact]
    public void LevelCompleteRewardsTheLevelAndTimeLeftAndUnlocksTheNext()
    {
        PlayerPrefs.SetInt("SelectedMode", 1);
        PlayerPrefs.SetInt("CurrentLevel1", 4);
        PlayerPrefs.SetInt("totalLevels1", 4);
        // Level 4 equals the 4 unlocked levels, so completing it unlocks a fifth; cash goes 100 →
        // 2100, the 2000 shown as the reward, while 120 is shown as the time bonus.
        PlayerPrefs.SetInt("UserCash", 100);
        GameplayScript game = Level("Level4");
        game.ShowGameButtons();
        Engine.Run(5.5f);
        game.ShowGameComplete();
        Assert.True(game.levelcompleteSprite.enabled);
        Assert.Equal(1, Ads(Output(() => Engine.Run(3.6f))));
        Assert.True(game.GameCompleteDialog.activeSelf);
        Assert.Equal(("2000", "120"), (game.RewardText.text, game.TimeBonus.text));
        Assert.Equal((2100, 5), (PlayerPrefs.GetInt("UserCash"), PlayerPrefs.GetInt("totalLevels1")));
        Assert.True(Sound("LevelCompleteSound") && !Sound("GPSound"));
        // A 0.5 s level completed at once, then run 0.7 s past its time: completing must stop the
        // timeout, so the fail image stays off.
        game = Level("Level4", 0.5f);
        game.ShowGameButtons();
        game.ShowGameComplete();
        Engine.Run(0.7f);
        Assert.False(game.levelFailsprite.enabled);
    }

    [Theory]
    [InlineData(3, 7, 2, 3)]
    [InlineData(3, 6, 2, 2)]
    [InlineData(1, 10, 10, 10)]
    public void CompletingTheNewestLevelUnlocksOneMoreUpToTen(int mode, int level, int unlocked, int after)
    {
        PlayerPrefs.SetInt("SelectedMode", mode);
        PlayerPrefs.SetInt("CurrentLevel" + mode, level);
        PlayerPrefs.SetInt("totalLevels" + mode, unlocked);
        Level(mode == 1 ? "Level" + level : "Level11").ShowGameComplete();
        Engine.Run(3.6f);
        Assert.Equal(after, PlayerPrefs.GetInt("totalLevels" + mode));
    }

    [Fact]
    public void NextInModeOneLoadsTheFollowingLevel()
    {
        PlayerPrefs.SetInt("SelectedMode", 1);
        PlayerPrefs.SetInt("CurrentLevel1", 3);
        // SetActive wakes the dialog's script, the frame runs its Start, and timeScale 0 shows
        // that Next sets time going again.
        Level("Level3").GameCompleteDialog.SetActive(true);
        Engine.Frame(0.01f);
        Time.timeScale = 0;
        Object.FindObjectOfType<GameCompleteScript>().NextButtonClicked();
        Assert.Equal((4, "Level4", 1f), (PlayerPrefs.GetInt("CurrentLevel1"), Loaded(), Time.timeScale));
    }

    [Theory]
    [InlineData(1, 10, false)]
    [InlineData(2, 5, false)]
    [InlineData(2, 4, true)]
    public void NextIsHiddenOnTheModesLastLevel(int mode, int level, bool shown)
    {
        PlayerPrefs.SetInt("SelectedMode", mode);
        PlayerPrefs.SetInt("CurrentLevel" + mode, level);
        // Mode 1 has ten levels and mode 2 five, so level 10 and level 5 hide Next and level 4
        // shows it.
        GameObject dialog = Level(mode == 1 ? "Level10" : "Level11").GameCompleteDialog;
        dialog.SetActive(true);
        Engine.Frame(0.01f);
        Assert.Equal(shown, dialog.transform.Find("Next").gameObject.activeSelf);
    }

    [Fact]
    public void FailDialogRestartsTheLevelOrGoesHomeAfterAnAd()
    {
        Level("Level5").GameFailDialog.SetActive(true);
        Time.timeScale = 0;
        Object.FindObjectOfType<GameFailScript>().RestartButtonClicked();
        Assert.Equal(("Level5", 1f), (Loaded(), Time.timeScale));
        Level("Level5").GameFailDialog.SetActive(true);
        // Here the fail dialog is only woken with no frame, yet Home still shows one interstitial
        // before loading the menu.
        Assert.Equal(1, Ads(Output(Object.FindObjectOfType<GameFailScript>().HomeButtonClicked)));
        Assert.Equal("MainMenu", Loaded());
    }

    [Fact]
    public void PauseStopsTheClockUntilResumed()
    {
        // With a Unity ad ready, pausing shows the video ad.
        Advertisement.ready = true;
        GameplayScript game = Level("Level1");
        game.ShowGameButtons();
        Engine.Run(1.5f);
        Assert.Contains("Unity Ads: video ad shown", Output(game.pausebuttonclicked));
        Engine.Run(2);
        Assert.True(PauseMenuScript.isGamePaused && game.pausedialouge.activeSelf);
        // 1.5 s of a 30-second level shows 28; the 2 s spent paused leave it there, and 1 s after
        // resuming shows 27.
        Assert.Equal("0 : 28", game.TimeText.text);
        Object.FindObjectOfType<PauseMenuScript>().ResumeButtonClicked();
        Engine.Run(1);
        Assert.False(PauseMenuScript.isGamePaused || game.pausedialouge.activeSelf);
        Assert.Equal("0 : 27", game.TimeText.text);
    }

    [Fact]
    public void NitroButtonTurnsNitroAndItsSoundOnAndOff()
    {
        GameplayScript game = Level("Level1");
        VehicleNitro vehicle = Object.FindObjectOfType<VehicleNitro>();
        game.NitroButtonClickedDown();
        Assert.True(vehicle.nitro && game.nitrobuttonsound.isPlaying);
        game.NitroButtonClickedUp();
        Assert.False(vehicle.nitro || game.nitrobuttonsound.isPlaying);
    }

    [Fact]
    public void RaceFailsOnlyOnceEveryOpponentHasReachedTheEnd()
    {
        GameplayScript game = Level("Level11", 4);
        game.ShowGameButtons();
        // Level11 has two opponents: with one at the end only the warning shows, and it is gone
        // again 3.1 s later with no fail; with both, the fail sequence runs with one ad.
        game.carsReachedFinal = 1;
        game.CheckStatus();
        Assert.True(game.warningtext.gameObject.activeSelf);
        Engine.Run(3.1f);
        Assert.False(game.warningtext.gameObject.activeSelf || game.levelFailsprite.enabled);
        game.carsReachedFinal = 2;
        game.CheckStatus();
        Assert.Equal(1, Ads(Output(() => Engine.Run(3.6f))));
        Assert.True(game.GameFailDialog.activeSelf);
    }

    [Theory]
    [InlineData(2, 3)]
    [InlineData(3, 7)]
    public void ObjectivesOfModesTwoAndThreeEnableTheLevelsChild(int mode, int level)
    {
        PlayerPrefs.SetInt("SelectedMode", mode);
        PlayerPrefs.SetInt("CurrentLevel" + mode, level);
        Level("Level11");
        Assert.NotNull(GameObject.Find("Objective" + level));
        // Only mode 3 loads the City asset, seen through the "(Clone)" name that Instantiate
        // gives.
        Assert.Equal(mode == 3, GameObject.Find("City(Clone)") != null);
    }

    [Fact]
    public void HoldingTheBusInTheSpotParksTheBusesAndSetsThePassengerWalking()
    {
        Level("Level1");
        FinalPositionScript spot = Object.FindObjectOfType<FinalPositionScript>();
        Collider bus = GameObject.Find("Bus1").GetComponent<Collider>();
        // With no physics, trigger handlers are called directly: 0.5 s of holding fills the gauge
        // past 0.4, leaving empties it, and a fresh 1.1 s hold parks all four buses at the spot,
        // raised to y 1.
        spot.gameObject.SendMessage("OnTriggerEnter", bus);
        Engine.Run(0.5f);
        Assert.True(spot.parkingImage.gameObject.activeSelf && spot.parkingImage.fillAmount > 0.4f);
        spot.gameObject.SendMessage("OnTriggerExit", bus);
        Assert.Equal(0, spot.parkingImage.fillAmount);
        spot.gameObject.SendMessage("OnTriggerEnter", bus);
        Engine.Run(1.1f);
        Assert.All(spot.Buses, b => Assert.Equal((new Vector3(12, 1, 40), spot.transform.rotation, true),
            (b.transform.position, b.transform.rotation, b.GetComponent<Rigidbody>().isKinematic)));
        Assert.True(spot.ParkingCamera.activeSelf && !spot.MainCamera.activeSelf);
        Assert.False(spot.transform.Find("arrow").gameObject.activeSelf || spot.transform.GetChild(0).gameObject.activeSelf);
        // 1.5 s after parking, the passengers are shown and the passenger's walk flag is set.
        Engine.Run(1.5f);
        Assert.True(spot.Characters.activeSelf && spot.Characters.transform.GetChild(0).GetComponent<Animator>().GetBool("walk"));
    }

    [Fact]
    public void PassengerReachingTheBusCompletesTheLevelOnce()
    {
        GameplayScript game = Level("Level1");
        FinalPositionScript spot = Object.FindObjectOfType<FinalPositionScript>();
        spot.DoorOpenButtonClicked();
        GameObject passenger = spot.Characters.transform.GetChild(0).gameObject;
        // The wall keeps the default tag Untagged, so the passenger does not count it.
        passenger.SendMessage("OnTriggerEnter", Scenes.Make<Collider>("Wall"));
        Engine.Run(0.1f);
        Assert.False(game.levelcompleteSprite.enabled);
        passenger.SendMessage("OnTriggerEnter", GameObject.Find("Bus1").GetComponent<Collider>());
        // PassengerCount is static and not reset by the constructor.
        Assert.Equal(1, FinalPositionScript.PassengerCount);
        Assert.Equal(1, Ads(Output(() => Engine.Run(3.6f))));
        Assert.True(game.GameCompleteDialog.activeSelf);
    }

    [Fact]
    public void FlameShowsItsFourSpritesThenHidesAndStartsAgain()
    {
        Level("Level1");
        UnityEngine.UI.Image flame = Object.FindObjectOfType<FlameAnimation>().Flame;
        // 40 frames are 0.4 s, enough for a full cycle of four sprites, a hidden gap and the next
        // start.
        Assert.StartsWith("off flame1 flame2 flame3 flame4 off flame1", Trace(() => flame.enabled ? flame.sprite.name : "off", 40));
    }

    [Fact]
    public void PoliceLightsFlashBlueTwiceThenRedTwice()
    {
        Level("Level1");
        LensFlayerHandlerScript police = Object.FindObjectOfType<LensFlayerHandlerScript>();
        // 150 frames are 1.5 s: blue flashes twice, red twice, then blue begins again.
        Assert.StartsWith("B - B - R - R - B", Trace(() => police.car1BL.enabled ? "B" : police.car1RL.enabled ? "R" : "-", 150));
    }
}
