/*
 * Post-processes the camera image, in edit mode too: with a material the frame is drawn through
 * it, otherwise it is copied unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ImageEffectBehaviour : MonoBehaviour
{
    public Material effectMaterial;

    //rendering

    protected virtual void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (effectMaterial != null)
        {
            Graphics.Blit(src, dest, effectMaterial);
        }
        else
        {
            Graphics.Blit(src, dest);
        }
    }
}
