/*
 * After startMoving sets waitFlag, each frame casts a ray from the mouse through the main camera
 * and moves objectTest to the hit point within 100 units, drawing the ray and logging the hit.
 */
using UnityEngine;

public class demo : MonoBehaviour {

	public RectTransform canvasTest;
	public Transform objectTest;
	public  bool waitFlag;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


		if (waitFlag) {

			Vector3 pos=Input.mousePosition;

			Ray ray = Camera.main.ScreenPointToRay (pos);
			RaycastHit cast = new RaycastHit ();
			if (Physics.Raycast (ray, out cast, 100)) {

				Debug.DrawLine (Camera.main.ScreenToWorldPoint (new Vector3 (pos.x, pos.y, 0.0f)), cast.point, Color.red);
				Debug.Log ("Position on World  --> "+ cast.point);

				objectTest.position=cast.point ;
			}
		}
	}

	public void startMoving(){
		waitFlag = true;
	}
		
}
