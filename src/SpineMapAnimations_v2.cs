/*
 * Works like the fixed-name map animation but takes the idle and action names from fields and
 * falls back to the SkeletonAnimation on this object. It plays the optional particle system only
 * while the action runs. Each WaitTime seconds a roll from 0 to 10 at most AnimProbability
 * triggers the action for AnimTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
public class SpineMapAnimations_v2 : MonoBehaviour
{
    public SkeletonAnimation SpineChar;
    public float AnimTime;
    [Range(1, 10)]
    public int AnimProbability;
    [Range(1, 10)]
    public float WaitTime;
    public ParticleSystem particleSys;
    private int range;
    private IEnumerator Coroutine;
    public string ActionName;
    public string IdleName;

    void Start()
    {
        // The lookup runs before SetAnimation, which needs a skeleton to drive.
        if(SpineChar== null)
        {           
            SpineChar = gameObject.GetComponent<SkeletonAnimation>();
        }
        SpineChar.AnimationState.SetAnimation(0, IdleName, true);
        Coroutine = RandomAnimation();
        StartCoroutine(Coroutine);

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator RandomAnimation()
    {
        while (true)
        {
            yield return new WaitForSeconds(WaitTime);
            range = Random.Range(0, 11);
            if (range <= AnimProbability)
            {
                SpineChar.AnimationState.SetAnimation(0, ActionName, true);
                // The particle system is optional; both calls check it for null.
                if (particleSys != null)
                {
                    particleSys.Play();
                }
                yield return new WaitForSeconds(AnimTime);
                SpineChar.AnimationState.SetAnimation(0, IdleName, true);
                if (particleSys != null)
                {
                    particleSys.Stop();
                }
            }
        }
    }

}
