/*
 * Runs one level session. Awake picks the objective for modes 2 and 3, Start finds the UI by name
 * and resets the static flags, and Update counts LevelTime down while the game is started and not
 * paused. Other scripts end the level through ShowGameComplete, ShowGameOver or CheckStatus. Both
 * endings run the same timed chain: a result banner, a please-wait image after 1 s, an ad, and the
 * dialog at 3.5 s, which freezes time. Completion pays a reward and may unlock the next level in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using EVP;

public class GameplayScript : MonoBehaviour
{
    public GameObject RacingControls;
    public GameObject[] GameButtons;

    public static bool isGameStarted;
    public static bool isGameComplete;

    public Text TimeText;

    public float LevelTime;
    private float currentTime;

    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;
    public Text RewardText;
    public Text TimeBonus;

    public GameObject pausedialouge;

    public GameObject nitrobutton, resetbutton;

    public AudioSource nitrobuttonsound;
    public GameObject checkpointparent;
    public Text objectivetext;
    public GameObject finalbanner;

    public int carsReachedFinal,
                            totalcarsAsOpponent;
    public GameObject OpponentCars;
    public Text warningtext;

    public Text levelfailedText;
   public  Image levelcompleteSprite;
    public Image levelFailsprite;

    public GameObject pleasewaitImage;

    private int currentMode;
    public GameObject LevelObjectives;

    void Awake()
    {
        currentMode = PlayerPrefs.GetInt("SelectedMode");

        // Levels are 1-based, so level 1 activates child 0 of LevelObjectives; mode 1 activates
        // none here.
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel" + currentMode);
        Debug.Log("Current level Playing "+currentLevel+"And Current Mode is  "+currentMode);
        if (currentMode == 2)
        {
            LevelObjectives.transform.GetChild(currentLevel - 1).gameObject.SetActive(true);
        }

        if (currentMode == 3)
        {

            // Mode 3 also spawns the "City" prefab, loaded from a Resources folder.
            Instantiate(Resources.Load("City"));
            LevelObjectives.transform.GetChild(currentLevel - 1).gameObject.SetActive(true);

        }
    }
    // Use this for initialization
    void Start()
    {
		Time.timeScale = 1;
        // These lookups replace any Inspector values and need scene objects with exactly these
        // names.
        levelFailsprite = GameObject.Find("failedimage").GetComponent<Image>();
        levelcompleteSprite = GameObject.Find("completeimage").GetComponent<Image>();
        pleasewaitImage = GameObject.Find("PleaseWait");
        pleasewaitImage.gameObject.SetActive(false);
        isGameStarted = false;
        isGameComplete = false;

		RacingControls = GameObject.Find("Racing Controls");

        HideGameButtons();

        currentTime = LevelTime;
        
        // The opponent count is the number of children under "Opponent"; without that object, the
        // Inspector value stays.
        if (GameObject.Find("Opponent"))
        {
            totalcarsAsOpponent = GameObject.Find("Opponent").transform.childCount;

        }
        FindObjectOfType<VehicleStandardInput>().SetSteerInput(0f);
        CheckPointScript.isOver = false;

    }
    public void CheckStatus()
    {
        // The level is lost once at least as many cars as there are opponents have reached the
        // finish. Otherwise a warning shows for 3 s, unless CheckPointScript.isOver is set.
        if (totalcarsAsOpponent <= carsReachedFinal)
        {
            ShowGameOver();
        }
        else
        {
            if (CheckPointScript.isOver == false)
            {
                warningtext.gameObject.SetActive(true);
            }
            Invoke("TextDisable", 3.0f);
            Debug.Log("Other cars are left");
        }

    }
    void TextDisable()
    {
        warningtext.gameObject.SetActive(false);
    }
    public void HideGameButtons()
    {
        if (RacingControls)
        {
            RacingControls.SetActive(false);
        }
    }

    public void ShowGameButtons()
    {
        isGameStarted = true;
        if (!RacingControls.activeSelf)
        {
            RacingControls.SetActive(true);
        }
        // The control scheme defaults to 2. Scheme 1 shows only button 2, scheme 2 shows buttons 0
        // and 1, and scheme 3 hides all three and switches vehicle input to tilt.
        int selectedControl = PlayerPrefs.GetInt("Controls", 2);
        if (selectedControl == 2)
        {
            GameButtons[0].SetActive(true);
            GameButtons[1].SetActive(true);
            GameButtons[2].SetActive(false);
        }

        if (selectedControl == 1)
        {
            GameButtons[2].SetActive(true);
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
        }
        if (selectedControl == 3)
        {
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
            GameButtons[2].SetActive(false);
            FindObjectOfType<VehicleStandardInput>().SetTilt();
        }
    }

    // Update is called once per frame
    void Update()
    {
		PlayerPrefs.SetFloat ("Time", Time.fixedTime);

        // The timer runs only after ShowGameButtons sets isGameStarted. If it reaches zero before
        // completion the level fails, and ShowGameOver clears isGameStarted so this branch fires
        // once.
        if (isGameStarted && currentTime > 0 && PauseMenuScript.isGamePaused == false)
        {
            currentTime = currentTime - Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
        }
        else if (isGameStarted && isGameComplete == false && currentTime <= 0 && PauseMenuScript.isGamePaused == false)
        {
            ShowGameOver();
        }
    }
    void GameFailDialogMethod()
    {
        
        Time.timeScale = 0;
        pleasewaitImage.gameObject.SetActive(false);
        GameFailDialog.SetActive(true);
        if (GameObject.Find("Racing Controls"))
        {
            GameObject.Find("Racing Controls").SetActive(false);
        }
        GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("LevelFailsound").GetComponent<AudioSource>().Play();

    }
    public void ShowGameOver()
    {
        isGameStarted = false;
        levelFailsprite.GetComponent<Image>().enabled = true;
        // These delays use scaled time, so they only advance while timeScale is above zero; the
        // dialog method then sets it to 0.
        Invoke("PleaseWaitImageCall", 1);
        Invoke("AdsCalling", 2);
        Invoke("GameFailDialogMethod", 3.5f);

    }
    void PleaseWaitImageCall()
    {
       
        if (levelFailsprite.enabled)
        {
            levelFailsprite.enabled = false;
        }
        if (levelcompleteSprite.enabled)
        {
            levelcompleteSprite.enabled = false;
        }
        pleasewaitImage.gameObject.SetActive(true);
    }

    void AdsCalling()
    {
        // Shows a Unity Ads video when one is ready, and otherwise falls back to the interstitial.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            GameObject.FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
    }

    public void ShowGameComplete()
    {
        // Remaining seconds are stored, truncated, for the time bonus shown in the dialog.
        PlayerPrefs.SetInt("RemainingTime", (int)currentTime);
        isGameComplete = true;
        levelcompleteSprite.GetComponent<Image>().enabled = true ;

        Invoke("PleaseWaitImageCall", 1);
        Invoke("AdsCalling", 2.5f);
        Invoke("GameCompleteDialogMethod", 3.5f);

    }

	void GameCompleteDialogMethod()
	{
		
		Time.timeScale = 0;
		pleasewaitImage.gameObject.SetActive(false);
		
        int currentMode = PlayerPrefs.GetInt("SelectedMode");
        int totalLevels = PlayerPrefs.GetInt("totalLevels" + currentMode, 1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel" + currentMode, 1);
        
        int userCash = PlayerPrefs.GetInt("UserCash");
        // The reward scales with level, so finishing level 3 adds 1500 to UserCash. The time
        // bonus, five times the remaining seconds, is displayed but not added here.
        userCash += (500 * currentLevel);
        RewardText.text = (500 * currentLevel) + "";
        int remainingTime = PlayerPrefs.GetInt("RemainingTime");
        TimeBonus.text = (remainingTime * 5) + "";
        PlayerPrefs.SetInt("UserCash", userCash);


        if (currentMode == 3)
        {
            Debug.Log("Curren level Played " + currentLevel + "Total Levels unlockk "+totalLevels );
            // In mode 3 a level counts as the newest only when it equals totalLevels + 5, so with
            // totalLevels 1, clearing level 6 raises it to 2. Unlocks stop at 10.
            if (currentLevel == totalLevels + 5)
            {
                totalLevels ++;
                if (totalLevels <= 10)
                {
                    PlayerPrefs.SetInt("totalLevels" + currentMode, totalLevels);

                }
            }
        }
        else
        {
            // Other modes unlock a level only when the newest unlocked one is cleared; clearing
            // level 4 with totalLevels 4 stores 5.
            if (currentLevel == totalLevels)
            {
                totalLevels ++;
                if (totalLevels <= 10)
                {
                    PlayerPrefs.SetInt("totalLevels" + currentMode, totalLevels);

                }
            }
        }
       
		isGameComplete = true;
		HideGameButtons ();
		GameCompleteDialog.SetActive(true);
		Time.timeScale = 0;
		
		print ("Total Level Unlocked "+ PlayerPrefs.GetInt("totalLevels"+currentMode));
		GameObject.Find ("GPSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();
		
		

	}
    string ToMinuteSeconds(float time)
    {
        // Casting before dividing means 125.7 s gives 2 minutes and 5 seconds, shown as "2 : 05"
        // with a padding zero.
        int mins = (int)time / 60;
        int secs = (int)time % 60;

        if (secs < 10)
        {
            return mins + " : 0" + secs;
        }
        else
        { return mins + " : " + secs; }
    }
    public void pausebuttonclicked()
    {
        // Pausing freezes time, then shows an ad the same way as AdsCalling before opening the
        // pause dialog.
        Time.timeScale = 0;
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            GameObject.FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        pausedialouge.SetActive(true);

    }


    public void NitroButtonClickedDown()
    {
        // Nitro lasts while the button is held: pressing starts the boost and its sound, and
        // releasing stops both.
        FindObjectOfType<VehicleNitro>().NitroButtonClickedDown1();
        nitrobuttonsound.Play();
    }
    public void NitroButtonClickedUp()
    {
        FindObjectOfType<VehicleNitro>().NitroButtonClickedUp1();
        nitrobuttonsound.Stop();
    }
}
