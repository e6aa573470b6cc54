/*
 * Context-menu test actions for map reward effects: showing the heart or the lead coin, and
 * sending the lead coin off while a coroutine spawns follower coins one after another. Followers
 * are parented to this object and all aim at the coin destination object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapGUIVFXController : MonoBehaviour
{
    [SerializeField] private PickupHeartAnimation heartGO;

    [SerializeField] private CurveAnimation coinPrefab;
    [SerializeField] private CurveAnimation coinFollower;

    [SerializeField] VFXDestinationController coinFinalPos;

    private CurveAnimation[] coins;

    [Header("Test")]
    public int coinAmount = 15;

    // Start is called before the first frame update
    void Start()
    {

    }

    [ContextMenu("Spawn Heart")]
    public void SpawnHeart()
    {
        heartGO.gameObject.SetActive(true);
    }

    [ContextMenu("Spawn Coins")]
    private void ActivateCoin()
    {
        coinPrefab.gameObject.SetActive(true);
    }

    [ContextMenu("PutAway")]
    public void PutAway()
    {
    }

    [ContextMenu("Travel Coins")]
    public void TravelCoinsTest()
    {
        coinPrefab.TriggerTravel();
        StartCoroutine(TravelFollowerCoinsCoroutine(coinAmount));
    }

    /// <summary>
    /// Each follower gets its finalPosGO pointed at the destination controller's GameObject before
    /// its travel is triggered.
    /// </summary>
    CurveAnimation SpawnCoin()
    {
        var newCoin = Instantiate(coinFollower, transform);
        newCoin.finalPosGO = coinFinalPos.gameObject;
        
        return newCoin;
    }

    public void Destroy()
    {

    }

    public IEnumerator TravelFollowerCoinsCoroutine(int amount)
    {
        coins = new CurveAnimation[amount];

        // Runs amount - 1 times, so 15 spawns 14 followers; the one at index amount - 2 is the
        // last spawned and gets its trail and shards turned on.
        for (int i = 0; i < amount - 1; i++)
        {
            // The gap between spawns is half a second divided by coinAmount, about 0.033 s for 15.
            yield return new WaitForSeconds(.5f / coinAmount);
            coins[i] = SpawnCoin();
            coins[i].TriggerTravel();

            if (i == (amount - 2))
            {
                print("last coin");
                coins[i].gameObject.GetComponent<PickupCoinAnimation>().trail.SetActive(true);
                coins[i].gameObject.GetComponent<PickupCoinAnimation>().shards.SetActive(true);

            }
        }
    }
}
