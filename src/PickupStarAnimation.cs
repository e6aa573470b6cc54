/*
 * Star pickup whose animator speed is tied to its travel time; on collection it swaps the target
 * image's material and runs the collect animation, and on disable it snaps back to its start
 * position and full scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickupStarAnimation : CurveAnimation
{
    public Material activatedStarMaterial;

    [SerializeField] AudioClip getStarAudio;

    protected override void Start()
    {
        base.Start();
        animator.enabled = true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Speed scales inversely with travel time: travelDuration 1.2 gives 0.6 / 1.2 = 0.5.
        animator.speed = 0.6f / travelDuration;
    }

    public void ResetPosition()
    {
        transform.position = startPos;
        rectTransform.localScale = Vector3.one;
    }

    public void GetStarAnimation()
    {
        IsPlaying = false;
        finalPosGO.GetComponent<Image>().material = activatedStarMaterial;
        StartCoroutine(GetAnimationCoRoutine(finalPosGO.transform.position));
    }

    public override void PlaySFX()
    {
        if (GameControll.instance.soundControll != null)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.starSounds[0], GameControll.instance.soundControll.transform.position, 1f);
        }
        else
        {
            // Fallback used when there is no shared sound controller.
            AudioSource.PlayClipAtPoint(getStarAudio, Camera.main.transform.position, 1f);
        }
    }

    protected override void OnDisable()
    {
        ResetPosition();
    }
}
