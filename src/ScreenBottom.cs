/*
 * Holds a camera, a world object, a stored position and a screen position at depth 20; Start and
 * Update are empty.
 */
using UnityEngine;

public class ScreenBottom : MonoBehaviour {


	public Camera cam;
	public GameObject world;
	private Vector3 storePos;
	public Vector3 screenPosition = new Vector3 (0, 0, 20);
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
