/*
 * Fills the progress bar with the SE star total out of 15. At a reward threshold, unless that
 * gift's claimed flag is 1, it plays a sound, raises the blocking panel and shows the gift
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrograssSE : MonoBehaviour {

	public Image imgBar;
	int starsmax;
	public GameObject blockPanel;
	public GameObject anim1,anim2;
	public AudioClip boxAppear;

	// Use this for initialization
	void Start () {
		starsmax = SqlQuery.getAllStarsSE ();
		if (starsmax > 0) {
			// 9 stars gives 0.6. Totals from 10 to 14 offer gift 1, exactly 15 offers gift 2, and
			// any other total shows no gift.
			float num = starsmax / 15f;
			Debug.Log ("STASR SE " + starsmax + "# " + num);
			imgBar.fillAmount = num;

			if (starsmax >= 10 && starsmax <= 14) {

				if (PlayerPrefs.GetInt ("Gift1Claimed") != 1) {
					AudioSource.PlayClipAtPoint (boxAppear, Camera.main.transform.position, 1f);
					blockPanel.SetActive (true);
					anim1.SetActive (true);
				} 
			} else if (starsmax == 15) {

				if (PlayerPrefs.GetInt ("Gift2Claimed") != 1) {
					AudioSource.PlayClipAtPoint (boxAppear, Camera.main.transform.position, 1f);
				 	blockPanel.SetActive (true);
					anim2.SetActive (true);
				} 
			}
		} else {
			imgBar.fillAmount = 0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
