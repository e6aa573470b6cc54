/*
 * Fills the two labels with localized texts from the game database when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoDailyText : MonoBehaviour {
	[Header ("Textos A Traducir")]
	public Text LoyalText;
	public Text InfoOne;
	// Use this for initialization
	void Start () {
		LoyalText.text = GameControll.instance.dataBase.getInGameText ("loyaltyRanking");
		InfoOne.text = GameControll.instance.dataBase.getInGameText ("loyaltyClaim");
	}
	

}
