using UnityEngine;
using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour {
    private GameObject LevelParent;
    public Text LevelText;


    // Use this for initialization
    void Start () {
        LevelParent = GameObject.Find("Levels");
        // This value is read and not used.
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel",1);

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
