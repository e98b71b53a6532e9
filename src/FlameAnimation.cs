/*
 * Loops a flame flicker: after 0.03 s the image appears and steps through four sprites 0.03 s
 * apart, then hides. The coroutine restarts itself, so one cycle lasts 0.15 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlameAnimation : MonoBehaviour {

    public Sprite flame1,flame2,flame3,flame4;
	public Image Flame;
	float time;
	// Use this for initialization
	void Start () {
		time = 0.03f;
		StartCoroutine (Flaming ());
	}
	IEnumerator Flaming()
	{
		yield return new WaitForSeconds(time);
		Flame.enabled = true;
		Flame.sprite = flame1;
	 	yield return new WaitForSeconds(time);
		Flame.sprite = flame2;
		yield return new WaitForSeconds(time);
		Flame.sprite = flame3;
		yield return new WaitForSeconds(time);
		Flame.sprite = flame4;
		yield return new WaitForSeconds(time); 
		Flame.enabled = false;

		StartCoroutine (Flaming ());
	}
	// Update is called once per frame
	void Update () {
	
	}
}
