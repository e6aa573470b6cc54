/*
 * Gives each additive light sprite its own look: after a random start delay it picks a zoom amount
 * and a scroll speed within the inspector limits. It writes them once to the sprite's material.
 */
using System.Collections;
using UnityEngine;

public class AdditiveLightsEffectRandomizer : MonoBehaviour
{
    [SerializeField] Vector2 speedLimits;
    [SerializeField] Vector2 zoomAmountLimits;
    [SerializeField] float maxDelay = 3f;

    SpriteRenderer spriteRenderer;
    Material mat;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Reading material rather than sharedMaterial gives this renderer its own material
        // instance, so the random values stay on this sprite.
        mat = spriteRenderer.material;

        StartCoroutine(EffectCorrutine());
    }

    IEnumerator EffectCorrutine()
    {
        // The float overload returns a delay between 0 and maxDelay seconds.
        var delay = Random.Range(0, maxDelay);
        yield return new WaitForSeconds(delay);

        var speed = Random.Range(speedLimits.x, speedLimits.y);
        var zoomAmount = Random.Range(zoomAmountLimits.x, zoomAmountLimits.y);

        mat.SetFloat("AnimatedZoomUV_AnimatedZoomUV_Zoom_1", zoomAmount);
        mat.SetFloat("AnimatedZoomUV_AnimatedZoomUV_Speed_1", speed);
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
