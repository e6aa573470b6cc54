/*
 * Handles the endless-mode button. With unlimited lives or at least one stored life, it charges
 * the active powers and starts endless mode through GameControll; otherwise it opens the lives
 * store window and its video ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadEndlessMode : MonoBehaviour
{
    public GameObject addBtn;
    public GameObject soundManager;
    public GameObject tabMenu;
    public GameObject tabBtn;
    public GameObject blockPanel;

    public LoadEndlessMode() { }

    void Start()
    {
    }

    public void ShowWindow()
    {
    }

    void Update()
    {

    }

    public void clickEndless()
    {
        if (PlayerPrefs.GetInt("Unlimited") == 1 || PlayerPrefs.GetInt("Lifes") > 0)
        {
            // A power is charged only when it is marked active and ItemsByTime reports its timed
            // availability off; each charged power loses one stored unit.
            if (!ItemsByTime.isItemAvailable("NumberArrowPowers") && PlayerPrefs.GetInt("ArrowPowerActive") == 1)
            {
                Debug.Log("POWER ACTIVE " + PlayerPrefs.GetInt("ArrowPowerActive") + " NUMBER " + PlayerPrefs.GetInt("NumberArrowPowers"));
                int number;
                number = PlayerPrefs.GetInt("NumberArrowPowers");
                number--;
                PlayerPrefs.SetInt("NumberArrowPowers", number);
            }

            if (!ItemsByTime.isItemAvailable("NumberBoxesPowers") && PlayerPrefs.GetInt("BoxPowerActive") == 1)
            {
                int number;
                number = PlayerPrefs.GetInt("NumberBoxesPowers");
                number--;
                PlayerPrefs.SetInt("NumberBoxesPowers", number);
            }

            if (!ItemsByTime.isItemAvailable("NumberBombsPowers") && PlayerPrefs.GetInt("BombPowerActive") == 1)
            {
                int number;
                number = PlayerPrefs.GetInt("NumberBombsPowers");
                number--;
                PlayerPrefs.SetInt("NumberBombsPowers", number);
            }
            // The endless flag is set in both branches and in closeWindow, so it ends up set
            // whether the mode starts or the store opens instead.
            PlayerPrefs.SetInt("endless", 1);
            GameControll.instance.loadEndlessMode();

        }
        else
        {
            PlayerPrefs.SetInt("endless", 1);
            addBtn.GetComponent<LifeShowGet>().ShowWindow();
            addBtn.GetComponent<LifeShowGet>().activeVideoAd();
            addBtn.GetComponent<BtnSocialActivation>().checkConnection();
            soundManager.GetComponent<MapSoundManager>().playSoundClick();
            tabMenu.GetComponent<ChangeOrder>().openWindowStoreLifes();
            // The store path opens the life window, its ad, the connection check, the click sound
            // and the lives tab in this order.
            tabBtn.GetComponent<OpenTab>().clickOpenTab2();
        }   
    }

    public void closeWindow()
    {
        blockPanel.SetActive(false);
        PlayerPrefs.SetInt("endless", 1);
    }
}
