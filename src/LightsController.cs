/*
 * Collects every LightBehaviour below it, inactive ones included, and runs one looping light
 * pattern at a time. ChangeState stops the previous pattern before starting a new one. Each
 * pattern restarts itself through ChangeState at the end of a pass, so it repeats until it is
 * replaced or stopped.
 */
using UnityEngine;
using System.Collections;

public class LightsController : MonoBehaviour
{
    public LightBehaviour[] lights;

    public Sprite[] colorSprites;

    IEnumerator currentState;

    [SerializeField]
    bool startWithEffect;

    bool alternate;

    void Awake()
    {
        lights = GetComponentsInChildren<LightBehaviour>(true);
    }

    void Start()
    {
        if (startWithEffect)
        {
            BlinkAlternate();
        }

    }

    void OnEnable()
    {
        for (int x = 0; x < lights.Length; x++)
        {
            lights[x].ResetAll();
        }
    }

    public void TurnLights(bool on)
    {
        foreach (LightBehaviour light in lights)
        {
            light.gameObject.SetActive(on);
        }


    }

    public void InterruptAll()
    {
        StopAllCoroutines();
    }

    void ChangeState(IEnumerator newState)
    {
        if (currentState != null)
        {
            StopCoroutine(currentState);
        }

        currentState = newState;

        if (newState != null)
        {
            StartCoroutine(currentState);
        }
    }

    public void BlinkRow()
    {
        ChangeState(InstantBlinkRow());
    }

    public void BlinkAlternate()
    {
        // Even lights start on sprite 0 and odd lights on sprite 2, which needs at least three
        // sprites.
        for (int x = 0; x < lights.Length; x += 2)
        {
            lights[x].ResetAll();
        }

        for (int x = 1; x < lights.Length; x += 2)
        {
            lights[x].ResetAll(2);
        }

        ChangeState(InstantBlinkAlternate());
    }

    /// <summary>
    /// Even lights follow alternate and odd lights follow its opposite. Turning a light off
    /// advances its sprite, so each light changes colour every second pass.
    /// </summary>
    IEnumerator InstantBlinkAlternate(float delay = 0.5f)
    {
        for (int x = 0; x < lights.Length; x += 2)
        {
            lights[x].InstantTurn(alternate);
        }

        for (int x = 1; x < lights.Length; x += 2)
        {
            lights[x].InstantTurn(!alternate);
        }

        yield return new WaitForSeconds(delay);

        alternate = !alternate;

        ChangeState(InstantBlinkAlternate());
    }

    /// <summary>
    /// Turns the lights off and back on one by one, 0.07 s apart, so ten lights take 0.7 s per
    /// pass.
    /// </summary>
    IEnumerator InstantBlinkRow()
    {
        for (int x = 0; x < lights.Length; x++)
        {
            lights[x].InstantTurn(false);
            yield return new WaitForSeconds(0.07f);
            lights[x].InstantTurn(true);
        }
        ChangeState(InstantBlinkRow());
    }
}
