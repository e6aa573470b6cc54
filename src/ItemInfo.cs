using UnityEngine;
using UnityEngine.UI;

public class ItemInfo : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void fillInfo(Sprite spriteImg,string number){
		
		gameObject.gameObject.transform.GetChild(0).GetComponent<Image>().overrideSprite = spriteImg;
		gameObject.gameObject.transform.GetChild(1).GetComponent<Text>().text = number;
	}
}
