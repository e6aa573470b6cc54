/*
 * The "DeepLink" window of the map's window stack: the coins of a gift link. GameControll's
 * onAppOpenAttribution stores the link's id in "recompensaLink" (or "none" / "expired") and its coins
 * in "recompensaLinkCoins". On the map, a valid link that has not been claimed yet puts the window in
 * the stack; ShowWindow takes the window's turn in the stack, and when such a link is waiting, it adds
 * its coins, marks the link id as claimed (the id is the PlayerPrefs key, as ShowCanjeador marks the
 * expired one) and shows the window (its own, or the one under it).
 */
using UnityEngine;

public class ClaimCoins : MonoBehaviour
{
    // a link that waits for its coins puts the window in the map's queue
    void Start()
    {
        if (Waiting())
        {
            StackSQL.YesAvailable("DeepLink");
        }
    }

    bool Waiting()
    {
        string link = PlayerPrefs.GetString("recompensaLink");
        return !(link == string.Empty || link == "none" || link == "expired" || PlayerPrefs.GetString(link) == "ok");
    }

    public void ShowWindow()
    {
        StackSQL.NoAvailable("DeepLink");

        if (!Waiting())
        {
            return;
        }
        string link = PlayerPrefs.GetString("recompensaLink");

        int coins = PlayerPrefs.GetInt("recompensaLinkCoins");
        PlayerPrefs.SetInt("coinsAux", PlayerPrefs.GetInt("coins"));
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + coins);
        PlayerPrefs.SetString(link, "ok");

        // the coins on the map's HUD, as GameControll finds them, count up from the ones before
        GameObject hudCoins = GameObject.FindGameObjectWithTag("CoinsTxt");
        if (hudCoins != null)
        {
            hudCoins.GetComponent<GetCoins>().addCoins(coins);
        }

        WindowAnimation windowAnimation = GetComponentInChildren<WindowAnimation>(true);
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
