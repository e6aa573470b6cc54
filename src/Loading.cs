/*
 * Starts scene loads: click switches to the Map scene after a delay, and loadAsync preloads a
 * named scene without activating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {



	[HideInInspector]
	public bool sceneReady;
	[HideInInspector]
	public AsyncOperation operation;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void click(){
        StartCoroutine(initLoadCoroutine());
    }

	IEnumerator initLoadCoroutine(){
		yield return new WaitForSeconds (3f);
		FriendsManager._instance.gameObject.SetActive(false);
		Destroy(FriendsManager._instance);
        SceneManager.LoadSceneAsync("Map");
    }

    IEnumerator loadAsync(string levelName){

		operation = SceneManager.LoadSceneAsync (levelName);
		// With activation held back, progress stops at 0.9, so the loop waits for that value;
		// sceneReady then tells callers the scene can be activated.
		operation.allowSceneActivation = false;
		while(!operation.isDone && operation.progress < 0.9f){
			yield return operation.isDone;
			Debug.Log("loading progress: " + operation.progress);
		}
		Debug.Log("load done");
		this.gameObject.SetActive (false);
		sceneReady = true;

	}




}
