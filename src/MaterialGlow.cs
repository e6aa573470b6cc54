/*
 * Sets fresnel glow values on this object's own material copy and can pulse them as a highlight.
 * Awake takes the per-renderer instance from Renderer.material, and Start writes the four
 * serialized values into it. ApplyChanges pushes one object's values to every other MaterialGlow
 * that shares its id.
 */
using UnityEngine;
using DG.Tweening;

public class MaterialGlow : MonoBehaviour {

    public int id = 1;

    public Color fresnelColor;
    public float fresnelIntensity;
    public float fresnelRadious;
    public float emissionPower;
    private Tween mytween;

	private Material material;

    private void Awake()
    {
        material = GetComponent<Renderer>().material;
    }

    // Use this for initialization
    public void Start () {
        material.SetColor("_FresnelColor", fresnelColor);
        material.SetFloat("_FresnelIntensity", fresnelIntensity);
        material.SetFloat("_FresnelRadious", fresnelRadious);
        material.SetFloat("_EmisionPower", emissionPower);
    }

    [ContextMenu("Apply Material Changes")]
    private void ApplyChanges()
    {
        // Each match is reapplied through its Start, which uses the material taken in Awake, so
        // only objects that have been awakened can take the values.
        MaterialGlow[] glows = FindObjectsOfType<MaterialGlow>();

        foreach(MaterialGlow mt in glows)
        {
            if(mt.id == id)
            {
                mt.fresnelColor = fresnelColor;
                mt.fresnelIntensity = fresnelIntensity;
                mt.fresnelRadious = fresnelRadious;
                mt.emissionPower = emissionPower;
                mt.Start();
            }
        }
    }

	[ContextMenu("Highlight")]
	public void SetHighlight(){
		// Tweens _FresnelIntensity to 4 over 0.4 s and back again, looping until CancelHighlight
		// kills it.
		if (mytween != null) mytween.Kill(false);
		mytween = material.DOFloat(4.0f, "_FresnelIntensity",0.4f)
		.SetLoops(-1,LoopType.Yoyo);
	}

    [ContextMenu("Cancel Highlight")]
    public void CancelHighlight()
    {
        // Kill(false) stops the pulse where it stands, and a new 0.4 s tween eases back to the
        // stored fresnelIntensity.
        mytween.Kill(false);
        material.DOFloat(fresnelIntensity, "_FresnelIntensity", 0.4f);
    }

}
