/*
 * Wipes saved data. DeleteData clears PlayerPrefs only, while cleanDB also resets the store
 * counters, sets total coins to 3000 and deletes the SQLite data.
 */
using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour {
	public GameObject store;
	public Transform map;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void DeleteData() {
		PlayerPrefs.DeleteAll ();
	}
	public void cleanDB (){
		PlayerPrefs.DeleteAll ();
		store.GetComponent<Store> ().restartCounters ();
		PlayerPrefs.SetInt("totalcoins",3000);
		SQLiteQueriesClass.DeleteBD();
	}
}
