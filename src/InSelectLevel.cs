/*
 * Plays a staged pop-up animation for a level-selection window using DOTween scale tweens on
 * objects set in the Inspector. openWindow collapses the child elements to zero scale, then a
 * coroutine grows them back in two waves separated by timeFirst seconds. The hide methods punch a
 * panel, shrink it to zero and run a completion callback; only the second one deactivates its
 * panel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InSelectLevel : MonoBehaviour
{

	public GameObject windowPanel;
	public GameObject windowPanel2;
	public GameObject tagLevel;
	public GameObject tagLevelDobleScale;
	public GameObject tagLevelTxt;
	public GameObject messageText;
	public GameObject messageText2;
	public GameObject centralImage;
	public GameObject centralHints;
	public GameObject xbuttonX;
	/// <summary>
	/// Zero or less means the panels grow to scale 1; a positive value replaces that target for
	/// both panels.
	/// </summary>
	public float overrideTargetScale = 0;
	[HideInInspector]public float timeFirst = 0.25f;
	[HideInInspector]public float timeSecond = 0.25f;
	[HideInInspector]public float timeThird = 0.01f;
	public GameObject ventana;

	/// <summary>
	/// Sets the animated elements to zero scale so the later tweens grow them from nothing;
	/// windowPanel is not reset here, so it grows from whatever scale it currently has.
	/// </summary>
	public void initializeWindow ()
	{
		if (windowPanel2 != null) {

			windowPanel2.transform.localScale = new Vector3 (0, 0, 0);
		}

		if (tagLevel != null) {
			tagLevel.transform.localScale = new Vector3 (0, 0, 0);
		}
		if (tagLevelDobleScale != null) {
			tagLevelDobleScale.transform.localScale = new Vector3 (0, 0, 0);
		}

		if (tagLevelTxt != null) {
			tagLevelTxt.transform.localScale = new Vector3 (0, 0, 0);
		}
		if (messageText != null) {
			messageText.transform.localScale = new Vector3 (0, 0, 0);
		}
		if (messageText2 != null) {
			messageText2.transform.localScale = new Vector3 (0, 0, 0);
		}

		if (xbuttonX != null) {
			xbuttonX.transform.localScale = new Vector3 (0, 0, 0);
		}
	}



	IEnumerator showWinCoroutine ()
	{

		// Example: an override of 0 gives 1, and 0.85 on an extra-large device; an override of 1.2
		// there gives 1.02.
		float orts = overrideTargetScale <= 0 ? 1 : overrideTargetScale;
		if (GameControll.instance.isExtraLargeDevice()) {
			orts *= 0.85f;
		}
		if (windowPanel2 != null) {

			windowPanel2.transform.DOScale (Vector3.one * orts, 0.58f).SetEase (Ease.OutBack, 1, -1).SetDelay (0.1f);

		}

		if (windowPanel != null) {

			windowPanel.transform.DOScale (Vector3.one * orts, 0.58f).SetEase (Ease.OutBack, 1, -1).SetDelay (0.1f);

		}

		if (tagLevel != null) {

			tagLevel.transform.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack, 1, -1);

		}

		// The second wave starts after timeFirst (0.25 s by default); tagLevelTxt adds its own
		// 0.25 s delay, so it begins about 0.5 s in.
		yield return new WaitForSeconds (timeFirst);
		if (tagLevelTxt != null) {

			tagLevelTxt.transform.DOScale (new Vector3 (1, 1, 1), 0.83f).SetEase (Ease.OutBack, 1, -1).SetDelay (0.25f);

		}
		if (tagLevelDobleScale != null) {

			// This tag ends at double size, unlike the other elements, which end at scale 1.
			tagLevelDobleScale.transform.DOScale (new Vector3 (2, 2, 2), 0.4f).SetEase (Ease.OutBack, 1, -1);

		}
		if (xbuttonX != null) {

			xbuttonX.transform.DOScale (new Vector3 (1, 1, 1), 0.1f).SetEase (Ease.OutBack, 1, -1);

		}

		if (messageText != null) {

			messageText.transform.DOScale (new Vector3 (1, 1, 1), 0.7f).SetEase (Ease.OutElastic, 1, -1);

		}
		if (messageText2 != null) {

			messageText2.transform.DOScale (new Vector3 (1, 1, 1), 0.7f).SetEase (Ease.OutBack, 1, -1);

		}
	}

	public void openWindow ()
	{
		// Must run before the coroutine so the elements start at zero and visibly grow.
		initializeWindow ();
		StartCoroutine (showWinCoroutine ());
	}

	public void closeWindow ()
	{
		if (windowPanel.activeSelf == true) {
			hideWindowObject ();
		}

	}

	public void hideWindowObject ()
	{


		if (centralImage != null) {

			// The shrink starts 0.4 s in, just before the 0.45 s punch ends, so the element
			// vanishes after about 0.85 s.
			centralImage.transform.DOPunchScale (new Vector3 (.3f, .3f, .3f), 0.45f, 5, 0);

			centralImage.transform.DOScale (new Vector3 (0, 0, 0), 0.45f).SetEase (Ease.InCirc, 1, -1).SetDelay (0.4f);

		}

		if (windowPanel) {

			windowPanel.transform.DOPunchScale (new Vector3 (.3f, .3f, .3f), 0.45f, 5, 0);

			// disableWindow only restores centralImage to scale 1; windowPanel stays active at
			// zero scale.
			windowPanel.transform.DOScale (new Vector3 (0, 0, 0), 0.45f).SetEase (Ease.InCirc, 1, -1).SetDelay (0.4f).OnComplete (disableWindow);

		}


	}

	public void hideWindowObject2 ()
	{

		if (windowPanel2 != null) {

			windowPanel2.transform.DOPunchScale (new Vector3 (.3f, .3f, .3f), 0.45f, 5, 0);

			windowPanel2.transform.DOScale (new Vector3 (0, 0, 0), 0.45f).SetEase (Ease.InCirc, 1, -1).SetDelay (0.4f).OnComplete (disableWindow2);

		}

	}

	public void disableWindow ()
	{
		if (centralImage != null) {
			centralImage.transform.localScale = new Vector3 (1, 1, 1);
		}
	}

	public void disableWindow2 ()
	{
		windowPanel2.SetActive(false);
	}

	public void activarVentana ()
	{
		if (ventana != null) {
			ventana.gameObject.SetActive (true);
		}
	}
}
