/*
 * Shows and orders the store panels. The promo panel and its button appear only when PlayerPrefs
 * "promo" equals 1. Selecting a tab moves its panel last among its siblings, so it draws on top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SectionSelection : MonoBehaviour {

	public GameObject Promos;
	public GameObject Pack;
	public GameObject Coins;

	public GameObject btnPromo;
	public GameObject contentPromo;
	public List<GameObject> contentPromos;
	public ScrollRect scr;

	// Use this for initialization
	void Start () {
		activateSections();
	}
	
	public void activateSections(){

		

		if(PlayerPrefs.HasKey("promo")){
			if(PlayerPrefs.GetInt("promo") == 1){

			Promos.SetActive(true);
			btnPromo.SetActive(true);				
			Promos.transform.SetAsLastSibling();
			
		}else{
			// Without the promo flag, Pack becomes the front panel, matching the two-tab layout in
			// BtnsActivation.
			Promos.SetActive(false);
			btnPromo.SetActive(false);
			Pack.transform.SetAsLastSibling();
		}
		}else{
			Promos.SetActive(false);
			btnPromo.SetActive(false);
			Pack.transform.SetAsLastSibling();
		}
		
		
		
		
	}
	
	public void dissablePromoSect(){
		Promos.SetActive(false);
		btnPromo.SetActive(false);
		Pack.transform.SetAsLastSibling();
	}
	public void resetPromo(){
		
	}
	// Update is called once per frame
	void Update () {
		
	}

	public void selectPromo(){
		Promos.transform.SetAsLastSibling();
	}
	public void selectPack(){
		Pack.transform.SetAsLastSibling();
	}
	public void selectCoins(){
		Coins.transform.SetAsLastSibling();
	}

	/// <summary>
	/// Moves every listed promo object under contentPromo; an empty list does nothing.
	/// </summary>
	public void createPromo(){
		if(contentPromos.Count > 0){
			for (int i = 0; i < contentPromos.Count; i++)
			{
				contentPromos[i].transform.SetParent(contentPromo.transform);
			}
		}
	}	
}
