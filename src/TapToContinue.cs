/*
 * Shows a random hint from the DataBase component on the same object, waits one second, then loads
 * the Map scene asynchronously. While loading, it swaps in another random hint each second, and
 * sets sceneReady once loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class TapToContinue : MonoBehaviour {

	public Text textIntro;
	[HideInInspector]public AsyncOperation operation;
	[HideInInspector]public bool sceneReady;
	DataBase db;

	// Use this for initialization
	void Start () {
		db = GetComponent<DataBase>();
		// Range with int bounds excludes the upper bound, so the index runs from 0 to Length - 1,
		// and options must hold at least one entry.
		int rand = UnityEngine.Random.Range(0, db.options.Length);
		textIntro.text = db.options[rand];

		StartCoroutine(loadAsync("Map"));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void startGame(){

	}


	IEnumerator loadAsync(string levelName){
		
		yield return new WaitForSeconds(1f);
			

		operation=SceneManager.LoadSceneAsync(levelName);
		
		while(operation.isDone==false){
			int rand = UnityEngine.Random.Range(0, db.options.Length);
			textIntro.text = db.options[rand];
			yield return new WaitForSeconds(1f);
		}

		sceneReady=true;
	}
}
