using UnityEngine;

public class CloseScaleStore : MonoBehaviour {

	public GameObject store;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
