using UnityEngine;

public class LoadSprite : MonoBehaviour {
	public Sprite[] items;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
