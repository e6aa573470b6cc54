/*
 * Shows a countdown on a promo button from a start time saved under timeActPromo plus the promo
 * id. saveTime stores the current time in seconds. setTime reads it back, works out the elapsed
 * seconds and shows days or hours left, and disables the component after seven days.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerBtn : MonoBehaviour
{
  public Text textoTime;
  private double secondsBeforePause;

	// Use this for initialization
	void Start ()
    {
    
  }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void saveTime(int promo_id)
    {
        System.Int64 actTime = DateTime.Now.Ticks;
        TimeSpan totalActTime = new TimeSpan(actTime);
        secondsBeforePause = totalActTime.TotalSeconds;
        PlayerPrefs.SetString("timeActPromo" + promo_id, "" + totalActTime.TotalSeconds);
    }

    public void setTime(int promo_id)
    {
        System.Int64 actualTime = DateTime.Now.Ticks;
        TimeSpan totalTime = new TimeSpan(actualTime);
        string timeF = PlayerPrefs.GetString("timeActPromo" + promo_id);
        double timeFirst = double.Parse(timeF);
        // Elapsed time in whole seconds, truncated toward zero by the cast.
        int timetotal = (int)(totalTime.TotalSeconds - timeFirst); 
        
        // Up to six days shows days. After 129600 s elapsed, (518400 − 129600) / 86400 = 4 by
        // integer division, and adding 2 shows 6.
        if (timetotal <= 518400)
        {
            int dias = (518400 - timetotal) / 86400;
            textoTime.text = GameControll.instance.dataBase.getGUI_Text("eventReminder") + " " + (dias + 2 ) + " " + GameControll.instance.dataBase.getGUI_Text("days");
        }
        else if (timetotal <= 604800)
        {
            // Between six and seven days shows the hours left. At 540000 s elapsed, (604800 −
            // 540000) / 3600 = 18.
            int hora = (604800 - timetotal) / 3600;
            textoTime.text = GameControll.instance.dataBase.getGUI_Text("eventReminder") + " " + hora + " " + GameControll.instance.dataBase.getInGameText("hr");
        }
        else
        {
            // Past seven days the text is left unchanged and only this component is disabled.
            this.enabled = false;
        }
    }
}
