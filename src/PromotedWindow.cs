/*
 * Shows a badge window by scaling it to full size, with level 1 to 6 picking badgeIcons[level - 1]
 * and any other level the first icon, so at least six icons are needed. disapear hides the window
 * by scaling it to zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class PromotedWindow : MonoBehaviour
{
    [Header("Imagenes de las medallas")]
    public Sprite[] badgeIcons;
    [Header("Componete Imagen para las medallas")]
    public Image bagdeImage;

    public void WindowShow(int level)
    {
        transform.localScale = new Vector3(1, 1, 1);
        switch (level)
        {
            case 1:
                bagdeImage.sprite = badgeIcons[0]; break;
            case 2:
                bagdeImage.sprite = badgeIcons[1]; break;
            case 3:
                bagdeImage.sprite = badgeIcons[2]; break;
            case 4:
                bagdeImage.sprite = badgeIcons[3]; break;
            case 5:
                bagdeImage.sprite = badgeIcons[4]; break;
            case 6:
                bagdeImage.sprite = badgeIcons[5]; break;
            default:
                bagdeImage.sprite = badgeIcons[0]; break;
        }
    }

    public void disapear()
    {
        transform.localScale = new Vector3(0, 0, 0);
    }
}
