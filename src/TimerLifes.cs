/*
 * Counts down 30-second cycles on timerText and adds one life to PlayerPrefs and LifesText at the
 * end of each. It chains a new cycle until the requested count runs out, then shows FULL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class TimerLifes : MonoBehaviour
{

    public Text timerText;
    public Text LifesText;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// At least one life is added even when times is 0 or less, because the count is checked only
    /// after the first cycle.
    /// </summary>
    public void startTime(int times)
    {

        StartCoroutine(Timer(30, times));
    }

    IEnumerator Timer(int timeSeconds, int timesRepeat)
    {
        bool exito = false;
        int cont = timeSeconds;
        while (!exito)
        {

            // The count drops before it is displayed, so the first frame shows 00:29. The life
            // arrives about 29 seconds after the start, after 29 one-second waits.
            cont--;
            TimeSpan thms = TimeSpan.FromSeconds(cont);
            string hours = thms.Hours.ToString();
            string minutes = thms.Minutes.ToString();
            string seconds = thms.Seconds.ToString();

            // Pads single digits, so 5 seconds shows as 05.
            if (Convert.ToInt32(seconds) < 10)
            {
                seconds = "0" + seconds;


            }
            if (Convert.ToInt32(minutes) < 10)
            {
                minutes = "0" + minutes;

            }
            timerText.text = minutes + ":" + seconds;

            if (cont == 0)
            {
                exito = true;
                int Lifes = PlayerPrefs.GetInt("Lifes");
                PlayerPrefs.SetInt("Lifes", Lifes + 1);
                LifesText.text = (Lifes + 1).ToString();
                timesRepeat = timesRepeat - 1;
                if (timesRepeat > 0)
                {
                    // The next cycle starts in the same frame and overwrites 00:00 with 00:29.
                    // This cycle ends after its final wait because exito is set.
                    StartCoroutine(Timer(30, timesRepeat));

                }
                else
                {
                    timerText.text = "FULL";
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
