/*
 * Shows a seasonal reward window by scaling it up with iTween and turning on a blocking panel. It
 * does so only inside a fixed date range and only while no BugReward key is saved. close scales
 * the window back to zero and lifts the block.
 */
using UnityEngine;

public class RewardClaim : MonoBehaviour {

	public GameObject windowRew;
	public GameObject blockPanel;

	// Use this for initialization
	void Start () {
		
	}
	
	public void showReward (){

		if (!PlayerPrefs.HasKey ("BugReward") && PlayerPrefs.GetString ("BugReward") != "claimed") {
			System.DateTime startingDate = new System.DateTime (2017, 12, 5, 12 , 0, 0);
			System.DateTime finalDate = new System.DateTime (2017, 12, 31, 12 , 0, 0);

			// The start is checked against the current time, but the end against DateTime.Today,
			// which has no time part, so the whole final day passes.
			if (System.DateTime.Now >= startingDate && System.DateTime.Today <= finalDate) {
                blockPanel.SetActive(true);

                Resolution res = Screen.currentResolution;
                // Screens of at least 2436 by 1125, in either orientation, get the window at 0.8
                // scale; all others get full size.
                if ((res.width >= 2436 && res.height >= 1125) || (res.width >= 1125 && res.height >= 2436)) {
                    Debug.Log("ITS AN IPHONE!");
                    iTween.ScaleTo(windowRew, new Vector3(0.8f, 0.8f, 0.8f), 0.7f);
                }
                else {
                    iTween.ScaleTo(windowRew, new Vector3(1, 1, 1), 0.7f);
                }

			}
		}
	}
		
	// Update is called once per frame
	void Update () {
		
	}

	public void close (){
		iTween.ScaleTo (windowRew, new Vector3 (0, 0, 0), 0.7f);
		blockPanel.SetActive (false);
	}
}
