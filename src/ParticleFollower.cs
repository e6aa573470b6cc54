/*
 * Keeps a UI image at the screen position of its parent emitter each frame. It converts the
 * emitter's world position through the main camera.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Image))]
public class ParticleFollower : MonoBehaviour
{

    internal Image image;
    internal ParticleExtraBehaviours parent;

    internal RectTransform rectTransform;

    private void Awake()
    {
        image = GetComponent<Image>();
        rectTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // parent must be set before the first Update, which InstanciateUiObject does in the same
        // frame as Instantiate.
        var newPos = RectTransformUtility.WorldToScreenPoint(Camera.main, parent.transform.position);
        rectTransform.position = newPos;       
    }
}
