/*
 * Runs a time-limited special event. Each entry point first calls resetEvento, then checks the
 * clock against its own fixed window before it acts. Start shows a days-left timer and marks the
 * event active for players at level 24 or above. The two Show methods open an announcement window
 * and a reminder window once each, guarded by the EventoVisto and EventoVisto2 prefs that the
 * matching close methods set. While a window is open, the block panel is on and the tab menu's
 * ChangeOrder is told to open; closing reverses both and shrinks the window to zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowEvent : MonoBehaviour {
	private string arguments = string.Empty;
    public GameObject windowEvent;
    public GameObject windowEvent2;
    public GameObject blockPanel;
    public GameObject fTimer;
    public Text TimerText;
    public Text urlString;
    public Text textoReminder;
    public GameObject tabMenu;


	public void Start()
    {
        DateTime NavidadStart = new DateTime(2018, 9, 6, 12, 0, 0);
        DateTime NavidadEnd = new DateTime(2018, 9, 16, 12, 0, 0);
        resetEvento();

        if (DateTime.Now >= NavidadStart && DateTime.Now <= NavidadEnd &&  SqlQuery.getMaxLevel() >= 24)
        {
            PlayerPrefs.SetInt("EventoActivo", 1);
            fTimer.SetActive(true);
            // Days are counted by day-of-month only, and the label adds 1, so two days before the
            // end day it reads 3.
            int CountFinishDay = NavidadEnd.Day - DateTime.Now.Day;
            Debug.Log("DAYS SE "+ CountFinishDay);
            TimerText.text = "" + (CountFinishDay + 1) + " " + GameControll.instance.dataBase.getGUI_Text("diasEvento");
        }
        else if (fTimer != null)
        {
            fTimer.SetActive(false);
        }
    }

    public void ShowSpecialEventWindow()
    {
        DateTime NavidadStart = new DateTime(2018, 8, 30, 12, 0, 0);
        DateTime NavidadEnd = new DateTime(2018, 9, 3, 12, 0, 0);
        resetEvento();
        int CountFinishDay = NavidadEnd.Day - DateTime.Now.Day;
        if (DateTime.Now >= NavidadStart && DateTime.Now <= NavidadEnd && PlayerPrefs.GetInt("EventoVisto") == 0)
        {
            blockPanel.SetActive(true);
            tabMenu.GetComponent<ChangeOrder>().openWindow();
            Resolution resSystem = Screen.currentResolution;
            // A screen of at least 2436 by 1125 in either orientation gets the window grown to 0.8
            // instead of 1.
            if ((resSystem.width >= 2436 && resSystem.height >= 1125) || (resSystem.width >= 1125 && resSystem.height >= 2436))
            {
                //10.3 IPHONE BLOCK
                Debug.Log("ITS AN IPHONE!");
                iTween.ScaleTo(windowEvent, new Vector3(0.8f, 0.8f, 0.8f), 0.7f);
            }
            else
            {
                iTween.ScaleTo(windowEvent, new Vector3(1f, 1f, 1f), 0.7f);
            }
        }
    }

    public void ShowSpecialEventWindow2()
    {
        DateTime NavidadStart = new DateTime(2018, 9, 2, 12, 0, 0);
        DateTime NavidadEnd = new DateTime(2018, 9, 3, 12, 0, 0);
        resetEvento();
        int CountFinishDay = NavidadEnd.Day - DateTime.Now.Day;
        if (DateTime.Now >= NavidadStart && DateTime.Now <= NavidadEnd)
        {
            textoReminder.text = GameControll.instance.dataBase.getGUI_Text("eventReminder") + "" + (CountFinishDay + 1) + " " + GameControll.instance.dataBase.getGUI_Text("days");
            // The reminder text is set whenever the clock is inside the window. The window itself
            // opens only if it has not been dismissed and at most two days remain by this count.
            if (PlayerPrefs.GetInt("EventoVisto2") == 0 && CountFinishDay <= 2)
            {
                textoReminder.text = GameControll.instance.dataBase.getGUI_Text("eventReminder") + "" + (CountFinishDay + 1) + " " + GameControll.instance.dataBase.getGUI_Text("days");
                blockPanel.SetActive(true);
                tabMenu.GetComponent<ChangeOrder>().openWindow();
                Resolution resSystem = Screen.currentResolution;
                if ((resSystem.width >= 2436 && resSystem.height >= 1125) || (resSystem.width >= 1125 && resSystem.height >= 2436))
                {
                    //10.3 IPHONE BLOCK
                    Debug.Log("ITS AN IPHONE!");
                    iTween.ScaleTo(windowEvent2, new Vector3(0.8f, 0.8f, 0.8f), 0.7f);
                }
                else
                {
                    iTween.ScaleTo(windowEvent2, new Vector3(1f, 1f, 1f), 0.7f);
                }
            }
        }
    }

    /// <summary>
    /// Clears the seen and active flags, sets both gift claims to 0 and clears the event data
    /// through SqlQuery. The Evento2 key is written last, so later calls skip everything. If an
    /// earlier step throws, the next call runs the whole reset again.
    /// </summary>
    public void resetEvento()
    {
        if (!PlayerPrefs.HasKey("Evento" + 2))
        {
            PlayerPrefs.DeleteKey("EventoVisto");
            PlayerPrefs.DeleteKey("EventoVisto2");
            PlayerPrefs.DeleteKey("EventoActivo");
            PlayerPrefs.SetInt("Gift1Claimed", 0);
            PlayerPrefs.SetInt("Gift2Claimed", 0);
            SqlQuery.clearDBSE();
            PlayerPrefs.SetString("Evento"+2, "activo");
        }

    }

    public void closeWindow()
    {
        StackSQL.NoAvailable("SE_win");
        tabMenu.GetComponent<ChangeOrder>().closeWindow();
        PlayerPrefs.SetInt("EventoVisto", 1);
        blockPanel.SetActive(false);
        iTween.ScaleTo(this.windowEvent, new Vector3(0f, 0f, 0f), 0.7f);
    }

    public void closeWindowReminder()
    {
        StackSQL.NoAvailable("SE_win2");
        tabMenu.GetComponent<ChangeOrder>().closeWindow();
        PlayerPrefs.SetInt("EventoVisto2", 1);
        blockPanel.SetActive(false);
        iTween.ScaleTo(this.windowEvent2, new Vector3(0f, 0f, 0f), 0.7f);
    }

    // Update is called once per frame
    void Update () 
	{
		
	}
}
