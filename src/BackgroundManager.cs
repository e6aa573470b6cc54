/*
 * Fades layered UI background images in and out by level, keeping a tracked alpha per level apart
 * from each image's real colour. Opening a level fades out fully open lower levels, and closing
 * one brings back the nearest fully open lower level; these side fades pass the stacking flag so
 * their tracked values stay put. Every fade runs through one per-frame lerp coroutine that reports
 * to a callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundManager : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Image[] backgrounds;
    [SerializeField]
    private float[] backgroundsAlpha;

    [SerializeField]
    private float alphaMax = 0.75f;
    [SerializeField]
    private int gradientLevel = 1;

    void Awake()
    {
        // Tracked alphas start at 0 and must match backgrounds in length, since both arrays are
        // indexed by level.
        backgroundsAlpha = new float[backgrounds.Length];
        for (int i = 0; i < backgroundsAlpha.Length; i++)
        {
            backgroundsAlpha[i] = 0;
        }
    }

    public void OpenBackground(int level, float duration, bool isStacking = false)
    {
        if (level > 0)
        {
            for (int i = 0; i < level; i++)
            {
                // Exact comparison with 1 works because the fade's last callback passes the target
                // value itself.
                if (backgroundsAlpha[i] == 1)
                {
                    CloseBackground(i, duration, true);
                }
            }
        }

        StartCoroutine(LerpValueOverDuration(backgroundsAlpha[level], 1,
            duration, (result, finished) =>
        {
            backgrounds[level].gameObject.SetActive(true);
            if (!isStacking)
                backgroundsAlpha[level] = result;
            Color aux = backgrounds[level].color;
            // With alphaMax 0.75 a fully open level shows at alpha 0.75, while gradientLevel
            // reaches full alpha 1.
            aux.a = result * (level == gradientLevel ? 1 : alphaMax);
            backgrounds[level].color = aux;
        }));

    }
    public void CloseBackground(int level, float duration, bool isStacking = false)
    {

        // When not stacking, the search starts one level below, so closing level 2 reopens level 1
        // if it is fully open, otherwise level 0.
        for (int i = level - (isStacking ? 0 : 1); i >= 0; i--)
        {
            if (backgroundsAlpha[i] == 1)
            {
                OpenBackground(i, duration, true);
                break;
            }
        }

        StartCoroutine(LerpValueOverDuration(backgroundsAlpha[level], 0,
            duration, (result, finished) =>
        {
            if (!isStacking)
                backgroundsAlpha[level] = result;
            if (isStacking && level == gradientLevel)
                result = 1;
            Color aux = backgrounds[level].color;
            aux.a = result;
            backgrounds[level].color = aux;
            // A stacking close of gradientLevel forces alpha 1, so that image never reaches 0 here
            // and stays active.
            if (finished && result == 0)
            {
                backgrounds[level].gameObject.SetActive(false);
            }
        }));
    }

    private IEnumerator LerpValueOverDuration(float current, float target,
        float duration, System.Action<float, bool> result)
    {

        float t = 0.0f;

        // With duration 0.5 and 0.1 s frames, t runs 0.2 to 1.0 over five calls; a duration of 0
        // or less goes straight to the final call.
        while (t < 1.0f && duration > 0)
        {
            t += Time.deltaTime / duration;
            result(Mathf.Lerp(current, target, t), false);
            yield return null;
        }

        result(target, true);
    }
}
