/*
 * Recycles three map images so that the scrolling map keeps going. listMaps keeps them in a fixed
 * cyclic order, with the visible piece at index 1 between its two neighbours. Each frame, when
 * exactly one piece overlaps the canvas box, the list is turned so that piece sits at index 1. If
 * it had been at index 0, the piece at index 2 moves to its top anchor and loads the next sprite.
 * If it had been at 2, the piece at index 0 moves to its bottom anchor and loads an earlier one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapScript : MonoBehaviour
{
    public RectTransform canvasRect;

    public RectTransform map1;
    public RectTransform map2;
    public RectTransform map3;

    public GameObject pos1;
    public GameObject pos2;
    public GameObject pos3;

    public Transform anchorTop1;
    public Transform anchorBottom1;

    public Transform anchorTop2;
    public Transform anchorBottom2;

    public Transform anchorTop3;
    public Transform anchorBottom3;

    /// <summary>
    /// Holds three entries once Start has run; the piece at index 1 is treated as the current one.
    /// </summary>
    private List<RectTransform> listMaps = new List<RectTransform>();
    private Bounds canvasBounds;
    private Bounds map1Bounds, map2Bounds, map3Bounds;
    public Transform map;

    /// <summary>
    /// Number of the last sprite loaded on the top side. It starts at 2, rises with each top load
    /// and falls with each bottom load, which loads cont - 2 after the decrement; e.g. cont 5
    /// becomes 4 and loads "2".
    /// </summary>
    private int cont;

    // Use this for initialization
    void Start() {

        cont = 2;

        // Box built from the canvas's world position and sizeDelta, with 250 taken off its height;
        // a piece counts as visible when its bounds meet this box.
        canvasBounds = new Bounds(new Vector3(canvasRect.position.x, canvasRect.position.y, 0), new Vector3(canvasRect.sizeDelta.x, canvasRect.sizeDelta.y - 250, 1));

        /* map1, map2, map3 */

        listMaps.Add(map2);
        listMaps.Add(map3);
        // Initial order is map2, map3, map1, placed at pos1, pos2 and pos3.
        listMaps.Add(map1);
        
        listMaps[0].position = pos1.transform.position;
        listMaps[1].position = pos2.transform.position;
        listMaps[2].position = pos3.transform.position;            

        // On every start after the first, the map's y is restored from posMap unless it equals
        // 9700. The first start only sets firstTime.
        if (PlayerPrefs.GetInt("firstTime") != 0)
        {
            if (PlayerPrefs.GetFloat("posMap") != 9700f)
            {
                float posY = PlayerPrefs.GetFloat("posMap");
                map.localPosition = new Vector3(map.localPosition.x, posY);
            }            
        }
        else
        {
            PlayerPrefs.SetInt("firstTime", 1);
        }
    }

    // Update is called once per frame
    void Update () {

        /* map1, map2, map3 Bounds */

        map1Bounds = new Bounds(new Vector3(map1.position.x, map1.position.y, 0), new Vector3(map1.sizeDelta.x, map1.sizeDelta.y, 1));
        // All three bounds are rebuilt every frame from the current positions, so a move of the
        // map takes effect on the next frame.
        map2Bounds = new Bounds(new Vector3(map2.position.x, map2.position.y, 0), new Vector3(map2.sizeDelta.x, map2.sizeDelta.y, 1));
        map3Bounds = new Bounds(new Vector3(map3.position.x, map3.position.y, 0), new Vector3(map3.sizeDelta.x, map3.sizeDelta.y, 1));

        // MAP 01
        if (map1Bounds.Intersects(canvasBounds) && !map2Bounds.Intersects(canvasBounds) && !map3Bounds.Intersects(canvasBounds))
        {
            // Frames where two or three pieces overlap the box change nothing; changes happen only
            // while one piece is alone in view.
            Debug.Log("Visible 1");

            // At index 0, the piece at index 2 jumps to anchorTop1 with sprite cont; e.g. cont 2
            // becomes 3 and loads "3".
            if (listMaps.IndexOf(map1) == 0)
            {
                cont++;

                listMaps[2].position = anchorTop1.position;
                // The sprite is loaded from Resources by its number alone; when no such asset
                // exists, Load returns null and the Image is left with no sprite.
                Sprite miSprite = Resources.Load(string.Empty + cont, typeof(Sprite)) as Sprite;
                listMaps[2].GetComponent<Image>().sprite = miSprite;

                listMaps[0] = map3;
                listMaps[1] = map1;
                listMaps[2] = map2;
            }
            else if (listMaps.IndexOf(map1) == 1)
            {
                // Already in the middle: the list is rewritten to the same order, so repeated
                // frames keep it unchanged.
                listMaps[0] = map3;
                listMaps[1] = map1;
                listMaps[2] = map2;
            }

            else
            {
                // At index 2, the piece at index 0 moves to anchorBottom1 and takes the sprite two
                // below the decremented count.
                cont--;

                listMaps[0].position = anchorBottom1.position;
                Sprite miSprite = Resources.Load(string.Empty + (cont - 2), typeof(Sprite)) as Sprite;
                listMaps[0].GetComponent<Image>().sprite = miSprite;

                listMaps[0] = map3;
                listMaps[1] = map1;
                listMaps[2] = map2;
            }
        }

        // MAP 02

        if (map2Bounds.Intersects(canvasBounds) && !map1Bounds.Intersects(canvasBounds) && !map3Bounds.Intersects(canvasBounds))
        {
            Debug.Log("Visible 2");

            // The same three cases for map2, using map2's anchors and the order map1, map2, map3.
            if (listMaps.IndexOf(map2) == 0)
            {
                cont++;

                listMaps[2].position = anchorTop2.position;
                Sprite miSprite = Resources.Load(string.Empty + cont, typeof(Sprite)) as Sprite;
                listMaps[2].GetComponent<Image>().sprite = miSprite;
                listMaps[0] = map1;
                listMaps[1] = map2;
                listMaps[2] = map3;
            }

            else if (listMaps.IndexOf(map2) == 1)
            {
                listMaps[0] = map1;
                listMaps[1] = map2;
                listMaps[2] = map3;
                
            }

            else
            {
                cont--;

                listMaps[0].position = anchorBottom2.position;
                Sprite miSprite = Resources.Load(string.Empty + (cont - 2), typeof(Sprite)) as Sprite;
                listMaps[0].GetComponent<Image>().sprite = miSprite;

                listMaps[0] = map1;
                listMaps[1] = map2;
                listMaps[2] = map3;
            }
        }

        // MAP 03

        if (map3Bounds.Intersects(canvasBounds) && !map2Bounds.Intersects(canvasBounds) && !map1Bounds.Intersects(canvasBounds))
        {
            Debug.Log("Visible 3");

            // The same three cases for map3, using map3's anchors and the order map2, map3, map1.
            if (listMaps.IndexOf(map3) == 0)
            {
                cont++;

                listMaps[2].position = anchorTop3.position;
                Sprite miSprite = Resources.Load(string.Empty + cont, typeof(Sprite)) as Sprite;
                listMaps[2].GetComponent<Image>().sprite = miSprite;

                listMaps[0] = map2;
                listMaps[1] = map3;
                listMaps[2] = map1;
            }

            else if (listMaps.IndexOf(map3) == 1)
            {
                listMaps[0] = map2;
                listMaps[1] = map3;
                listMaps[2] = map1;
            }

            else
            {
                cont--;

                listMaps[0].position = anchorBottom3.position;
                Sprite miSprite = Resources.Load(string.Empty + (cont - 2), typeof(Sprite)) as Sprite;
                listMaps[0].GetComponent<Image>().sprite = miSprite;

                listMaps[0] = map2;
                listMaps[1] = map3;
                listMaps[2] = map1;
            }
        }

    }

}
