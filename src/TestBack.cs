using UnityEngine;
using UnityEngine.SceneManagement;

public class TestBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void clickBack(){
		SceneManager.LoadScene("Map", LoadSceneMode.Single);
	}
}
