/*
 * Starts an endless one-second Y-axis punch rotation; startShake blocks a second loop and is never
 * cleared.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShakeBomb : MonoBehaviour
{

	public bool startShake;

	public void shakeBomb()
	{
		if (!startShake)
			StartCoroutine(shakeCoroutineX());
		else
			return;
	}

	IEnumerator shakeCoroutineX()
	{
		startShake = true;

		transform.DOPunchRotation(new Vector3(0f, 30f, 0f), 1f, 5, 0.3f);
		yield return new WaitForSeconds(1);
		StartCoroutine(shakeCoroutineX());
	}

}
