/*
 * Shakes a UI element along x or y by adding axisShakeCurve(t) times shakeStrenght to the anchored
 * position captured in Start. t runs from 0 to 1 over duration seconds, and at the end the element
 * snaps back to that position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIObjectShaker : MonoBehaviour
{
    [SerializeField] private AnimationCurve axisShakeCurve;
    [SerializeField] private float duration;
    [SerializeField] private float shakeStrenght;

    private RectTransform rectTransform;
    private Vector2 originalPosition;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void Start()
    {
        originalPosition = rectTransform.anchoredPosition;
    }

    public void Shake(int axis)
    {
        StartCoroutine(ShakeCorutine(axis));
    }

    private IEnumerator ShakeCorutine(int axis)
    {
        float t = 0;
        Vector2 pos = rectTransform.anchoredPosition;

        do
        {
            t += Time.deltaTime / duration;
            // For example, a curve value of 0.5 with a strength of 10 puts the element 5 units off
            // its start.
            var offset = axisShakeCurve.Evaluate(t) * shakeStrenght;
            // Axis 0 shakes x and any other value shakes y; the other coordinate keeps the value
            // it had when the shake began.
            if(axis == 0)
            {
                pos.x = originalPosition.x + offset;
            }
            else
            {
                pos.y = originalPosition.y + offset;
            }

            rectTransform.anchoredPosition = pos;
            yield return null;
        }
        while (t < 1);

        rectTransform.anchoredPosition = originalPosition;
    }

    [ContextMenu("Shake")]
    public void Shake()
    {
        Shake(0);
    }
}
