/*
 * Lays out and tints the store's three tab buttons: promo, pack and coins. activateBtns reads the
 * PlayerPrefs "promo" flag. When it equals 1, pack and coins shrink to 220 wide beside the promo
 * button; otherwise they widen to 335 and pack is drawn as the selected tab. The click methods
 * mark the pressed tab with a white normal color and give the other two the shared tint. Start and
 * starBtns both run the layout, then ask the SectionSelection on the same GameObject to show the
 * matching panels, which keeps the buttons and panels in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnsActivation : MonoBehaviour {

	public Button btnPromo;
	public Button btnPack;
	public Button btnCoins;

	/// <summary>
	/// Copied from the public button fields in Start and starBtns; activateBtns reads the promo
	/// button's position and size from them.
	/// </summary>
	private Button auxPromo;
	private Button auxPack;
	private Button auxCoins;

	// Use this for initialization
	void Start () {

		auxPromo = btnPromo;
		auxPack = btnPack;
		auxCoins = btnCoins;


		activateBtns();
		GetComponent<SectionSelection>().activateSections();
	}

	/// <summary>
	/// Repeats the Start setup so the layout can be rebuilt after the promo flag changes. It needs
	/// a SectionSelection on this GameObject, because GetComponent returns null otherwise.
	/// </summary>
	public void starBtns(){
		auxPromo = btnPromo;
		auxPack = btnPack;
		auxCoins = btnCoins;
		activateBtns();
		GetComponent<SectionSelection>().activateSections();
	}
	
	// Update is called once per frame
	void Update () {

	}
 
	
	public void activateBtns(){

			// A missing key leads to the same two-tab layout as any stored value other than 1.
			if(PlayerPrefs.HasKey("promo")){
					
					Debug.Log("Promo Player "+PlayerPrefs.GetInt("promo"));

					if(PlayerPrefs.GetInt("promo") == 1){

						btnPromo.transform.localPosition = auxPromo.transform.localPosition;
						btnPromo.transform.GetComponent<RectTransform>().sizeDelta = auxPromo.transform.GetComponent<RectTransform>().sizeDelta;
						// Three-tab layout: pack and coins are each 220 wide, placed at x 7 and x
						// 228, and keep their current y and height.
						btnPack.transform.localPosition = new Vector2(7f,btnPack.transform.localPosition.y);
						btnPack.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(220f,btnPack.transform.GetComponent<RectTransform>().sizeDelta.y);
							// ColorBlock is a struct, so it is copied, changed and assigned back;
							// setting btnPack.colors.normalColor directly would not compile.
							ColorBlock cb = btnPack.colors;
							cb.normalColor = new Color (171f/255f, 208f/255f, 219f/255f, 255f/255f);
							btnPack.colors = cb;	
						btnCoins.transform.localPosition = new Vector2(228f,btnCoins.transform.localPosition.y);
						btnCoins.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(220f,btnCoins.transform.GetComponent<RectTransform>().sizeDelta.y);
							cb = btnCoins.colors;
							cb.normalColor = new Color (171f/255f, 208f/255f, 219f/255f);
							btnCoins.colors = cb;
					}else{
						Debug.Log("HIDE BUTTON PROMO");
						// Two-tab layout: pack and coins widen to 335 at x -163 and x 170, and
						// pack turns white as the selected tab while coins keeps the tint.
						btnPack.enabled = true;			
						btnPack.transform.localPosition = new Vector2(-163f,btnPack.transform.localPosition.y);
						btnPack.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(335f,btnPack.transform.GetComponent<RectTransform>().sizeDelta.y);

							ColorBlock cb = btnPack.colors;
							cb.normalColor = new Color (1f, 1f, 1f,255f/255f);
							btnPack.colors = cb;
						btnCoins.transform.localPosition = new Vector2(170f,btnCoins.transform.localPosition.y);
						btnCoins.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(335f,btnCoins.transform.GetComponent<RectTransform>().sizeDelta.y);

							cb = btnCoins.colors;
							cb.normalColor =  new Color (171f/255f, 208f/255f, 219f/255f);
							btnCoins.colors = cb;
					}
			}else{
				Debug.Log("HIDE BUTTON PROMO");
				btnPack.enabled = true;			
				btnPack.transform.localPosition = new Vector2(-163f,btnPack.transform.localPosition.y);
				btnPack.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(335f,btnPack.transform.GetComponent<RectTransform>().sizeDelta.y);
					ColorBlock cb = btnPack.colors;
					cb.normalColor = new Color (1f, 1f, 1f,255f/255f);
					btnPack.colors = cb;
				btnCoins.transform.localPosition = new Vector2(170f,btnCoins.transform.localPosition.y);
				btnCoins.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(335f,btnCoins.transform.GetComponent<RectTransform>().sizeDelta.y);
					cb = btnCoins.colors;
					cb.normalColor =  new Color (171f/255f, 208f/255f, 219f/255f);
					btnCoins.colors = cb;

			}	

		

	}
	
	public void fillPromo(){
		
	}

	/// <summary>
	/// Exactly one tab shows white as selected and the other two take the tint. clickPack and
	/// clickCoins follow the same pattern for their own button.
	/// </summary>
	public void clickPromo(){
		ColorBlock cb = new ColorBlock();
		cb = btnPack.colors;
		cb.normalColor = new Color (171f/255f, 208f/255f, 219f/255f);
		btnPack.colors = cb;
		
		cb = btnCoins.colors;
		cb.normalColor = new Color (171f/255f, 208f/255f, 219f/255f);
		btnCoins.colors = cb;
		
		cb = btnPromo.colors;
		cb.normalColor = new Color(1f,1f,1f);
		btnPromo.colors = cb;	
	}
	
	public void clickPack(){
		ColorBlock cb = new ColorBlock();
		cb = btnPromo.colors;
		cb.normalColor = new Color (171f/255f, 208f/255f, 219f/255f);
		btnPromo.colors = cb;
		
		cb = btnCoins.colors;
		cb.normalColor = new Color (171f/255f, 208f/255f, 219f/255f);
		btnCoins.colors = cb;
		
		cb = btnPack.colors;
		cb.normalColor = new Color(1f,1f,1f);
		btnPack.colors = cb;
	}
	
	public void clickCoins(){
		ColorBlock cb = new ColorBlock();
		cb = btnPromo.colors;
		cb.normalColor = new Color (171f/255f, 208f/255f, 219f/255f);
		btnPromo.colors = cb;
		
		cb = btnPack.colors;
		cb.normalColor = new Color (171f/255f, 208f/255f, 219f/255f);
		btnPack.colors = cb;
		
		cb = btnCoins.colors;
		cb.normalColor =new Color(1f,1f,1f);
		btnCoins.colors = cb;
	}
}
