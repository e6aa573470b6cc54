/*
 * Starts a level only if the player has enough of every item in dicChars, checked against the
 * counts from SQLiteQueriesClass.getChars. It then deducts the level's requirements in the
 * database and saves the map position and a start time. Finally it flags the game as running and
 * has GameControll load the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RunLevel : MonoBehaviour {

	public int level;
	public string typeLevel;
	public bool runGame;
	public Dictionary<string,int> dicChars;
	public GameObject mapa;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

    public void runLevel(){

		// dicChars must be filled, and runGame must already be true, before this call; the method
		// itself only ever clears runGame.
		List<string> keys = new List<string> (dicChars.Keys);
		Dictionary<string,CharClass> CharsPlayer = SQLiteQueriesClass.getChars ();

		foreach(string key in keys){
			// A required key that the player's items lack throws KeyNotFoundException.
			CharClass c = CharsPlayer [key];

			if (c.Cant < dicChars [key]) {
				runGame = false;
				break;
			}
		}


		if (runGame) {
			// runGame is cleared first, so a repeated call does nothing until it is set again.
			runGame = false;
            // Requirements are read again from the database for this level, so the amounts
            // deducted come from there rather than from the dicChars that were checked.
            dicChars = SQLiteQueriesClass.getRequeriments (level);

			keys = new List<string> (dicChars.Keys);
			foreach(string key in keys){
				int cant = dicChars [key];
				CharClass c = CharsPlayer [key];
				SQLiteQueriesClass.setChar (key, c.Cant - dicChars [key]);
			}
				
			PlayerPrefs.SetFloat ("posMap", mapa.transform.localPosition.y);
			long now = System.DateTime.Now.Ticks;

			// Wrapping the current ticks in a TimeSpan gives the seconds elapsed since
			// DateTime.MinValue, which are stored as a string.
			System.TimeSpan t = new System.TimeSpan (now);

			PlayerPrefs.SetString("tiempoJuego", t.TotalSeconds.ToString());
			PlayerPrefs.SetInt ("inGame", 1);
			GameControll.instance.loadLevelAsync (level, typeLevel);
		}
			


    }

	IEnumerator startDelay(float time){
		yield return new WaitForSeconds (time);
	}
}
