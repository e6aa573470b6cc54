using UnityEngine;

public class Loader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0f,0f, -350f * Time.deltaTime);
	}
}
