/*
 * Handles the level-failed dialog: Restart reloads the active scene, and Home shows an
 * interstitial and then loads the main menu. Both resume time first.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour
{
    public Transform cars;

    void Start()
    {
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
