/*
 * Counts a flash offer down from 10 on a label, one step per second in a coroutine, then closes
 * the offer through ProductData and hides the window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TimerOffer : MonoBehaviour
{
	public Text timer;
	int time = 10;
	// Use this for initialization
	void Start ()
    {
		timer.text = "" + time;
		timerRunning();
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

	public void timerRunning()
	{
		StartCoroutine(waitAsecond());
	}

	IEnumerator waitAsecond()
	{
		// time is never reset, so a call after it reaches zero closes at once.
		while (time > 0)
        {
			yield return new WaitForSeconds(1f);
			time--;

			timer.text = "" + time;
		}
		// ProductData and WindowAnimation must be on this same GameObject.
		gameObject.GetComponent<ProductData>().onCloseFlashOffer();
		gameObject.GetComponent<WindowAnimation>().HideWindow();
	}
}
