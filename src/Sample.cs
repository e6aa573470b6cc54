/*
 * Places window at windowOut, waits one second, slides it to windowIn over one second, then slides
 * it back out starting at three seconds.
 */
using UnityEngine;
using DG.Tweening;
public class Sample : MonoBehaviour {

	public Transform window;
	public Transform windowIn;
	public Transform windowOut;

	// Use this for initialization
	void Start () {
		window.transform.position = windowOut.position;
		window.DOMove (windowIn.position, 1).SetDelay (1);
		window.DOMove (windowOut.position, 1).SetDelay (3);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
