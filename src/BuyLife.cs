/*
 * Buys a set of lives for 25 coins when the player has fewer than 5 stored lives and no unlimited
 * flag, then updates the coin text, the lives director and both purchase buttons. When coins run
 * short it sends the player elsewhere. With a network connection it closes the lives window and
 * opens a flash sale, the new store or the HUD shop, whichever is available first. Offline it
 * shows the no-connection window. LifeWindowController has to be assigned before click runs.
 */
using UnityEngine.UI;
using UnityEngine;
public class BuyLife : MonoBehaviour {

    public GameObject lifesDirector;
    public Text money;
    public GameObject btnOpenStore;
    public WindowAnimation noConnectionWin;
    public Button videoBtn;
    public Button buyBtn;
    public GameObject showOffer; //This is for the sale option

    private LifeShowGet lifeWindowController;
    public LifeShowGet LifeWindowController
    {
        set
        {
            lifeWindowController = value;
        }
    }

    private int numLifes;
    [SerializeField]
    private GameObject vFX;

    public void click()
    {
        int prevLifesBought = PlayerPrefs.GetInt("Lifes");
        // If the player already has 5 or more lives, or Unlimited is 1, click does nothing.
        if (prevLifesBought < 5 && PlayerPrefs.GetInt("Unlimited") != 1)
        {
            var coinsBought = PlayerPrefs.GetInt("coins");
            if (coinsBought >= 25)
            {
                coinsBought = coinsBought - 25;
                PlayerPrefs.SetInt("coins", coinsBought);
                money.text = "" + coinsBought;
                // The tagged object found in the scene replaces the inspector reference; if none
                // exists, the assigned lifesDirector is used.
                if (GameObject.FindGameObjectWithTag("LifesDirector"))
                {
                    lifesDirector = GameObject.FindGameObjectWithTag("LifesDirector");
                }
                vFX.SetActive(true);
                lifesDirector.GetComponent<TakeTime>().GiveASet();
                // Both buttons are made non-interactive and their labels dimmed to half alpha, so
                // neither can be pressed again from this window.
                videoBtn.interactable = false;
                var tempText = videoBtn.GetComponentInChildren<Text>(true);
                var textColor = tempText.color;
                textColor.a = 0.5f;
                tempText.color = textColor;
                buyBtn.interactable = false;
                tempText = buyBtn.GetComponentInChildren<Text>(true);
                textColor = tempText.color;
                textColor.a = 0.5f;
                tempText.color = textColor;

                //Increase achivement of buy lives
                GameControll.instance.dataBase.achivementBuyLives();

                //Google analytics
                GameControll.instance.GA_lifesPurchase(false, SqlQuery.getMaxLevel());
                lifeWindowController.LifesWindowAnimation.HideWindow();
            }
            else
            {
                // Any reachability other than NotReachable counts as online.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    lifeWindowController.LifesWindowAnimation.HideWindow();
                    if (showOffer != null && GameControll.instance.isValidFlashSale())
                    {
                        //I have a FlasSale
                        showOffer.GetComponent<WindowAnimation>().ShowWindow();
                    }
                     else if (btnOpenStore.GetComponent<ShowNewStore>() != null)
                    {
                        btnOpenStore.GetComponent<ShowNewStore>().ShowWindow();
                    }else
                      if (GameControll.instance.cameraControll != null)
                    {
                        GameControll.instance.cameraControll.gameHuds.requestShop();
                    }
                }
                else
                {
                    noConnectionWin.ShowWindow();
                }
            }
        }
    }
}
