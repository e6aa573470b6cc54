/*
 * Prepares the tutorial at scene start by resetting its step, taking the level from the shared
 * game controller and filling the skip prompt, then disabling power-ups after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class GameTutorial : MonoBehaviour {

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
        tutorialIndex = 1;

        disableTutorial = false;

        tutorialLevel = GameControll.instance.level;

        StartCoroutine(disablePUCoroutine());

		if (skipText != null)
		{

			skipText.text = GameControll.instance.dataBase.getInGameText("tapSkip");

		}
		
	}

IEnumerator disablePUCoroutine () {
	// Waits a tenth of a second, so power-ups are disabled after this Start has returned.
	yield return new WaitForSeconds(0.1f);
	disablePowerUps ();
}

    IEnumerator waitForTutorial(float timeToWait)
    {
        

        yield return new WaitForSeconds(timeToWait);

        showTutorialDefend();

    }
}
