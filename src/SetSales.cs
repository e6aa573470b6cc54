/*
 * Moves one sale entry to the top of a store list while the local time is inside a fixed window,
 * by reordering the children of content.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SetSales : MonoBehaviour
{
    public Transform content;
    private bool promoApplied;

    // Use this for initialization
    void Start()
    {
        DateTime fechainicio = new DateTime(2018, 7, 3, 12, 00, 00);
        DateTime fechatermino = new DateTime(2018, 7, 13, 12, 00, 00);
        // Both ends are inclusive. backOrder runs only if changeOrderPromo was already called on
        // this instance before Start.
        if (DateTime.Now >= fechainicio && DateTime.Now <= fechatermino)
        {
            changeOrderPromo();
        }
        else if (promoApplied)
        {
            backOrder();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void changeOrderPromo()
    {
        // Needs at least three children; the third becomes first, e.g. A,B,C,D becomes C,A,B,D.
        content.GetChild(2).SetAsFirstSibling();
        promoApplied = true;
    }

    public void backOrder()
    {
        // With four children, C,A,B,D becomes A,B,D,C after this line, then moving D last restores
        // A,B,C,D.
        content.GetChild(0).SetAsLastSibling();
        content.GetChild(2).SetAsLastSibling();
        promoApplied = false;
    }
}
