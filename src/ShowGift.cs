using UnityEngine;
using UnityEngine.UI;

public class ShowGift : MonoBehaviour {

    public GameObject blockPanel;
    public GameObject gift;
    public GameObject Background;
    public Text Tittle;
    public Text ButonText;
    // Use this for initialization
    void Start () {
        Background.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void show()
    {
        iTween.ScaleTo(this.gift, new Vector3(1f, 1f, 1f), 0.7f);
        Background.SetActive(true);
        Tittle.text = GameControll.instance.dataBase.getInGameText("prizeUnlocked");
        ButonText.text = GameControll.instance.dataBase.getGUI_Text("recalamarReg");
    }

    // The claim of the box that PrograssSE showed: the first gift (10 stars) gives 25 coins, the second (15) 50, as
    // InfoSpecialEvent tells; once claimed, its box does not come back.
    public void claim()
    {
        int number = SqlQuery.getAllStarsSE() == 15 ? 2 : 1;
        PlayerPrefs.SetInt("Gift" + number + "Claimed", 1);
        PlayerPrefs.SetInt("coinsAux", PlayerPrefs.GetInt("coins"));
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 25 * number);
        GameObject.FindGameObjectWithTag("CoinsTxt").GetComponent<GetCoins>().addCoins(25 * number);   // the HUD's coins count up
        iTween.ScaleTo(this.gift, Vector3.zero, 0.7f);
        Background.SetActive(false);
        blockPanel.SetActive(false);
    }
}
