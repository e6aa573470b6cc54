/*
 * Animates a UI image's RectTransform and alpha each time the object is enabled. Awake caches the
 * Image through the base class and also the RectTransform, and OnEnable then starts StartSequence.
 * StartSequence sets position, size and rotation to their first keys and fades in. It then runs
 * one interpolation coroutine for each key array holding more than one key, and finally fades out.
 * Each stage is started with StartCoroutine and not awaited, so every delay counts from when the
 * previous stage starts, not from when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComicObject : ComicBehaviour
{
    #region Properties
    /// <summary>
    /// Key to control rotation over time.
    /// </summary>
    [Header("Object Properties")]
    [SerializeField]
    private Vector3[] rotationKeys;

    private RectTransform rectTransform;
    #endregion

    #region MonoBeahaviour
    /// <summary>
    /// Set required references and call base class method.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        rectTransform = GetComponent<RectTransform>();
    }


    protected void OnEnable()
    {
        StartCoroutine(StartSequence());
    }

    #endregion

    /// <summary>
    /// Runs an starting sequence.
    /// </summary>
    /// <returns>The sequence.</returns>
    protected System.Collections.IEnumerator StartSequence()
    {

        // The first keys are applied at once, so the object holds its starting pose during
        // startDelay; empty arrays leave the RectTransform as authored.
        if (offsetKeys.Length > 0)
            rectTransform.anchoredPosition = offsetKeys[0];

        if (scaleKeys.Length > 0)
            rectTransform.sizeDelta = scaleKeys[0];

        if (rotationKeys.Length > 0)
            rectTransform.rotation = Quaternion.Euler(rotationKeys[0]);

        Color col = image.color;
        col.a = fadeInInitValue;
        image.color = col;

        yield return new WaitForSeconds(startDelay);

        StartCoroutine(FadeCorrutine(fadeInInitValue, fadeInTargetValue, fadeInDuration, (float alpha) =>
        {
            col.a = alpha;
            image.color = col;
        }));


        yield return new WaitForSeconds(afterFadeDelay);


        if (offsetKeys.Length > 1)
            StartCoroutine(RunSequenceCorrutine(offsetKeys, segmentDuration, (Vector2 objOffset) =>
            {
                rectTransform.anchoredPosition = objOffset;
        })
        );

        if (scaleKeys.Length > 1)
            StartCoroutine(RunSequenceCorrutine(scaleKeys, segmentDuration, (Vector2 objScale) =>
            {
                rectTransform.sizeDelta = objScale;
            })
        );
        if (rotationKeys.Length > 1)
            StartCoroutine(RunSequenceCorrutine(rotationKeys, segmentDuration, (Vector3 objRot) =>
       {
           rectTransform.rotation = Quaternion.Euler(objRot);
       }));

        // With segmentDuration 2, afterSequenceDelay 1 and at most 3 keys in any array, fade-out
        // begins 1 + 2 * 3 = 7 seconds after the key coroutines start.
        yield return new WaitForSeconds(afterSequenceDelay + segmentDuration * Mathf.Max(scaleKeys.Length, offsetKeys.Length, rotationKeys.Length));




        StartCoroutine(FadeCorrutine(fadeOutInitValue, fadeOutTargetValue, fadeOutDuration, (float alpha) =>
        {
            col.a = alpha;
            image.color = col;
        }));

    }

}
