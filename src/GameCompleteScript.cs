/*
 * Drives the level-complete dialog buttons using the mode and level saved in PlayerPrefs. Next
 * stores the following level and loads its scene, Restart reloads the current scene, and Home
 * shows an interstitial before returning to the main menu. Each button first resets timeScale to
 * 1, because the dialog opens with time frozen.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour
{
    private int currentLevel, currentMode;

    void Start()
    {
        currentMode = PlayerPrefs.GetInt("SelectedMode");
        currentLevel = PlayerPrefs.GetInt("CurrentLevel" + currentMode, 1);

        // Next is hidden on the last level, which is level 10 in modes 1 and 3 and level 5 in mode
        // 2.
        if (currentMode == 1 || currentMode == 3)
        {
            if (currentLevel == 10)
            {
                GameObject.Find("Next").gameObject.SetActive(false);
            }
        }
		
		if (currentMode == 2 && currentLevel==5) {
			GameObject.Find("Next").gameObject.SetActive(false);
		}


   


    }
	public void NextButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); Time.timeScale = 1;
		
		PlayerPrefs.SetInt("CurrentLevel" + currentMode, currentLevel + 1);


		if (currentMode == 1) {
			if (currentLevel <= 10) {
				// This reads back the value just saved, so finishing level 3 loads "Level4"; modes
				// 2 and 3 load "Level11" instead.
				Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("CurrentLevel" + currentMode, 1));
				Debug.Log("Next button Clikc ,level loaded " + PlayerPrefs.GetInt ("CurrentLevel"+currentMode, 1));
			} else {
				Application.LoadLevel ("MainMenu");
			}
		}

		if (currentMode == 2) {
			if (currentLevel <= 5) {
				Application.LoadLevel ("Level11");
			} else {
				Application.LoadLevel ("MainMenu");
			}
		}

		if (currentMode == 3) {
			if (currentLevel <= 10) {
				Application.LoadLevel ("Level11");
			} else {
				Application.LoadLevel ("MainMenu");
			}
		}
	 	
	}
    public void RestartButtonClicked()
    {
		Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
      
		Application.LoadLevel(Application.loadedLevel);
    }
    public void HomeButtonClicked()
    {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); Time.timeScale = 1;
		GameObject.FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel("MainMenu");
    }
}
