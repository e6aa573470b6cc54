using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class TutorialRouletteScript : MonoBehaviour {
	public GameObject tutorial;
	public GameObject hand;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void showTuto(){
	
		tutorial.SetActive (true);
		hand.SetActive (true);	
	}
	public void closeTuto(){
		tutorial.SetActive (false);
		hand.SetActive (false);	
	}
}
