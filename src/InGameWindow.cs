/*
 * A pop-up inside a level: the pause / end of level window, the extra moves offer and the power-up offer.
 * openWindow shows the HUD's dark background, activates the window and scales it in from zero with a back ease
 * (smaller on extra large devices); closeWindow scales it out and, when that ends, deactivates it and hides the
 * background again.
 */
using UnityEngine;
using DG.Tweening;

public class InGameWindow : MonoBehaviour {

	private float timeIn = 0.58f;
	private float timeOut = 0.4f;

	public void openWindow(){
		transform.DOKill();

		showBackground(true);
		gameObject.SetActive(true);

		float targetScale = 1;
		if(GameControll.instance.extraLargeDevice){
			targetScale *= 0.85f;
		}

		transform.localScale = new Vector3(0, 0, 0);
		transform.DOScale(Vector3.one * targetScale, timeIn).SetEase(Ease.OutBack);
	}

	public void closeWindow(){
		if(!gameObject.activeSelf){
			return;
		}

		transform.DOKill();
		transform.DOScale(new Vector3(0, 0, 0), timeOut).SetEase(Ease.InBack).OnComplete(disableWindow);
	}

	public void disableWindow(){
		gameObject.SetActive(false);
		transform.localScale = new Vector3(1, 1, 1);
		showBackground(false);
	}

	private void showBackground(bool show){
		if(GameControll.instance.cameraControll != null && GameControll.instance.cameraControll.gameHuds.alphaBackground != null){
			GameControll.instance.cameraControll.gameHuds.alphaBackground.gameObject.SetActive(show);
		}
	}
}
