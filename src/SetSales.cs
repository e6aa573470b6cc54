using System;
using UnityEngine;
using UnityEngine.UI;

public class SetSales : MonoBehaviour
{
    public Transform content;

    // Use this for initialization
    void Start()
    {
        DateTime fechainicio = new DateTime(2018, 7, 3, 12, 00, 00);
        DateTime fechatermino = new DateTime(2018, 7, 13, 12, 00, 00);
        if (DateTime.Now >= fechainicio && DateTime.Now <= fechatermino)
        {
            changeOrderPromo();
        }
        else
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
        content.GetChild(2).SetAsFirstSibling();
    }

    public void backOrder()
    {
        content.GetChild(0).SetAsLastSibling();
        content.GetChild(2).SetAsLastSibling();
    }
}
