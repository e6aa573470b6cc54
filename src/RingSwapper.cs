/*
 * Holds only a row index and a direction flag set in the Inspector.
 */
using UnityEngine;

public class RingSwapper : MonoBehaviour {

	public int row;
	public bool right;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
