using UnityEngine;

public class HideWinnerWindow : MonoBehaviour {
	public GameObject WinWIn;
	public GameObject Storenew;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void hideWW(){
		iTween.ScaleTo(WinWIn,new Vector3(0f,0f,0f),0f);
	}
}
