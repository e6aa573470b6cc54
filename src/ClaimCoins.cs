/*
 * The "DeepLink" window of the map's window stack: the coins of a gift link. GameControll's
 * onAppOpenAttribution stores the link's id in "recompensaLink" (or "none" / "expired") and its coins
 * in "recompensaLinkCoins". ShowWindow takes the window's turn in the stack, and when a valid link is
 * waiting that has not been claimed yet, it adds its coins, marks the link id as claimed (the id is
 * the PlayerPrefs key, as ShowCanjeador marks the expired one) and shows the window.
 */
using UnityEngine;

public class ClaimCoins : MonoBehaviour
{
    public void ShowWindow()
    {
        StackSQL.NoAvailable("DeepLink");

        string link = PlayerPrefs.GetString("recompensaLink");
        if (link == string.Empty || link == "none" || link == "expired" || PlayerPrefs.GetString(link) == "ok")
        {
            return;
        }

        int coins = PlayerPrefs.GetInt("recompensaLinkCoins");
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + coins);
        PlayerPrefs.SetString(link, "ok");

        if (GetCoins._instance != null)
        {
            GetCoins._instance.resetText();
        }

        WindowAnimation windowAnimation = GetComponent<WindowAnimation>();
        if (windowAnimation != null)
        {
            windowAnimation.ShowWindow();
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
