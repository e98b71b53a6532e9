/*
 * Shows the level-selection screen. It reads the chosen mode and the unlocked-level count from
 * PlayerPrefs, then hides, shifts and unlocks the level buttons under the "Levels" object to suit
 * that mode. A Chartboost interstitial is cached in Awake and shown in Start. When a button is
 * clicked, its first child (its lock) is checked; if the lock is inactive, the level is stored in
 * PlayerPrefs and LevelLoad loads a scene one second later. Start must run before any click, since
 * it sets currentMode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using UnityEngine.Advertisements;

using ChartboostSDK;
using UnityEngine.EventSystems;

public class LevelSelectionScript : MonoBehaviour {

    public GameObject[] levels;
    public GameObject[] locks;
    /// <summary>
    /// Zero-based index of the highest unlocked level.
    /// </summary>
    int selectedLevel;
    public GameObject levelLoadDialog;

    public GameObject levelbackground;

    public ScrollRect scrollrect;

    int currentMode,currentlevel;
	// Use this for initialization

    void Awake()
    {
        // Caches only when no ad is ready, so the show call in Start can find one loaded.
        if (!Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
        }

        Debug.Log("Chartboost Interstitial " + Chartboost.hasInterstitial(CBLocation.Default));
    }
   
	void Start () {

        currentMode = PlayerPrefs.GetInt("SelectedMode");

        print("Current Mode " + currentMode);

        print("Chartboost Initialze " + Chartboost.isInitialized());
      
        Chartboost.showInterstitial(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.Default);
        Time.timeScale = 1;

        levelbackground.SetActive(false);

        // Defaults to 1 so a new player has the first level open. Example: a stored 3 gives
        // selectedLevel 2 and CurrentLevel 3.
        int totalLevels = PlayerPrefs.GetInt("totalLevels" + currentMode,1);
        selectedLevel = totalLevels - 1;
        PlayerPrefs.SetInt("CurrentLevel" + currentMode, selectedLevel + 1);


        GameObject levelButton = GameObject.Find("Levels");
        levels = new GameObject[levelButton.transform.childCount];
        for (int i = 0; i < levelButton.transform.childCount; i++)
        {
            levels[i] = levelButton.transform.GetChild(i).gameObject;
        }

        locks = new GameObject[levels.Length];

        // Each button's first child is its lock overlay, and hiding it unlocks the level; mode 1
        // unlocks the first totalLevels buttons.
        if (currentMode == 1)
        {
            for (int i = 0; i < levels.Length; i++)
            {
                locks[i] = levels[i].transform.GetChild(0).gameObject;
            }

            for (int i = 0; i < totalLevels; i++)
            {
                 locks[i].SetActive(false);
            }
            
        }

        if (currentMode == 2)
        {
            scrollrect.horizontal = false;

            // Mode 2 keeps only the first five buttons and unlocks up to five of them.
            for (int i = 5; i < levels.Length; i++)
            {
                levels[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < 5; i++)
            {
                locks[i] = levels[i].transform.GetChild(0).gameObject;
            }

            for (int i = 0; i < totalLevels && i<5; i++)
            {
                locks[i].SetActive(false);
            }
        }

        if (currentMode == 3)
        {
            scrollrect.horizontal = false;

            for (int i = 0; i < 5; i++)
            {
                levels[i].gameObject.SetActive(false);
            }



            // Mode 3 hides the first five buttons and slides the rest 950 units left to fill the
            // gap.
            for (int i = 5; i < levels.Length; i++)
            {
                levels[i].gameObject.transform.localPosition = new Vector3(levels[i].gameObject.transform.localPosition.x - 950, levels[i].gameObject.transform.localPosition.y, levels[i].gameObject.transform.localPosition.z);
            }

            for (int i = 0; i < levels.Length; i++)
            {
                locks[i] = levels[i].transform.GetChild(0).gameObject;
                
            }

            // Mode 3 counts unlocks from the sixth button: totalLevels 2 opens indexes 5 and 6,
            // and i<10 caps it at five buttons.
            for (int i = 5; (i < (totalLevels+5)) && (i<10); i++)
            {
                locks[i].SetActive(false);
                print(locks[i].gameObject.name);
            }
        }
	}

    public void Back()
    {
        print("sasd");
    }

    public void LevelButtonClicked(int level)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        print(level);

        // An inactive lock child means the level is open; level is zero-based, so CurrentLevel
        // stores it plus one.
        if (!EventSystem.current.currentSelectedGameObject.gameObject.transform.GetChild(0).gameObject.activeSelf)
        {
            PlayerPrefs.SetInt("CurrentLevel" + currentMode, level + 1);

            GameObject.Find("Loading").GetComponent<Image>().enabled = true;
            // The one-second delay lets the Loading image show before the scene loads.
            Invoke("LevelLoad", 1);


        }
        else
        {
            Debug.Log("Level unlocked");
        }
    }

    void LevelLoad()
    {
        currentlevel = PlayerPrefs.GetInt("CurrentLevel" + currentMode);

        // Modes 2 and 3 both load scene Level11; mode 1 loads the scene named after the stored
        // level number, e.g. Level3.
        if (currentMode > 1)
        {
            Application.LoadLevel("Level11");
        }
        else
        {
            Application.LoadLevel("Level" + currentlevel);
        }
    }

    public void SelectButtonClicked()
    {
        
            GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
           
    }

	
	// Update is called once per frame
	void Update () {
	
	}

    public void BackButtonClicked()
    {
        print("BACK");

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        // Loads the scene one build index before this one.
        Application.LoadLevel(Application.loadedLevel-1);
    }
}
