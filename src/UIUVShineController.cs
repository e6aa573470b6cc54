/*
 * Plays one shine sweep across an Image. Setting IsEffectActive stops any running sweep and, when
 * true, starts PlayShader. PlayShader moves the shader's _Position from shineRange.x to
 * shineRange.y and its _ShineAlpha along alphaCurve over duration seconds, then leaves the end
 * values set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIUVShineController : MonoBehaviour
{
	public bool IsEffectActive
    {
        set
		{
			isEffectActive = value; 
			StopAllCoroutines();
			if (value)
			{
				StartCoroutine(PlayShader());
			}
		}
    }
    [SerializeField] private Material effectMaterial;
    [SerializeField] private AnimationCurve alphaCurve;
    [SerializeField] private Vector2 shineRange = new Vector2(-0.5f, 0.5f);
    [SerializeField] private float duration = 1;
    [SerializeField] private bool isEffectActive;
    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        // The Image gets its own copy of effectMaterial, so the writes below never change the
        // shared asset.
        image.material = Instantiate(effectMaterial);
        image.material.SetFloat("_UsePositionInstead", 1f);
        image.material.SetFloat("_UseShineAlpha", 1f);
    }

    private void OnValidate()
    {
		// OnValidate can run in the editor before Awake has found the Image, and this guard skips
		// the setter in that case.
		if(image == null)
		{
			return;
		}
        IsEffectActive = isEffectActive;
    }

    private IEnumerator PlayShader()
    {
        float t = 0;

        do
        {
            t += Time.deltaTime / duration;
            image.material.SetFloat("_Position", Mathf.Lerp(shineRange.x, shineRange.y, t));
            image.material.SetFloat("_ShineAlpha", alphaCurve.Evaluate(t));
            yield return null;
        }
        while (t < 1);

        image.material.SetFloat("_Position", shineRange.y);
        image.material.SetFloat("_ShineAlpha", alphaCurve.Evaluate(1));
        isEffectActive = false;
    }

}
