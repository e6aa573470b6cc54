/*
 * On enable, plays the first configured Spine state at once and queues the rest behind it, each on
 * its own track after its delay; on disable every track is cleared so enabling again restarts the
 * sequence. Mesh clipping is switched off 0.2 s after enabling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class SpineAnimationSequencer : MonoBehaviour
{
    [Serializable] public struct SpineAnimationState
    {
        public int trackIndex;
        public string animationName;
        public bool isloop;
        public float startDelay;
    }

    public SkeletonGraphic spineTiger;
    [SerializeField] private SpineAnimationState[] states;
    private void OnEnable()
    {
        spineTiger.AnimationState.SetAnimation(states[0].trackIndex, states[0].animationName, states[0].isloop);

        StartCoroutine(DeactivateUseClipping());

        // Starts at 1 because states[0] was already set directly, so states must hold at least one
        // entry.
        for (int i = 1; i < states.Length ; i++)
        {
            spineTiger.AnimationState.AddAnimation(states[i].trackIndex, states[i].animationName, states[i].isloop, states[i].startDelay);
        }
    }

    private void OnDisable()
    {
        spineTiger.AnimationState.ClearTracks();
    }

    IEnumerator DeactivateUseClipping()
    {
        yield return new WaitForSeconds(0.2f);
        spineTiger.MeshGenerator.settings.useClipping = false;
    }

}
