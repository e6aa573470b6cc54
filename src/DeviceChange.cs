/*
 * Watches Screen.orientation every frame and raises OnOrientationChange with the new orientation
 * when it changes.
 */
using System;
using UnityEngine;

public class DeviceChange : MonoBehaviour {

	public event Action<ScreenOrientation> OnOrientationChange;

	private ScreenOrientation lastOrientation;

	void Awake () {
		lastOrientation = Screen.orientation;
	}

	void Update () {
		if (Screen.orientation != lastOrientation) {
			lastOrientation = Screen.orientation;
			if (OnOrientationChange != null)
				OnOrientationChange (lastOrientation);
		}
	}
}
