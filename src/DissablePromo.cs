using UnityEngine;

public class DissablePromo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void dissableItem(){

	}
}
