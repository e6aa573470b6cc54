/*
 * Shows a countdown panel while the local clock falls inside a fixed window and hides it
 * otherwise; inside the window it also sets EventoActivo to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class LoadDays : MonoBehaviour
{
    public GameObject fTimer;
    public Text TimerText;
    public GameObject blockPanel;
    public GameObject windowEvent2;
    public Text textoReminder;

    public LoadDays() { }

    public void Start()
    {
        DateTime dt1 = new DateTime(2018, 09, 06, 12, 00, 00);
        DateTime dt2 = new DateTime(2018, 09, 16, 12, 00, 00);
        if (System.DateTime.Now >= dt1 && System.DateTime.Now <= dt2)
        {
            PlayerPrefs.SetInt("EventoActivo", 1);
            fTimer.SetActive(true);
            // The count is the day-of-month gap to the window's end plus one, so the last day
            // reads 1.
            int num = dt2.Day - System.DateTime.Now.Day;
            TimerText.text = string.Empty + (num + 1) + " " + GameControll.instance.dataBase.getGUI_Text("diasEvento");
        }
        else
        {
            fTimer.SetActive(false);
        }
    }

    void Update()
    {

    }


    
}
