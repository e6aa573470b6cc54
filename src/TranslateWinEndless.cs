/*
 * At start, sets the play label from GUI text and the window label from in-game text.
 */
using UnityEngine;

using UnityEngine.UI;

public class TranslateWinEndless : MonoBehaviour {

	public Text textoJugar;
	public Text textoWindow;
	
	void Start () {
		
		textoJugar.text = GameControll.instance.dataBase.getGUI_Text ("jugar");
		textoWindow.text = GameControll.instance.dataBase.getInGameText ("newEndless");

		
	}
	void Update () {
		
	}
}
