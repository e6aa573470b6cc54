/*
 * Animates a single character object using DOTween and coroutines. Blinking runs on its own
 * coroutine, while every other behaviour runs as one tracked state coroutine that ChangeState
 * swaps. From Start, the state chain waits a random spell, then alternates punch rotations around
 * X and Y every ten seconds. Falling events from the parent WinCondition interrupt that chain with
 * a looping squash-and-stretch. The end-of-fall event plays a one-shot scale animation and then
 * returns to the shake cycle. The puff methods tween the object away and destroy it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class JumpAndPuff : MonoBehaviour {

    [Header("Fall Animation Properties")]
    [SerializeField] private AnimationCurve fallScaleYCurve;
    [SerializeField] private AnimationCurve fallScaleXCurve;
    [SerializeField] private Vector3 fallScaleMultiplier;

    [Header("End Fall Animation Properties")]
    [SerializeField] private AnimationCurve endFallScaleYCurve;
    [SerializeField] private AnimationCurve endFallScaleXCurve;
    [SerializeField] private Vector3 endFallScaleMultiplier;

    [Header("Final Animation Properties")]
    [SerializeField] private AnimationCurve translationZCurve;
    [SerializeField] private AnimationCurve translationXCurve;
    [SerializeField] private float zDistance = 10f;
    [SerializeField] private float XDistance = 1f;
    [SerializeField] private float jumpMaxHeight = 0.5f;
    [Space]
    [SerializeField] private AnimationCurve jumpCurve;
    [SerializeField] private float rotationMultiplier = 30f;
    [Space]
    [SerializeField] private AnimationCurve rotationCurve;
    [Space]
    [SerializeField] private AnimationCurve scaleYCurve;
    [SerializeField] private AnimationCurve scaleXCurve;
    [SerializeField] private Vector3 scaleMultiplier;


    [Header("Time Properties")]
    [SerializeField] private float idleDelay = 0.5f;

    [SerializeField] private float fallDuration = 2f;
    [SerializeField] private float endFallDuration = 2f;
    [SerializeField] private float finalDuration = 2f;

    [SerializeField] private Animator animator;
    /// <summary>
    /// Only the X of the starting local scale is kept, and every reset and scale animation builds a
    /// uniform vector from it.
    /// </summary>
    private float originalScale;
    private Vector3 originalRot;
    private Vector3 originalPos;
    private Vector3 originalLocalPos;

    private IEnumerator currentState;

    private WinCondition winCondition;
    private void Awake()
    {
        // This overwrites any Animator assigned in the Inspector with the one on this object.
        animator = this.GetComponent<Animator>();
        winCondition = GetComponentInParent<WinCondition>();
    }
    // Use this for initialization
    void Start ()
    {
        // These subscriptions need the WinCondition cached from the parent in Awake. OnDestroy
        // removes them again so the events stop reaching a destroyed object.
        winCondition.OnStartFalling += OnStartFall;
        winCondition.OnEndFalling += OnEndFall;

        originalLocalPos = this.transform.localPosition;
        originalScale = this.transform.localScale.x;
        // Blinking is started outside ChangeState, so later state switches, including
        // ChangeState(null), leave it running.
        StartCoroutine(blinkCoroutine());
        ChangeState(startShakeCoroutine());
    }

    IEnumerator blinkCoroutine()
    {
        while(true)
        {
            float delay = UnityEngine.Random.Range(3f, 8f);
            yield return new WaitForSeconds(delay);
            animator.SetTrigger("Blink");        
        }
    }

    void OnStartFall()
    {
        
        // LocalReset stops tweens and the current state first, so a shake or an earlier scale
        // animation can't fight this loop.
        LocalReset();
        Vector3 scl = Vector3.one * originalScale;
        // This loop never ends on its own; it runs until the end-fall event or another ChangeState
        // replaces it. Z scale stays at the original value because only x and y of scl are
        // written.
        ChangeState(PlayAnimation(fallDuration, t =>
         {
             scl.x = originalScale + fallScaleXCurve.Evaluate(t) * fallScaleMultiplier.x;
             scl.y = originalScale + fallScaleYCurve.Evaluate(t) * fallScaleMultiplier.y;
             transform.localScale = scl;
         } , true));
    }

    void OnEndFall()
    {
        
        Vector3 scl = Vector3.one * originalScale;
        // No reset happens here. After endFallDuration, control passes straight to
        // shakeCoroutineX, skipping the random initial wait.
        ChangeState(PlayAnimation(endFallDuration, t =>
        {
            scl.x = originalScale + endFallScaleXCurve.Evaluate(t) * endFallScaleMultiplier.x;
            scl.y = originalScale + endFallScaleYCurve.Evaluate(t) * endFallScaleMultiplier.y;
            transform.localScale = scl;
        }, false, shakeCoroutineX()));
    }

    private void OnDestroy()
    {
        winCondition.OnStartFalling -= OnStartFall;
        winCondition.OnEndFalling -= OnEndFall;
    }





    public void jumpAndPuff()
    {
        animator.SetTrigger("Escape");
        gameObject.GetComponent<Animator>().enabled =true;
        Destroy(this.gameObject, 2.5f);
    }
    
    public void jumpAndPuff(Vector3 positionToPuff)
    {
        // Move and shrink both run for 0.75 seconds with the same ease, and only the move carries
        // the callback that ends in destroyObject.
        transform.DOMove(positionToPuff, 0.75f).SetEase(Ease.OutQuad).OnComplete(destroyObject);
        transform.DOScale(0.15f, 0.75f).SetEase(Ease.OutQuad);
    }
    
    public void destroyObject()
    {
        ChangeState(null);
        GameControll.instance.soundControll.destroyBlockSound();
        Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlock, transform.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
        Destroy(this.gameObject);
    }

    public void vfxPrisoner()
    {
        // The sound is picked by exact GameObject name from prisonersIdle indexes 0 to 4; any
        // other name plays nothing.
        if (this.name.Equals("Bee"))
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.prisonersIdle[0], GameControll.instance.soundControll.transform.position, 0.5f);
        }
        else if (this.name.Equals("Bear"))
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.prisonersIdle[1], GameControll.instance.soundControll.transform.position, 0.5f);
        }
        else if (this.name.Equals("Fox"))
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.prisonersIdle[2], GameControll.instance.soundControll.transform.position, 0.5f);
        }
        else if (this.name.Equals("Rabit"))
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.prisonersIdle[3], GameControll.instance.soundControll.transform.position, 0.5f);
        }
        else if (this.name.Equals("Bird"))
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.prisonersIdle[4], GameControll.instance.soundControll.transform.position, 0.5f);
        }
    }
    // BASE SYSTEM

    private void ChangeState(IEnumerator newState)
    {
        // Only one state coroutine is tracked: the previous one is stopped before the new one
        // starts, and passing null just stops it.
        if (currentState != null)
            StopCoroutine(currentState);
        currentState = newState;
        if (newState != null)
            StartCoroutine(currentState);
    }

    IEnumerator startShakeCoroutine()
    {
        // The float is truncated, so a draw of 12.7 waits 12 seconds before shaking starts.
        int rand = (int)UnityEngine.Random.Range(10f, 16f);
        yield return new WaitForSeconds(rand);
        ChangeState(shakeCoroutineX());
    }

    IEnumerator shakeCoroutineY()
    {
        transform.DOPunchRotation(new Vector3(0f, 30f, 0f), 1f, 5, 0.3f);
        yield return new WaitForSeconds(10f);
        ChangeState(shakeCoroutineX());
    }

    IEnumerator shakeCoroutineX()
    {
        transform.DOPunchRotation(new Vector3(30f, 0f, 0f), 1f, 5, 0.3f);
        // Only the X shake plays the idle sound, so once the cycle runs it sounds every twenty
        // seconds.
        vfxPrisoner();
        yield return new WaitForSeconds(10f);
        ChangeState(shakeCoroutineY());
    }

    IEnumerator PlayAnimation(float duration, Action<float> callback, bool isLoop = false, IEnumerator nextState = null)
    {
        float t = 0;
        do
        {
            // With duration 2 at 60 frames per second, t steps by about 0.0083 and passes 1 after
            // roughly 120 frames, so the last callback can see t slightly above 1. With isLoop
            // set, the loop continues past 1 and never reaches nextState.
            t += Time.deltaTime / duration;
            callback(t);

            yield return null;

        } while (t < 1 || isLoop);

        if (nextState != null)
            ChangeState(nextState);
        yield break;
    }

    IEnumerator Idle(float delay, IEnumerator nextState)
    {
        yield return new WaitForSeconds(delay);
        ChangeState(nextState);
    }

    public void LocalReset()
    {
        transform.DOKill();
        ChangeState(null);
        transform.localPosition = originalLocalPos;
        // The rotation is forced to 90 degrees about X rather than restored from a stored value.
        transform.localRotation = Quaternion.Euler(Vector3.right * 90f);
        transform.localScale = Vector3.one * originalScale;
    }


    public void InstantiateReleaseParent(Transform parent)
    {
        GameObject g = new GameObject();
        g.transform.position = parent.position;
        g.transform.rotation = parent.rotation;
        // The new empty object copies the parent's world position and rotation, and SetParent
        // keeps this object's world pose, so only the hierarchy changes.
        transform.SetParent(g.transform);
    }
}
