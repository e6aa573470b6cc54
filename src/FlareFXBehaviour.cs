/*
 * Drives a flare shader from inspector values. Start moves the Image onto a private copy of the
 * material, and Update then writes the zoom, fade and two tint colours into that copy every frame,
 * so inspector or animation changes show at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlareFXBehaviour : MonoBehaviour
{
    [SerializeField] private Material material;
    public Color outeRingColor;
	public Color innerRingColor;

    private Image image;
    public float spriteFade = 1;
    public float zoomFlares = 1;
    public float outerRingZoom = 2.25f;
    public float innerRingZoom = 2.5f;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        // Copying first means the per-frame writes touch only this flare, not the shared material
        // asset.
        material = Instantiate(material);
        image.material = material;
    }

    void Update()
    {
        material.SetFloat("ZoomUV_Zoom_1", zoomFlares);
        material.SetFloat("ZoomUV_Zoom_3", outerRingZoom);
        material.SetFloat("ZoomUV_Zoom_2", innerRingZoom);

        material.SetFloat("_SpriteFade", spriteFade);
        material.SetColor("_TintRGBA_Color_1", innerRingColor);
        material.SetColor("_TintRGBA_Color_2", outeRingColor);
    }

}
