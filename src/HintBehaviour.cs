/*
 * Fades a row of paw sprites in one after another, then repeats. Each paw's delay grows from the
 * low to the high end of delayBetweenPawsRange. The paw's alpha curve is scaled by alphaIntensity
 * at that delay's position in the range. After loopDuration the sequence restarts through Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintBehaviour : MonoBehaviour
{
    [Header("Paws")]
    [SerializeField] AnimationCurve alphaOverTime;
    [SerializeField] AnimationCurve alphaIntensity;

    [SerializeField] Vector2 delayBetweenPawsRange;

    [SerializeField] float pawDuration;

    [Header("Loop System")]
    [SerializeField] float loopDuration = 30f;

    float betweenSteps;
    float delayBetweenPaws;

    SpriteRenderer[] pawsSpriteRenderers;

    IEnumerator currentSequence;

    private void Awake()
    {
        pawsSpriteRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    // Use this for initialization
    [ContextMenu("Start")]
    void Start()
    {
        // With range (0.5, 1.5) and 4 paws, betweenSteps is 0.25 and the delays are 0.5, 0.75, 1.0
        // and 1.25.
        var deltaDelay = delayBetweenPawsRange.y - delayBetweenPawsRange.x;
        betweenSteps = deltaDelay / pawsSpriteRenderers.Length;

        // Resetting here makes each loop start again from the shortest delay.
        delayBetweenPaws = delayBetweenPawsRange.x;

        StartSequence();
    }

    IEnumerator StepedSequence()
    {
        for (int i = 0; i < pawsSpriteRenderers.Length; i++)
        {
            yield return new WaitForSeconds(delayBetweenPaws);
            // Each fade runs as its own coroutine, so paws overlap instead of waiting for the
            // previous fade.
            StartCoroutine(AlphaByCurve(i,delayBetweenPaws));

            delayBetweenPaws += betweenSteps;
        }

        yield return new WaitForSeconds(loopDuration);

        // Start recomputes the delays and replaces currentSequence with a fresh run of this
        // routine.
        Start();
    }

    IEnumerator AlphaByCurve(int index, float currentDelay)
    {
        var t = 0f;

        var anim = pawsSpriteRenderers[index].GetComponent<Animator>();
        anim.enabled = true;

        var col = pawsSpriteRenderers[index].color;

        do
        {
            t += Time.deltaTime / pawDuration;

            col.a = alphaOverTime.Evaluate(t);
            // The four delays above map to 0, 0.25, 0.5 and 0.75 on the intensity curve.
            col.a *= alphaIntensity.Evaluate(Mathf.InverseLerp(delayBetweenPawsRange.x, delayBetweenPawsRange.y, currentDelay));

            pawsSpriteRenderers[index].color = col;

            yield return null;
        } while (t < 1);

        // The trigger is set just before the animator is disabled, so it applies when the next
        // sequence enables it again.
        anim.SetTrigger("Restart");
        anim.enabled = false;
    }

    void StartSequence()
    {
        if(currentSequence != null)
        {
            StopCoroutine(currentSequence);
        }

        currentSequence = StepedSequence();
        StartCoroutine(currentSequence);
    }
}
