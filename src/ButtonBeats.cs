/*
 * Repeats a small punch-scale tween on this object while it is enabled. The first beat starts
 * after a delay, and each later beat is started when the previous one completes, until the object
 * is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ButtonBeats : MonoBehaviour {

	public float punchScaleOverride;
	public float durationOverride;
	public float delayOverride;

	private bool beatOn;
	private float punchScale = 0.033f;
	private float duration = 1f;
	private float delay = 1.1f;

	void OnEnable(){

		// An override of zero keeps the default value.
		if (punchScaleOverride != 0f) {
			punchScale = punchScaleOverride;
		}

		if (durationOverride != 0f) {
			duration = durationOverride;
		}

		if (delayOverride != 0f) {
			delay = delayOverride;
		}

		StartCoroutine (startBeat());
	}

	void OnDisable(){
		beatOn = false;
		// Passing true completes the killed tweens, which returns the object to its unpunched
		// scale.
		transform.DOKill (true);
	}

	IEnumerator startBeat(){
		yield return new WaitForSeconds (delay);
		if (!beatOn) {
			beatOn = true;
			beat ();
		}
	}

	public void beat(){
		// Each beat waits 1 s and then punches for the set duration, so the defaults give one beat
		// every 2 s.
		transform.DOPunchScale (new Vector3 (punchScale, punchScale, 0f), duration, 6, 1f).OnComplete(nextBeat).SetDelay(1f);
	}

	public void nextBeat(){
		if (beatOn) {
			beat ();
		}
	}

}
