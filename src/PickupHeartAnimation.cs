/*
 * Heart pickup that travels to its target with trail and shards shown, and at the end of the
 * collect animation marks the roulette button as premium; collecting can also promote a medal
 * rank. PutAway slides the title, subtitle and then the heart itself out through "Travel" animator
 * triggers, and the two-delay overload wraps that in a wait before and a deactivation after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickupHeartAnimation : CurveAnimation
{
    public GameObject powerUpFXGO;
    public GameObject trail;
    public GameObject shards;
    public GameObject BackgroundPanel;

    public MedalController medalController;

    [SerializeField] Animator titleAnimator;
    [SerializeField] Animator subtitleAnimator;

    [SerializeField] RouletteButtonController rouletteButtonController;

    Animator goAnimator;

    private ParticleSystem powerupfx;

    [SerializeField] private bool hasText = true;
    protected override void Awake()
    {
        base.Awake();
    }
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // goAnimator is only assigned here, so PutAway needs Start to have run first.
        goAnimator = gameObject.GetComponent<Animator>();

    }

    protected override void OnDisable()
    {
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

    public override void TravelToTarget()
    {
        powerUpFXGO.GetComponent<Animator>().SetTrigger("close");

        if (trail != null)
        {
            trail.SetActive(true);
        }
        if (shards != null)
        {
            shards.SetActive(true);
        }

        base.TravelToTarget();
    }

    public void GetPowerUpAnimation()
    {
        
        StartCoroutine(GetAnimationCoRoutine(finalPosGO.transform.position));
        // The field only acts as a switch; the rank is promoted on the MedalController component
        // found on finalPosGO.
        if(medalController != null)
        {
            finalPosGO.GetComponent<MedalController>().PromoteRank();
        }
    }

    public override void PlaySFX()
    {
        if (GameControll.instance.soundControll != null)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.starSounds[0], GameControll.instance.soundControll.transform.position, 1f);
        }
    }

    public void EnterPowerUpCoroutine()
    {
        powerUpFXGO.SetActive(true);
    }

    public void StopPSystem()
    {
        Component[] children = GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem system in children)
            system.Stop();
    }

    [ContextMenu("PutAway")]
    public void PutAway()
    {
        if(BackgroundPanel != null)
        {
            BackgroundPanel.SetActive(false);
        }
        StartCoroutine(PutAwayCoroutine());
    }

    IEnumerator PutAwayCoroutine()
    {
        
        
        // With hasText the title and subtitle get a one-second head start before the heart's own
        // trigger; without it the heart moves at once.
        if (hasText)
        {
            if (titleAnimator != null)
            {
                titleAnimator.SetTrigger("Travel");
            }
            
            if (subtitleAnimator != null)
            {
                subtitleAnimator.SetTrigger("Travel");
            }

            yield return new WaitForSeconds(1f);
        }
        goAnimator.SetTrigger("Travel");

    }
    
    public void PutAway(float beforeDelay, float afterDelay)
    {
        StartCoroutine(PutAwayCoroutine(beforeDelay,afterDelay));
    }

    protected override IEnumerator GetAnimationCoRoutine(Vector3 targetPos, bool destroySystem = true)
    {
        // Waits for the whole base collect coroutine to finish before flagging the roulette button
        // as premium.
        yield return StartCoroutine(base.GetAnimationCoRoutine(targetPos, destroySystem));

        if (rouletteButtonController != null)
        {
            rouletteButtonController.IsPremium = true;
        }
    }

    IEnumerator PutAwayCoroutine(float beforeDelay, float afterDelay)
    {
        
        yield return new WaitForSeconds(beforeDelay);

        // PutAway starts its own coroutine and returns at once, so afterDelay is counted from the
        // start of the put-away, not its end.
        PutAway();

        yield return new WaitForSeconds(afterDelay);

        // Deactivating stops every coroutine on this object, so with hasText and an afterDelay
        // under one second the heart's own "Travel" trigger is never set.
        gameObject.SetActive(false);
        
    }
}
