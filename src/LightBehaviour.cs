/*
 * Shows or hides one light by setting its image alpha to 1 or 0, and moves to the next sprite each
 * time the light is turned off. Its sprite list is copied from the LightsController set in the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LightBehaviour : MonoBehaviour
{
    [SerializeField]
    LightsController lightscontroller;
    Sprite[] colors;
    Image image;
    int colorPlace;

    internal bool stopPingPong;
    public Vector2 durationRange;

    void Awake()
    {
        InterruptAll();

        image = GetComponent<Image>();

        // Copies the sprite references, so later changes to the controller's array do not reach
        // this light.
        colors = new Sprite[lightscontroller.colorSprites.Length];
        for (int x = 0; x < colors.Length; x++)
        {
            colors[x] = lightscontroller.colorSprites[x];
        }

        colorPlace = 0;

        Color desiredColor = image.color;
        desiredColor.a = 0;

        image.sprite = colors[0];
    }

    public void ResetAll(int newColor = 0)
    {
        colorPlace = newColor;

        // Skips the visual change if Awake has not run yet, as on an inactive light. newColor must
        // be a valid sprite index.
        if (image != null)
        {
            Color desiredColor = image.color;
            desiredColor.a = 0;
            image.color = desiredColor;

            image.sprite = colors[colorPlace];
        }
    }


    public void InterruptAll()
    {
        StopAllCoroutines();
    }

    public IEnumerator InstantBlink(float onDelay = 0, float offDelay = 0)
    {
        Color col = image.color;

        yield return new WaitForSeconds(onDelay);

        col.a = 1;
        image.color = col;

        yield return new WaitForSeconds(offDelay);

        col.a = 0;
        image.color = col;
    }

    public void InstantTurn(bool on)
    {
        Color col = image.color;

        if (on)
        {
            col.a = 1;
        }
        else
        {
            col.a = 0;
            NewColor();
        }
        image.color = col;
    }

    /// <summary>
    /// Wraps round: with three sprites, colorPlace goes 0, 1, 2, 0.
    /// </summary>
    void NewColor()
    {
        if (colorPlace < colors.Length - 1)
        {
            colorPlace++;
        }
        else
        {
            colorPlace = 0;
        }
        image.sprite = colors[colorPlace];
    }

}
