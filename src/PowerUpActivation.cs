/*
 * Drives the pre-level power-up panel for three items, arrow, box and bomb. Each item is either
 * counted in PlayerPrefs or granted for a time by ItemsByTime. Start decides, per item, whether a
 * buy button with a count label or a running TimerPowerUp is shown. The Activar methods toggle an
 * item: they write its ArrowPowerActive, BoxPowerActive or BombPowerActive flag, show its
 * check-mark object and move the count label by one, while the stored count itself is left
 * untouched. When there is nothing to use, or through the Comprar methods, the shared mini store
 * window is filled with that item's sprite, prices, power id and texts, then shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpActivation : MonoBehaviour {

	public Button btnFlechas;
	public Button btnBombas;
	public Button btnCajas;
	public Text textArrow;
	public Text textBox;
	public Text textBomb;
	public WindowAnimation store;
	public Text costPower;
	public Text costPower2;
	public Image itemPower;
	public GameObject palomitaFlechas;
	public GameObject palomitaBomba;
	public GameObject palomitaCajas;
	public Sprite arrowSpritePowers;
	public Sprite bombSpriteMoves;
	public Sprite boxSpriteShield;
	public Text tittle;
	public Text descripcion;
	public Text textBuy1;
	public Text textBuy2;
	public GameObject btnBuyMoves;
	public GameObject btnTimerMoves;
	public GameObject btnBuyShield;
	public GameObject btnTimerShield;
	public GameObject btnBuyBomb;
	public GameObject btnTimerBomb;
	/// <summary>
	/// Selection state per item: 1 means not selected and 0 means selected. The Activar methods and
	/// disablePower flip these together with the PlayerPrefs flags.
	/// </summary>
	int selectedArrow = 1;
	int selectedBomb = 1;
	int selectedBox = 1;
	// Use this for initialization
	void Start () {
		// For a timed item, the count label is left as it is, and the timer is named after the
		// item's PlayerPrefs key and started with the remaining time from ItemsByTime. Otherwise
		// the buy button shows and the label gets the stored count.
		if (!ItemsByTime.isItemAvailable("NumberArrowPowers")) {
			btnBuyBomb.SetActive (true);
			btnTimerBomb.SetActive (false);
			textArrow.text = "" + PlayerPrefs.GetInt ("NumberArrowPowers");
		} else {
			btnBuyBomb.SetActive (false);
			btnTimerBomb.SetActive (true);
			btnTimerBomb.GetComponent < TimerPowerUp > ().setName ("NumberArrowPowers");
			btnTimerBomb.GetComponent < TimerPowerUp > ().runTimer (ItemsByTime.getRamainingTimeForItem ("NumberArrowPowers"));
		}
		// The moves/bomb buttons are optional; when btnBuyMoves is unassigned the whole bomb block
		// is skipped.
		if (btnBuyMoves != null) {
			if (!ItemsByTime.isItemAvailable ("NumberBombsPowers")) {
				btnBuyMoves.SetActive (true);
				btnTimerMoves.SetActive (false);
				textBomb.text = "" + PlayerPrefs.GetInt ("NumberBombsPowers");
				// During the boost tutorial the bomb starts pre-selected (below), so its label
				// shows one less than stored: 3 stored bombs display as 2.
				if (PlayerPrefs.GetInt ("TutorialBoost") != 1) {
					textBomb.text = "" + PlayerPrefs.GetInt ("NumberBombsPowers");
				} else {
					textBomb.text = "" + (PlayerPrefs.GetInt ("NumberBombsPowers") - 1);
				}
			} else {
				btnBuyMoves.SetActive (false);
				btnTimerMoves.SetActive (true);
				btnTimerMoves.GetComponent < TimerPowerUp > ().setName ("NumberBombsPowers");
				btnTimerMoves.GetComponent < TimerPowerUp > ().runTimer (ItemsByTime.getRamainingTimeForItem ("NumberBombsPowers"));
			}
		}



		if (!ItemsByTime.isItemAvailable("NumberBoxesPowers")){
			btnBuyShield.SetActive(true);
			btnTimerShield.SetActive(false);
			textBox.text = ""+PlayerPrefs.GetInt("NumberBoxesPowers");
		}else{
			btnBuyShield.SetActive(false);
			btnTimerShield.SetActive(true);
			btnTimerShield.GetComponent<TimerPowerUp>().setName("NumberBoxesPowers");
			btnTimerShield.GetComponent<TimerPowerUp>().runTimer(ItemsByTime.getRamainingTimeForItem("NumberBoxesPowers"));
		}

		textBuy1.text = GameControll.instance.dataBase.getGUI_Text ("comprar") + " 1";
		textBuy2.text = GameControll.instance.dataBase.getGUI_Text ("comprar") + " 3";
		// Marks the bomb as selected for this panel only. BombPowerActive is not written here, and
		// the label above already accounts for the selection.
		if(PlayerPrefs.GetInt("TutorialBoost")==1){
			palomitaBomba.SetActive(true);		
			selectedBomb=0;
		}
	}

	/// <summary>
	/// Refreshes only the count labels from PlayerPrefs, applying the same tutorial -1 to bombs. It
	/// does not consult ItemsByTime or switch between buy and timer buttons.
	/// </summary>
	public void loadItems () {
		textArrow.text = ""+PlayerPrefs.GetInt("NumberArrowPowers");
		textBox.text = ""+PlayerPrefs.GetInt("NumberBoxesPowers");
		if(PlayerPrefs.GetInt("TutorialBoost")!=1){
			if(textBomb!=null){
				textBomb.text = ""+PlayerPrefs.GetInt("NumberBombsPowers");
			}
		}else{
			if(textBomb!=null){
				textBomb.text = ""+(PlayerPrefs.GetInt("NumberBombsPowers")-1);
			}	
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void checkActivations () {
		// Reruns Start, which rewrites the labels from the stored counts, so a selected counted
		// item's -1 is no longer shown until it is toggled again.
		Start ();
	}

	/// <summary>
	/// Unity passes true when the application regains focus. Start is rerun to restart the timers
	/// only if at least one item is timed. Start writes full stored counts, so each selected
	/// counted item gets its -1 back: 4 stored arrows, selected, display 3; Start writes 4; this
	/// step restores 3. The bomb is skipped during the tutorial because Start already subtracted
	/// one there.
	/// </summary>
	void OnApplicationFocus( bool pauseStatus ) {
		if(pauseStatus==true){
			if(ItemsByTime.isItemAvailable("NumberBombsPowers") || ItemsByTime.isItemAvailable("NumberBoxesPowers") || ItemsByTime.isItemAvailable("NumberArrowPowers")){
				Start();
				if(selectedArrow==0 && !ItemsByTime.isItemAvailable("NumberArrowPowers")){
					textArrow.text = ""+(int.Parse(textArrow.text)-1);
				}
				if(selectedBox==0 && !ItemsByTime.isItemAvailable("NumberBoxesPowers")){
					textBox.text = ""+(int.Parse(textBox.text)-1);
				}
				if(selectedBomb==0 && btnBuyMoves!=null && textBomb!=null && PlayerPrefs.GetInt("TutorialBoost")!=1 && !ItemsByTime.isItemAvailable("NumberBombsPowers")){
					textBomb.text = ""+(int.Parse(textBomb.text)-1);
				}
			}
		}
	}

	/// <summary>
	/// Toggles the arrow. Selecting needs a stored count above zero or a running timed grant;
	/// without either, it opens the store instead. The label is parsed and changed by one only for
	/// counted use, so it must still hold the integer written by Start or loadItems.
	/// </summary>
	public void ActivarPowerArrow(){
		int num =PlayerPrefs.GetInt("NumberArrowPowers");
		if(selectedArrow==1){
			if (num > 0 || ItemsByTime.isItemAvailable ("NumberArrowPowers")) {
				PlayerPrefs.SetInt("ArrowPowerActive",1);
				if (!ItemsByTime.isItemAvailable ("NumberArrowPowers")) {
					textArrow.text = "" + (int.Parse (textArrow.text) - 1);
				}
				palomitaFlechas.SetActive (true);
				selectedArrow = 0;
			}else{	
				// Same store setup as ComprarArrow: the shown prices and BuyMiniStore costs are
				// both 18 and 59, with power id 1.
				itemPower.sprite = arrowSpritePowers;
				costPower.text = "18";
				costPower2.text = "59";
				store.GetComponent<BuyMiniStore>().cost1 = 18;
				store.GetComponent<BuyMiniStore>().cost2 = 59;    
				store.GetComponent<BuyMiniStore>().power = 1;
                tittle.text = GameControll.instance.dataBase.getInGameText("r_bombsArrows");
				descripcion.text = GameControll.instance.dataBase.getInGameText("c_bombsArrow");
				store.gameObject.SetActive(true);
				store.ShowWindow();
			}
		}else{
			// Deselecting clears the flag and gives the label its one back, except for timed use,
			// where nothing was taken.
			PlayerPrefs.SetInt("ArrowPowerActive",0);
			if (!ItemsByTime.isItemAvailable ("NumberArrowPowers")) {
				textArrow.text = "" + (int.Parse (textArrow.text) + 1);
			}
			palomitaFlechas.SetActive (false);
			selectedArrow = 1;
		}
	}

	/// <summary>
	/// Same toggle as ActivarPowerArrow, for the box, writing BoxPowerActive. Its store offer is 25
	/// and 70 with power id 3.
	/// </summary>
	public void ActivarPowerBox(){
		int num =PlayerPrefs.GetInt("NumberBoxesPowers");
		if(selectedBox==1){
			if (num > 0 || ItemsByTime.isItemAvailable ("NumberBoxesPowers")) {
				PlayerPrefs.SetInt("BoxPowerActive",1);
				if (!ItemsByTime.isItemAvailable ("NumberBoxesPowers")) {
					textBox.text = "" + (int.Parse (textBox.text) - 1);
				}
				palomitaCajas.SetActive(true);
				selectedBox=0;
			}else{
				itemPower.sprite = boxSpriteShield;
				costPower.text = "25";
				costPower2.text = "70";
				store.GetComponent<BuyMiniStore>().cost1 = 25;
				store.GetComponent<BuyMiniStore>().cost2 = 70;  
				store.GetComponent<BuyMiniStore>().power = 3;
                tittle.text = GameControll.instance.dataBase.getInGameText("r_shield");
				descripcion.text = GameControll.instance.dataBase.getInGameText("c_shield");
				store.gameObject.SetActive(true);
				store.ShowWindow();
			}
		}else{
			PlayerPrefs.SetInt("BoxPowerActive",0);
			if (!ItemsByTime.isItemAvailable ("NumberBoxesPowers")) {
				textBox.text = "" + (int.Parse (textBox.text) + 1);
			}
			palomitaCajas.SetActive(false);
			selectedBox=1;
		}
	}

	/// <summary>
	/// Same toggle for the bomb, writing BombPowerActive, and every label change also requires
	/// textBomb to be assigned. Its store offer is 18 and 59 with power id 2.
	/// </summary>
	public void ActivarPowerBomb(){
		int num =PlayerPrefs.GetInt("NumberBombsPowers");
		if(selectedBomb==1){
			if (num > 0 || ItemsByTime.isItemAvailable ("NumberBombsPowers")) {
				PlayerPrefs.SetInt("BombPowerActive",1);
				if (!ItemsByTime.isItemAvailable ("NumberBombsPowers") && textBomb!=null) {
					textBomb.text = "" + (int.Parse (textBomb.text) - 1);
				}
				palomitaBomba.SetActive(true);
				selectedBomb=0;
			}else{
				itemPower.sprite = bombSpriteMoves;
				costPower.text = "18";
				costPower2.text = "59";
				store.GetComponent<BuyMiniStore>().cost1 = 18;
				store.GetComponent<BuyMiniStore>().cost2 = 59;    
				store.GetComponent<BuyMiniStore>().power = 2;
                tittle.text = GameControll.instance.dataBase.getInGameText("r_moves");
				descripcion.text = GameControll.instance.dataBase.getInGameText("c_moves");
				store.gameObject.SetActive(true);
				store.ShowWindow();
			}
		}else{
			PlayerPrefs.SetInt("BombPowerActive",0);
			if (!ItemsByTime.isItemAvailable ("NumberBombsPowers") && textBomb!=null ) {
				textBomb.text = "" + (int.Parse (textBomb.text) + 1);
			}
			palomitaBomba.SetActive(false);
			selectedBomb=1;
		}
	}

	/// <summary>
	/// Turns off each item whose PlayerPrefs flag is 1: it restores the label, hides the check mark
	/// and sets the selection field back to 1. Items already off are left alone, so a second call
	/// changes nothing more.
	/// </summary>
	public void disablePower () {
		if(PlayerPrefs.GetInt("ArrowPowerActive")==1){
			PlayerPrefs.SetInt("ArrowPowerActive",0);
			if (!ItemsByTime.isItemAvailable ("NumberArrowPowers")) {
				textArrow.text = ""+(int.Parse(textArrow.text)+1);
			}
			palomitaFlechas.SetActive(false);
			selectedArrow=1;
		}
		if(PlayerPrefs.GetInt("BoxPowerActive")==1){
			PlayerPrefs.SetInt("BoxPowerActive",0);
			if (!ItemsByTime.isItemAvailable ("NumberBoxesPowers")) {
				textBox.text = ""+(int.Parse(textBox.text)+1);
			}
			palomitaCajas.SetActive(false);
			selectedBox=1;
		}
		if(PlayerPrefs.GetInt("BombPowerActive")==1){
			PlayerPrefs.SetInt("BombPowerActive",0);
			if(textBomb!=null && !ItemsByTime.isItemAvailable ("NumberBombsPowers")){
				textBomb.text = ""+(int.Parse(textBomb.text)+1);
			}
			palomitaBomba.SetActive(false);
			selectedBomb=1;
		}
	}

	/// <summary>
	/// Opens the store for the arrow whatever its count, keeping the displayed prices and
	/// BuyMiniStore's cost1 and cost2 in step. ComprarBomba and ComprarCaja do the same for power
	/// ids 2 and 3.
	/// </summary>
	public void ComprarArrow(){
		itemPower.sprite = arrowSpritePowers;
		costPower.text = "18";
		costPower2.text = "59";
		store.GetComponent<BuyMiniStore>().cost1 = 18;
		store.GetComponent<BuyMiniStore>().cost2 = 59;    
		store.GetComponent<BuyMiniStore>().power = 1;
        tittle.text = GameControll.instance.dataBase.getInGameText("r_bombsArrows");
		descripcion.text = GameControll.instance.dataBase.getInGameText("c_bombsArrow");
		store.gameObject.SetActive(true);
		store.ShowWindow();
	}
	public void ComprarBomba(){
		itemPower.sprite = bombSpriteMoves;
		costPower.text = "18";
		costPower2.text = "59";
		store.GetComponent<BuyMiniStore>().cost1 = 18;
		store.GetComponent<BuyMiniStore>().cost2 = 59;    
		store.GetComponent<BuyMiniStore>().power = 2;
        tittle.text = GameControll.instance.dataBase.getInGameText("r_moves");
		descripcion.text = GameControll.instance.dataBase.getInGameText("c_moves");
		store.gameObject.SetActive(true);
		store.ShowWindow();
	}
	public void ComprarCaja(){
		itemPower.sprite = boxSpriteShield;
		costPower.text = "25";
		costPower2.text = "70";
		store.GetComponent<BuyMiniStore>().cost1 = 25;
		store.GetComponent<BuyMiniStore>().cost2 = 70;    
		store.GetComponent<BuyMiniStore>().power = 3;
        tittle.text = GameControll.instance.dataBase.getInGameText("r_shield");
		descripcion.text = GameControll.instance.dataBase.getInGameText("c_shield");
		store.gameObject.SetActive(true);
		store.ShowWindow();
	}
}
