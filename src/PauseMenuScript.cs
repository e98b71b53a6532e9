using UnityEngine;

/// <summary>
/// On the pause dialog that GameplayScript.pausebuttonclicked opens: the game counts as paused
/// while it is open, and its resume button closes it and sets time going again.
/// </summary>
public class PauseMenuScript : MonoBehaviour
{
    public static bool isGamePaused;

    void Update()
    {
        isGamePaused = true;
    }

    public void ResumeButtonClicked()
    {
        isGamePaused = false;
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
