/*
 * Once per install, if the saved SQLite database already exists at startup, clears the
 * special-event data and sets SegundoEvento so it is never cleared again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
public class ReloadEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//PATH fuera UNITY
		if(File.Exists(Application.persistentDataPath + "/" + SqlQuery.dbName) ){
			if(PlayerPrefs.GetInt("SegundoEvento") == 0){
				SqlQuery.clearDBSE ();
				PlayerPrefs.SetInt ("SegundoEvento", 1);
			}
		}else{
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
