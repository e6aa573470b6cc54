/*
 * Spins a wheel through three chained coroutine states. StartSpin fades the blur and accelerates
 * one turn along accelerationCurve, then IdleSpin turns at constant speed until StopSpin clears
 * spin. StopSpinCorrutine then eases the wheel to the angle for prizeIndex and calls
 * rouletteController.ActivateGift. ChangeState stops the running state before starting the next,
 * so only one state runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WheelController : MonoBehaviour
{
    [Range(0, 7)]
    [SerializeField] private int prizeIndex;
    [SerializeField]
    private AnimationCurve decelerationCurve;
    [SerializeField]
    private AnimationCurve accelerationCurve;
    [SerializeField]
    private float spinDuration;
    [SerializeField]
    private float startDuration;
    [SerializeField]
    private float stopDuration;
    [SerializeField]
    private float turnsBeforeStop;
    [SerializeField]
    private bool clockwise;

    [Space]
    [SerializeField]
    private ArrowBehaviour arrow;
    [SerializeField]
    private Image blurForeground;

    internal RouletteController rouletteController;
    private Quaternion currentRotation;

    private IEnumerator currentState;

    private bool spin = true;
    private float direction = 1;

    void OnEnable()
    {
        // Clockwise maps to a negative z direction, and every rotation target below is multiplied
        // by it.
        direction = clockwise ? -1f : 1f;

        if (arrow.animator != null)
        {
            arrow.animator.enabled = false;
        }
    }

    public void StartSpin()
    {
        // A previous spin left the animator enabled, so OnEnable runs again to recompute direction
        // and disable it before it is re-enabled.
        if (arrow.animator.enabled)
        {
            OnEnable();
        }

        arrow.animator.enabled = true;
        Color alpha_color = blurForeground.color;
        alpha_color.a = 0;
        blurForeground.color = alpha_color;
        spin = true;
        ChangeState(StartSpinCorrutine());
    }

    private IEnumerator IdleSpin()
    {
        float t = 0f;
        Vector3 currRot = transform.localRotation.eulerAngles;
        Vector3 endRot = currRot + Vector3.forward * 359 * direction;

        rouletteController.PlayAudioSpin();

        do
        {
            // The unclamped lerp lets t pass 1, so the wheel keeps turning 359 degrees every
            // spinDuration seconds. spin is rechecked each frame after StopSpin.
            t += Time.deltaTime / spinDuration;
            transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(currRot, endRot, t));
            yield return null;
        } while (spin);

        ChangeState(StopSpinCorrutine());
    }

    private IEnumerator StartSpinCorrutine()
    {
        float t = 0f;
        Color newColor = blurForeground.color;

        do
        {
            t += Time.deltaTime / startDuration;
            newColor.a = accelerationCurve.Evaluate(t);
            blurForeground.color = newColor;
            transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(Vector3.zero, Vector3.forward * 359 * direction, accelerationCurve.Evaluate(t)));

            yield return null;
        } while (t < 1f);

        arrow.SetBool("Start", false);
        ChangeState(IdleSpin());
    }

    private IEnumerator StopSpinCorrutine()
    {
        float t = 0f;

        Vector3 currRot = transform.localRotation.eulerAngles;
        // The target is the centre of segment prizeIndex (22.5 into its 45 degrees) after
        // turnsBeforeStop rounds of 359. For example, with 3 turns, index 2 and clockwise, z =
        // -(22.5 + 1077 + 90) = -1189.5.
        Vector3 endRot = Vector3.forward * ((22.5f) + (359 * turnsBeforeStop + 45 * prizeIndex)) * direction;

        Color newColor = blurForeground.color;

        do
        {
            t += Time.deltaTime / stopDuration;
            newColor.a = 1f - decelerationCurve.Evaluate(t);
            blurForeground.color = newColor;
            transform.localRotation = Quaternion.Euler(Vector3.Lerp(currRot, endRot, decelerationCurve.Evaluate(t)));

            yield return null;
        } while (t < 1f);

        rouletteController.ActivateGift();
        arrow.animator.enabled = false;
    }

    private void ChangeState(IEnumerator nextState)
    {
        if (currentState != null)
        {
            StopCoroutine(currentState);
        }

        currentState = nextState;

        StartCoroutine(currentState);
    }

    public void StopSpin(int prizeIdx)
    {
        prizeIndex = prizeIdx;
        spin = false;
        arrow.SetBool("Stop", true);
    }

    [ContextMenu("Start")]
    void startsp()
    {
        StartSpin();
    }
}
