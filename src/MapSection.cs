/*
 * Data object for one map section: its Image, section number and a loaded flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSection {

	public bool isLoaded;
	public Image img;
	public int numSection;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
