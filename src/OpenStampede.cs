/*
 * Shows this object only when the device language is Spanish. It also offers a button that opens a
 * store page.
 */
using UnityEngine;

public class OpenStampede : MonoBehaviour {

	SystemLanguage osLang;

	// Use this for initialization
	void Start () {
		osLang = Application.systemLanguage;
		if (osLang == SystemLanguage.Spanish) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
	}
	public void ShowGmeInTheStore(){
		Application.OpenURL ("market://details?id=com.privodor.srampage");
	}
}
