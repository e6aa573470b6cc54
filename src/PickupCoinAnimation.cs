/*
 * Coin pickup that, when it is not a follower, closes its power-up effect, shows its trail and
 * shards and spawns a short burst of follower coins from its start position before travelling
 * itself. Followers are copies of the coinFollower prefab that fly to the same target and are
 * destroyed six seconds after spawning, and the last follower spawned also shows its trail and
 * shards. Sound comes from the shared sound controller when one exists, otherwise from the clip on
 * this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickupCoinAnimation : CurveAnimation
{

    public GameObject trail;
    public GameObject shards;

    [SerializeField] private GameObject powerUpFXGO;
    [SerializeField] AudioClip soundFX;

    [SerializeField] private bool isFollower = false;

    [SerializeField] private PickupCoinAnimation coinFollower;

    [SerializeField] private SpriteRenderer spriteRenderer;

    [SerializeField] private Sprite[] sprites;

    private ParticleSystem powerupfx;

    private CurveAnimation[] coins;

    [SerializeField] private int coinClamp = 15;


    public override void TravelToTarget()
    {
        // A coin with isFollower set skips this block, so followers whose prefab has it set spawn
        // no followers of their own.
        if(!isFollower)
        {
            powerUpFXGO.GetComponent<Animator>().SetTrigger("close");

            trail.SetActive(true);
            shards.SetActive(true);

            // Ten is first clamped to coinClamp, then amount - 1 coins spawn: nine with the
            // default clamp of 15.
            StartCoroutine(TravelFollowerCoinsCoroutine(10));
        }

        base.TravelToTarget();
    }

    public void GetPowerUpAnimation()
    {
        StartCoroutine(GetAnimationCoRoutine(finalPosGO.transform.position));
    }

    public void ChangeSprite(int index)
    {
        spriteRenderer.sprite = sprites[index];
    }

    public override void PlaySFX()
    {
        if (GameControll.instance.soundControll != null)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.starSounds[0], GameControll.instance.soundControll.transform.position, 1f);
        }
        else if(soundFX != null)
        {
            AudioSource.PlayClipAtPoint(soundFX, Camera.main.transform.position, 1f); 
        }
        
    }

    public void EnterPowerUpCoroutine()
    {
    }

    public void StopPSystem()
    {
        Component[] children = GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem system in children)
            system.Stop();
    }

    CurveAnimation SpawnCoin()
    {
        // The copy shares this coin's parent rather than being nested under it, and is placed at
        // this coin's start position.
        var newCoin = Instantiate(coinFollower, transform.parent);
        newCoin.gameObject.transform.position = startPos;
        newCoin.gameObject.SetActive(true);
        newCoin.finalPosGO = finalPosGO;
        newCoin.TriggerTravel();
        newCoin.Destroy(6f);

        return newCoin;
    }

    public void Destroy(float delay)
    {
        Destroy(this.gameObject, delay);
    }

    public IEnumerator TravelFollowerCoinsCoroutine(int amount)
    {
        if(amount > coinClamp)
        {
            amount = coinClamp;
        }

        coins = new CurveAnimation[amount];

        for (int i = 0; i < amount - 1; i++)
        {
            // The gap is 0.5 / coinClamp, about 0.033 s for 15, so nine followers take roughly 0.3
            // s in all.
            yield return new WaitForSeconds(.5f / coinClamp);
            coins[i] = SpawnCoin();

            
            if (i == (amount - 2))
            {
                    coins[i].gameObject.GetComponent<PickupCoinAnimation>().trail.SetActive(true);
                    coins[i].gameObject.GetComponent<PickupCoinAnimation>().shards.SetActive(true);
            }
        }
    }

    protected override void OnDisable()
    {
        // Hiding trail and shards on disable means a coin that is enabled again starts without
        // them.
        base.OnDisable();

        if (shards != null)
        {
            shards.SetActive(false);
        }
        if (trail != null)
        {
            trail.SetActive(false);
        }
    }
}
