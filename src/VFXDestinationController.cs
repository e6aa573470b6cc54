/*
 * Gives a destination object a scale pop: ScalePickup stores timing and curve and runs one scaling
 * coroutine at a time, stopping any earlier one. Scale is measured from the x scale cached at
 * Start, so repeated pops do not compound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VFXDestinationController : MonoBehaviour
{
    public AnimationCurve scaleCurve;

    public float timeScale;
    public float duration;

    IEnumerator currentState;

    float currentScale;
    
    void Start()
    {
        currentScale = transform.localScale.x;

        if (GetComponent<ChangeImage>() != null)
        {
            GetComponent<ChangeImage>().enabled = true;
        }
        
    }

    public void ScalePickup(float newTimeScale, float newDuration, AnimationCurve newScaleCurve)
    {
        timeScale = newTimeScale;
        duration = newDuration;
        scaleCurve = newScaleCurve;

        ChangeState(Scale());
    }

    IEnumerator Scale()
    {
        var t = 0f;
        while (t < 1f)
        {
            // Progress grows by timeScale / duration per second, e.g. 1 and 0.5 finish in about
            // half a second; the curve maps it to between 1x and 1.5x the cached scale.
            t += Time.deltaTime * timeScale / duration;
            transform.localScale = Vector3.Lerp(Vector3.one * currentScale, Vector3.one * currentScale * 1.5f, scaleCurve.Evaluate(t));
            yield return null;
        }
        // Removes only this component, leaving the object at its final scale.
        Destroy(this);
    }

    public void ChangeState(IEnumerator nextState)
    {
        if (currentState != null)
        {
            StopCoroutine(currentState);
        }

        currentState = nextState;
        StartCoroutine(currentState);
    }
}
