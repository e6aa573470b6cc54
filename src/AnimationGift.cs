/*
 * Fades the lid image by lowering its material's alpha each frame while startAnimation is set.
 * Start launches animationRoutine, which waits one frame and ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimationGift : MonoBehaviour
{
    bool startAnimation = false;
    public GameObject tapa;
    public GameObject caja;

    void Start()
    {
        startAnim();
    }
    void Update()
    {
        Color colorRect = tapa.transform.GetComponent<Image>().material.color;
        if (startAnimation)
        {
            // Removes 0.1 of alpha per frame, so the fade speed depends on the frame rate.
            colorRect.a -= 0.1f;
            tapa.transform.GetComponent<Image>().material.color = colorRect;
            if (colorRect.a == 0)
            {
                startAnimation = false;
            }
        }
    }
    public void startAnim() { StartCoroutine(animationRoutine()); }
    IEnumerator animationRoutine()
    {
        yield return null;
    }
}
