/*
 * Sets the localized description for whichever window type is flagged, then the localized button
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoInternetTranslation : MonoBehaviour {
	[SerializeField] private Text descriptionText;
	[SerializeField] private Text ButtonText;
	[SerializeField] private bool isItWaitWindow;
	[SerializeField] private bool isItErrorWindow;
    [SerializeField] private bool isItLoginWindow;
	// Use this for initialization
	void Start () {
		// The flags are checked in order and the first true one wins. With none set, the
		// description text is left as it is.
		if (isItWaitWindow) {
			descriptionText.text = GameControll.instance.dataBase.getInGameText ("conWait");
		} 
		else if (isItErrorWindow) {
			descriptionText.text = GameControll.instance.dataBase.getInGameText ("errorConect");
		}
		else if (isItLoginWindow) {
			descriptionText.text = GameControll.instance.dataBase.getInGameText ("conLogin");
		}

      
		ButtonText.text = GameControll.instance.dataBase.getInGameText ("next");
	}
}
