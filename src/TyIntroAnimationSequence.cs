/*
 * Plays a one-off jump on track 0, then loops the idle animation queued 0.66 s behind it.
 */
using UnityEngine;
using Spine.Unity;

public class TyIntroAnimationSequence : MonoBehaviour
{
    public SkeletonGraphic spineTiger;

    void Start()
    {
        spineTiger.AnimationState.SetAnimation(0, "Inicio_jump", false);
        spineTiger.AnimationState.AddAnimation(0, "Inicio_idel", true, 0.66f);
    }
}
