/*
 * On extra-large devices, stretches this rect 45 units above and below. Every frame it tints the
 * Image white or black from hideBackground, which is read only once in Start, so a later change to
 * that preference shows only after a restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveBackground : MonoBehaviour {

	private int hideBackground;

	// Use this for initialization
	void Start () {
		hideBackground = PlayerPrefs.GetInt ("hideBackground");

		if (GameControll.instance.extraLargeDevice) {
			this.gameObject.GetComponent<RectTransform> ().offsetMax = new Vector2(this.gameObject.GetComponent<RectTransform>().offsetMax.x, 45);
			this.gameObject.GetComponent<RectTransform> ().offsetMin = new Vector2(this.gameObject.GetComponent<RectTransform>().offsetMin.x, -45);
		}
	}

	// Update is called once per frame
	void Update () {
		if (hideBackground == 0)
			this.gameObject.GetComponent<Image> ().color = Color.white;
		else
			this.gameObject.GetComponent<Image>().color = Color.black;
		
	}
}
