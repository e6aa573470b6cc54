/*
 * Opens a gift info panel that shows one of two gift variants, each with its description text and
 * coin count.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoSpecialEvent : MonoBehaviour
{
    public GameObject GiftsPanel;
    public Text DesText;
    public Text CoinsText;
    public GameObject[] GifsIcons;
    public GameObject[] RewardsIcons;
    public GameObject[] HowManyTest;
    
    /// <summary>
    /// Hides every entry first, then shows index 0 for gift 0 and index 1 for any other value.
    /// RewardsIcons and HowManyTest need at least as many entries as GifsIcons.
    /// </summary>
    public void ShowInfoWindow(int numberOfGift)
    {
        for (int i = 0; i < GifsIcons.Length; i++)
        {
            GifsIcons[i].SetActive(false);
            RewardsIcons[i].SetActive(false);
            HowManyTest[i].SetActive(false);
        }

        if (numberOfGift == 0)
        {
            DesText.text = GameControll.instance.dataBase.getInGameText("collect_A");
            GifsIcons[0].SetActive(true);
            RewardsIcons[0].SetActive(true);
            HowManyTest[0].SetActive(true);
            // The coin labels are fixed strings, not read from the database.
            CoinsText.text = "X25";
        }
        else
        {
            DesText.text = DesText.text = GameControll.instance.dataBase.getInGameText("collect_B");
            RewardsIcons[1].SetActive(true);
            GifsIcons[1].SetActive(true);
            HowManyTest[1].SetActive(true);
            CoinsText.text = "X50";
        }

        GiftsPanel.SetActive(true);
    }

    public void CloseInfoWindow()
    {
        GiftsPanel.SetActive(false);
    }
}
