/*
 * Scales the object to the orthographic camera's view on Start.
 */
using UnityEngine;

public class BackGroundToCamera : MonoBehaviour {

	public Camera cam;
	// Use this for initialization
	void Start () {
		resizeCam();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void resizeCam(){

		// For an orthographic size of 5 on a 1080x1920 screen, the height is 1000 and the width is
		// 562.5.
		double height = cam.orthographicSize*2d*100d;
		double width = ( height*Screen.width/Screen.height )* 1;

		transform.localScale = new Vector3((float)width,(float)height,1);
	}
}
