using UnityEngine;

public class OrnamentSize : MonoBehaviour {

    public int sx, sy, freeRow;
    public bool block;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
