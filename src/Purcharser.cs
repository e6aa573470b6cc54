using UnityEngine;

public class Purcharser : MonoBehaviour {


	#region Life Cycle

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	#endregion
}
