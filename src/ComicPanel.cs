/*
 * Animates a UI image's material texture offset and scale, plus its alpha, and then tells
 * ComicManager to show the next panel. Awake clones the Image's material unless it is named
 * "Default UI Material", so texture changes touch only this panel's copy. Otherwise material keeps
 * its serialized value, and the texture steps are skipped when that value is null. StartSequence
 * assigns material to the image and fades in. It then runs the offset and scale coroutines at the
 * same time and waits segmentDuration times the longest key count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComicPanel : ComicBehaviour
{
    /// <summary>
    /// Set required references and call base class method.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (image.material.name != "Default UI Material")
        {
            material = Instantiate(image.material);
        }

    }


    protected void OnEnable()
    {
        StartCoroutine(StartSequence());
    }

    /// <summary>
    /// Runs an starting sequence.
    /// </summary>
    /// <returns>The sequence.</returns>
    protected System.Collections.IEnumerator StartSequence()
    {

        if (offsetKeys.Length > 0 && material != null)
            material.mainTextureOffset = offsetKeys[0];

        if (scaleKeys.Length > 0 && material != null)
            material.mainTextureScale = scaleKeys[0];

        Color col = image.color;
        col.a = fadeInInitValue;
        image.color = col;
        image.material = material;
        yield return new WaitForSeconds(startDelay);
        StartCoroutine(FadeCorrutine(fadeInInitValue, fadeInTargetValue, fadeInDuration, (float alpha) =>
        {
            col.a = alpha;
            image.color = col;
        }));

  

        yield return new WaitForSeconds(afterFadeDelay);

        if (offsetKeys.Length > 1 && material != null)
            StartCoroutine(RunSequenceCorrutine(offsetKeys, segmentDuration, (Vector2 matOffset) =>
            {
                material.mainTextureOffset = matOffset;
                image.material = material;
            })
        );

        if (scaleKeys.Length > 1 && material != null)
            StartCoroutine(RunSequenceCorrutine(scaleKeys, segmentDuration, (Vector2 matScale) =>
            {
                material.mainTextureScale = matScale;
                image.material = material;
            })
        );

        yield return new WaitForSeconds(segmentDuration * Mathf.Max(scaleKeys.Length, offsetKeys.Length));


        // EnableNext runs before the fade-out, so the next panel activates and starts its own
        // sequence while this one is still visible.
        ComicManager.instance.EnableNext();
        yield return new WaitForSeconds(afterSequenceDelay);
        StartCoroutine(FadeCorrutine(fadeOutInitValue, fadeOutTargetValue, fadeOutDuration, (float alpha) =>
        {
            col.a = alpha;
            image.color = col;
        }));


    }
}
