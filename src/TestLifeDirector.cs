using UnityEngine;

public class TestLifeDirector : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void click(){
		GameObject director = GameObject.Find("LifesDirector");

		if(director!=null){
			director.GetComponent<TakeTime>().kill();
			director.GetComponent<TakeTime>().startTime();
		}
	}
}
