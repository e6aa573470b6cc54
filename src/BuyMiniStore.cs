/*
 * Spends coins from PlayerPrefs on one of three boosters, chosen by the power field, and refreshes
 * the visible counters. compra reads the pack size from its argument, deducts the price, adds the
 * units to the matching PlayerPrefs count and closes the window. With too few coins it closes this
 * window and related ones, then sends the player to a sale, the store or the HUD shop; offline it
 * shows a no-connection window instead. The window's own WindowAnimation is fetched in Awake, so
 * compra must run after Awake.
 */
using UnityEngine.UI;
using UnityEngine;

public class BuyMiniStore : MonoBehaviour
{
    [HideInInspector]
    public int cost;
    [HideInInspector]
    public int sumPower;
    public int cost1, cost2;
    public int power;
    public Text coins;
    public Text numArrow, numBox, numBomb;
    public Text numArrowEndless, numBoxEndless;
    public WindowAnimation noConnectionWin;
    public WindowAnimation levelReqsWindowAnimation;
    public GameObject showStore;
    public GameObject showOffer;
    public WindowAnimation endlessWindowAnimations;
    public GameObject EndlessPlayWinGameO;

    WindowAnimation miniStoreWindowAnimation;

    void Awake()
    {
        miniStoreWindowAnimation = GetComponent<WindowAnimation>();
    }

    public void compra(int typeofBuy)
    {
        var coinsBought = PlayerPrefs.GetInt("coins");
        // typeofBuy 1 buys one unit at cost1 and 2 buys three at cost2; other values keep the cost
        // and sumPower left by the previous call.
        if (typeofBuy == 1)
        {
            cost = cost1;
            sumPower = 1;
        }
        else
        {
            if (typeofBuy == 2)
            {
                cost = cost2;
                sumPower = 3;
            }
        }
        // For example, with 100 coins and a cost2 of 60, a typeofBuy of 2 leaves 40 coins and adds
        // 3 to the chosen booster.
        if (coinsBought >= cost)
        {
            coinsBought = coinsBought - cost;
            PlayerPrefs.SetInt("coins", coinsBought);
            coins.text = "" + coinsBought; 
            Debug.Log("NUM POWER " + power + " COST " + cost);
            int num = 0;
            // power 1 maps to arrows, 3 to boxes and 2 to bombs; only arrows and boxes also update
            // an endless-mode counter when one is assigned.
            if (power == 1)
            {
                num = PlayerPrefs.GetInt("NumberArrowPowers");
                num = num + sumPower;
                PlayerPrefs.SetInt("NumberArrowPowers", num);
                numArrow.text = "" + num;
                if (numArrowEndless != null) //When I buy to continue feverishMode
                {
                    numArrowEndless.text = "" + num;
                }

                //Google analytics
                GameControll.instance.GA_extraBooster(cost, "ARROW_X"+sumPower);
            }
            else
           if (power == 3)
            {
                num = PlayerPrefs.GetInt("NumberBoxesPowers");
                num = num + sumPower;
                PlayerPrefs.SetInt("NumberBoxesPowers", num);
                numBox.text = "" + num;

                if (numBoxEndless != null) //When I buy to continue feverishMode
                {
                    numBoxEndless.text = "" + num;
                }

                //Google analytics
                GameControll.instance.GA_extraBooster(cost, "FIREWORK_X" + sumPower);
            }
            else
           if (power == 2)
            {
                num = PlayerPrefs.GetInt("NumberBombsPowers");
                num = num + sumPower;
                PlayerPrefs.SetInt("NumberBombsPowers", num);
                numBomb.text = "" + num;

                //Google analytics
                GameControll.instance.GA_extraBooster(cost, "BOMB_X" + sumPower);
            }
            miniStoreWindowAnimation.HideWindow();
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                
                miniStoreWindowAnimation.HideWindow();
                // levelReqsWindowAnimation must be assigned here; it is hidden only while still
                // open.
                if(!levelReqsWindowAnimation.IsClosed)
                {
                    levelReqsWindowAnimation.HideWindow();
                }
                // When the endless-mode window is open, it is closed and that mode's power
                // activation is switched off before the store is shown.
                if (endlessWindowAnimations != null && EndlessPlayWinGameO != null && !endlessWindowAnimations.IsClosed) //Is on EndlessMode
                {
                    endlessWindowAnimations.HideWindow();
                    EndlessPlayWinGameO.GetComponent<PowerUpActivation>().disablePower();
                }

                if (showOffer != null && GameControll.instance.isValidFlashSale())
                {
                    //I have a FlasSale
                    showOffer.GetComponent<WindowAnimation>().ShowWindow();
                }
                else if (showStore.GetComponent<ShowNewStore>() != null)
                {
                    showStore.GetComponent<ShowNewStore>().ShowWindow();
                }
                else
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
