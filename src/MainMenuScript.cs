using UnityEngine;

/// <summary>
/// Main menu buttons: a mode button stores SelectedMode and opens the level selection; a control
/// button stores the steering choice that GameplayScript.ShowGameButtons reads.
/// </summary>
public class MainMenuScript : MonoBehaviour
{
    public void ModeButtonClicked(int mode)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("SelectedMode", mode);
        Application.LoadLevel("LevelSelection");
    }

    public void ControlsButtonClicked(int controls)
    {
        PlayerPrefs.SetInt("Controls", controls);
    }
}
