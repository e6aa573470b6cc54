using UnityEngine;
using UnityEngine.UI;


public class TranslatorLevels : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Text textoLvl = this.GetComponent<Text>();
		textoLvl.text = GameControll.instance.dataBase.getGUI_Text ("levels");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
