/*
 * Opens the level-requirements tutorial panel with a transparent overlay, a resized and moved text
 * box, and a fixed message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
public class TutorialReqs : MonoBehaviour {

	private int cont = 0;
	public GameObject tutorial;
	public RectTransform background;
	public Text texto;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void showTuto(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so the panel also appears on first run
		// and stops appearing once tutorial2 holds any other value.
		if (PlayerPrefs.GetInt ("tutorial2") == 0) {
			tutorial.SetActive (true);
			Color auxC = new Color ();
			// #00000000 is fully transparent black, so the image on the panel's first child
			// becomes invisible.
			ColorUtility.TryParseHtmlString ("#00000000", out auxC);
			tutorial.transform.GetChild (0).GetComponent<Image> ().color = auxC;
			background.sizeDelta = new Vector2 (1150, 300);
			background.localPosition = new Vector3 (-220,320);
			texto.text = "Cada nivel tiene ciertos requisitos que necesitaras cumplir para continuar. Al aceptar los requerimientos del nivel estos personajes se restaran de tus tropas.";

		}
	}
}
