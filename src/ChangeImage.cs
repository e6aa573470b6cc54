/*
 * Swaps the Image of its object to newSprite when the component is enabled (it starts disabled and
 * VFXDestinationController enables it).
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImage : MonoBehaviour
{
    [SerializeField] private Sprite newSprite;

    void OnEnable()
    {
        Image image = GetComponent<Image>();
        if (image != null && newSprite != null)
        {
            image.sprite = newSprite;
        }
    }
}
