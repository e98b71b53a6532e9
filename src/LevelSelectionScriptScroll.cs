/*
 * Runs the level select menu. A button's zero-based index is saved as CurrentLevel index + 1, a
 * loading image is shown, and the environment selection scene loads; Back returns to the main
 * menu.
 */
using UnityEngine;

public class LevelSelectionScriptScroll : MonoBehaviour
{
    void Start()
    {
        Time.timeScale = 1;
    }

    public void LevelButtonClicked(int level)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        PlayerPrefs.SetInt("CurrentLevel", level + 1);
        GameObject.Find("Loading").GetComponent<UnityEngine.UI.Image>().enabled = true;

        Application.LoadLevel("Environment Selection");
    }

    void Update()
    {

    }
    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.LoadLevel("MainMenu");

    }
}
