/*
 * Puts the tab canvas behind other canvases (order -1) or in front (order 1); the store variant
 * goes behind only when stored Lifes is below 5 and Unlimited is 1.
 */
using UnityEngine;

public class ChangeOrder : MonoBehaviour {

    public Canvas canvasTab;


    public void openWindow(){
		canvasTab.sortingOrder = -1;
	}
		
	public void closeWindow(){
		canvasTab.sortingOrder = 1;
	}

	public void openWindowStoreLifes(){
		if (PlayerPrefs.GetInt ("Lifes") < 5 && PlayerPrefs.GetInt ("Unlimited") == 1) {
			canvasTab.sortingOrder = -1;
		} else {
			canvasTab.sortingOrder = 1;
		}
	}
}
