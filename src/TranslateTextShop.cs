/*
 * Fills the shop's labels once, at Start, with localized strings that the game's database object
 * looks up by key.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateTextShop : MonoBehaviour {
	public Text buyCoinsTitleLabel;
	public Text mostBuyPackageLabel;
	public Text unlimitedLifesLabel1;
	public Text unlimitedLifesLabel2;
	public Text unlimitedLifesLabel3;
	public Text unlimitedLifesLabel4;
	public Text lookVideosLabel;
	public Text lookVideosButton;
	// Use this for initialization
	void Start () {
		buyCoinsTitleLabel.text = GameControll.instance.dataBase.getGUI_Text("comprarmon");
		mostBuyPackageLabel.text = GameControll.instance.dataBase.getGUI_Text("mejorcompra");
		// All four unlimited-lives labels use the same key, so they show identical text.
		unlimitedLifesLabel1.text = GameControll.instance.dataBase.getGUI_Text("vidasilimitadas");
		unlimitedLifesLabel2.text = GameControll.instance.dataBase.getGUI_Text("vidasilimitadas");
		unlimitedLifesLabel3.text = GameControll.instance.dataBase.getGUI_Text("vidasilimitadas");
		unlimitedLifesLabel4.text = GameControll.instance.dataBase.getGUI_Text("vidasilimitadas");
		// The labels are written only in Start and nothing here updates them afterwards, so each
		// Text field must be assigned before the component starts.
		lookVideosLabel.text = GameControll.instance.dataBase.getGUI_Text("miravideos");
		lookVideosButton.text = GameControll.instance.dataBase.getGUI_Text("vervideos");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
