// The example: plays Unity's part and walks through the game as a player would, printing each
// scene loaded, what the scripts log, each ad and each PlayerPrefs value that a step changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Holds the last PlayerPrefs value printed for each key, so each step prints only keys that are
// new or whose value changed since an earlier step.
Dictionary<string, object> seen = new Dictionary<string, object>();

void Step(string what, Action act, float seconds)
{
    Console.WriteLine("> " + what);
    act();
    Engine.Run(seconds);
    // Values are boxed ints or floats compared with Equals, so a key set again to the same value,
    // such as SelectedMode 1 then 1, is not printed twice.
    foreach (KeyValuePair<string, object> pref in PlayerPrefs.all.Where(p => !seen.TryGetValue(p.Key, out object v) || !v.Equals(p.Value)).ToList())
    {
        Console.WriteLine("  PlayerPrefs " + pref.Key + " = " + pref.Value);
        seen[pref.Key] = pref.Value;
    }
}

void Show(string what, object value) => Console.WriteLine("  " + what + ": " + value);

// GameObject.Find gives null when no active object has the name, so a missing sound object makes
// this throw rather than print.
T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

// Scenes must be registered before the first LoadLevel, which looks the name up in Engine.Scenes.
Scenes.Register();
Application.LoadLevel("MainMenu");
MainMenuAnimationScript slides = Object.FindObjectOfType<MainMenuAnimationScript>();
GameObject[] images = { slides.img1, slides.img2, slides.img3, slides.img4 };
// Five checks: the first after 0.5 s, then four more 6 s apart, so the fifth lands on the first
// image again once the four have cycled.
for (int i = 0; i < 5; i++)
{
    Step(i == 0 ? "main menu opens, 0.5 s" : "6 s later", () => { }, i == 0 ? 0.5f : 6);
    Show("slideshow shows", string.Join(", ", images.Where(g => g.activeSelf).Select(g => g.name)));
}

MainMenuScript menu = Object.FindObjectOfType<MainMenuScript>();
// Only stores Controls = 2; nothing shows until ShowGameButtons reads it in the level, where 2
// gives the left and right buttons.
Step("controls: two steering buttons", () => menu.ControlsButtonClicked(2), 0);
// The mode button loads LevelSelection at once; the single 0.01 s frame runs the new scene's
// Start, which sets the locks read next.
Step("mode 1 chosen", () => menu.ModeButtonClicked(1), 0.01f);
// Lists the level numbers whose first child, the Lock object, is active.
Show("locked levels", string.Join(" ", Enumerable.Range(1, 10).Where(n => GameObject.Find("Level" + n).transform.GetChild(0).gameObject.activeSelf)));

LevelSelectionScript selection = Object.FindObjectOfType<LevelSelectionScript>();
// Button indices start at 0, so 2 is Level3; Click first makes it the selected object, and 1.5 s
// shows that nothing loads for a locked level.
Step("locked level 3 clicked, 1.5 s", () => Scenes.Click(GameObject.Find("Level3"), () => selection.LevelButtonClicked(2)), 1.5f);
Show("scene", Engine.Scenes[Application.loadedLevel].name);
// 1.1 s is just past the one-second delay before an unlocked level loads.
Step("level 1 clicked, 1.1 s", () => Scenes.Click(GameObject.Find("Level1"), () => selection.LevelButtonClicked(0)), 1.1f);

// Each load destroys every object of the old scene, so the gameplay script is looked up again
// after the level is loaded.
GameplayScript game = Object.FindObjectOfType<GameplayScript>();
Show("controls shown before the start", game.RacingControls.activeSelf);
Step("level start button, 5 s", game.ShowGameButtons, 5);
Show("buttons shown", string.Join(", ", game.GameButtons.Where(g => g.activeSelf).Select(g => g.name)));
Show("clock", game.TimeText.text);
Step("pause, 2 s", game.pausebuttonclicked, 2);
Show("pause dialog open", game.pausedialouge.activeSelf + ", time scale " + Time.timeScale + ", clock " + game.TimeText.text);
Step("resume, 1 s", Object.FindObjectOfType<PauseMenuScript>().ResumeButtonClicked, 1);
Show("pause dialog open", game.pausedialouge.activeSelf + ", clock " + game.TimeText.text);

FinalPositionScript spot = Object.FindObjectOfType<FinalPositionScript>();
Collider bus = GameObject.Find("Bus1").GetComponent<Collider>();
// No physics runs here, so entering the spot is a direct call of the trigger handler; it is never
// followed by OnTriggerExit, which is what holding means.
Step("bus drives into the parking spot and holds, 1.2 s", () => spot.gameObject.SendMessage("OnTriggerEnter", bus), 1.2f);
Show("buses", string.Join(", ", spot.Buses.Select(b => b.transform.position + (b.GetComponent<Rigidbody>().isKinematic ? " kinematic" : ""))));
Show("main camera / parking camera", spot.MainCamera.activeSelf + " / " + spot.ParkingCamera.activeSelf);
Show("arrow shown", spot.transform.Find("arrow").gameObject.activeSelf);
Step("1.5 s later", () => { }, 1.5f);
GameObject passenger = spot.Characters.transform.GetChild(0).gameObject;
Show("passenger walking", spot.Characters.activeSelf && passenger.GetComponent<Animator>().GetBool("walk"));
// 3.6 s is long enough for the complete dialog to appear after the passenger boards.
Step("passenger reaches the bus, 3.6 s", () => passenger.SendMessage("OnTriggerEnter", bus), 3.6f);
Show("complete dialog", game.GameCompleteDialog.activeSelf + ", reward " + game.RewardText.text + ", time bonus " + game.TimeBonus.text);
Step("Next", () => Object.FindObjectOfType<GameCompleteScript>().NextButtonClicked(), 0.01f);

// Next loaded another level, so the earlier reference belongs to a destroyed scene.
game = Object.FindObjectOfType<GameplayScript>();
// 30 s matches LevelTime in Scenes.Level, so the clock runs out; the fail dialog follows a few
// seconds after that.
Step("level start button, 30 s", game.ShowGameButtons, 30);
Show("clock", game.TimeText.text);
Step("time is up, 4 s", () => { }, 4);
Show("fail dialog", game.GameFailDialog.activeSelf + ", time scale " + Time.timeScale + ", game sound " + Find<AudioSource>("GPSound").isPlaying + ", fail sound " + Find<AudioSource>("LevelFailsound").isPlaying);
Step("Home", Object.FindObjectOfType<GameFailScript>().HomeButtonClicked, 0.01f);
