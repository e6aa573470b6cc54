/*
 * Forwards a promotional in-app purchase to the SellItemIAP_Promo component on store, passing
 * item, cant and coins before calling its sell, then runs onCloseFlashOffer.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ProductData : MonoBehaviour {

	public string item;
	public string itemiOS;
	public float price;
	public float priceDLS;
	public int cant;
	public Text costo;
	public GameObject store;
	public Text coins;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void sell(){
		store.GetComponent<SellItemIAP_Promo>().setItem(item);
		store.GetComponent<SellItemIAP_Promo>().setCant(cant);
		store.GetComponent<SellItemIAP_Promo>().setCoins(coins);
		store.GetComponent<SellItemIAP_Promo>().sell();
		onCloseFlashOffer ();
	}

	public void onCloseFlashOffer () {
		// Only the object named "SpecialOffer" records the flash sale and hides the shop, and the
		// shop is hidden only when a camera controller exists.
		if (gameObject.name == "SpecialOffer") {
			GameControll.instance.saveFlashSale ();
			if (GameControll.instance.cameraControll != null) {
				GameControll.instance.cameraControll.gameHuds.hideShop ();
			}
		}
	}
}
