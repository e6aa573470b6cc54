/*
 * Decrements a lives counter stored in PlayerPrefs and restarts the timer on the LifesDirector
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Kill : MonoBehaviour {

	private int NumberLifes;
	public Text lifes;
    int timescounter;
    public GameObject killer;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void killLife(){

		NumberLifes = PlayerPrefs.GetInt("Lifes");

		// At zero nothing changes, so the stored count never goes below zero.
		if(NumberLifes > 0){

			NumberLifes --;
			PlayerPrefs.SetInt("Lifes", NumberLifes);

			lifes.text = NumberLifes.ToString ();


		}



	}

    public void startKill()
    {
        killer = GameObject.Find("LifesDirector");
        killer.GetComponent<TakeTime>().kill();
        killer.GetComponent<TakeTime>().startTime();
    }


}
