/*
 * Fades the sprite's alpha to zero and back forever, 0.7 s each way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PingPongColor : MonoBehaviour
{
    SpriteRenderer spriteRend;
    void Start()
    {
        spriteRend= gameObject.GetComponent<SpriteRenderer>();

        StartCoroutine(PingPongFade());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator PingPongFade()
    {
        // The tween keeps running on its own; the coroutine itself ends after one frame.
        spriteRend.DOFade(0, 0.7f).SetEase(Ease.InOutQuint).SetLoops(-1, LoopType.Yoyo);

        yield return null;
    }
}
