/*
 * On Start, scales the object to 0.627 over half a second with a slight overshoot before it
 * settles.
 */
using UnityEngine;
using DG.Tweening;

public class IntroLogoAnimation : MonoBehaviour
{
    
    void Start()
    {
        transform.DOScale(0.627f,0.5f).SetEase(Ease.OutBack);
    }
}
