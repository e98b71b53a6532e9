/*
 * Flashes two lens flares in turn. Blue blinks twice, 0.1 s on and 0.1 s off, then pauses 0.2 s
 * and starts the red coroutine, which does the same and starts blue again.
 */
using UnityEngine;
using System.Collections;

public class LensFlayerHandlerScript : MonoBehaviour {
    public LensFlare car1BL, car1RL;

	// Use this for initialization
	void Start () {
        StartCoroutine(blueLight());
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator blueLight()
    {
        car1BL.enabled = true;
        yield return new WaitForSeconds(0.1f);
        car1BL.enabled = false;
        yield return new WaitForSeconds(0.1f);
        car1BL.enabled = true;
        yield return new WaitForSeconds(0.1f);
        car1BL.enabled = false;
        yield return new WaitForSeconds(0.2f);
        // Each coroutine starts the other instead of looping, so a full blue-and-red cycle takes 1
        // s.
        StartCoroutine(redLight());
    }
    IEnumerator redLight()
    {
        car1RL.enabled = true;
        yield return new WaitForSeconds(0.1f);
        car1RL.enabled = false;
        yield return new WaitForSeconds(0.1f);
        car1RL.enabled = true;
        yield return new WaitForSeconds(0.1f);
        car1RL.enabled = false;
         yield return new WaitForSeconds(0.2f);
        StartCoroutine(blueLight());

    }
}
