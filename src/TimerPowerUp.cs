/*
 * Runs a once-per-second countdown on the first Text under this object. At zero it hides this
 * object and shows BtnBuy. runTimer restarts the countdown, and StopTimer ends it early without
 * swapping the objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimerPowerUp : MonoBehaviour
{
    bool routineRunning = default;
    int timesRepeat = default;
    int contSegundos = default;
    int cont = default;
    Text counter = default;
    [SerializeField]
    GameObject BtnBuy = default;
    string namePU = default;
    bool exito = false;

    public void setName(string namePower)
    {
        namePU = namePower;


    }

    public void StopTimer()
    {
        // The loop tests exito only after its one-second wait, so the coroutine ends up to a
        // second later and neither object changes.
        exito = true;


    }

    public void runTimer(int seconds)
    {

        // The search includes inactive children. counter must be found before Timer writes to it.
        counter = GetComponentInChildren<Text>(true);
        // Stops any running countdown, so only one coroutine writes to counter.
        StopAllCoroutines();
        exito = false;
        StartCoroutine(Timer(seconds));
    }
    IEnumerator Timer(int timeSeconds)
    {

        routineRunning = true;
        cont = timeSeconds;
        while (!exito)
        {

            // The count drops before it is displayed, so runTimer(n) first shows n − 1. A start of
            // 0 or below goes negative and never meets the cont == 0 branch, which leaves
            // StopTimer as the only exit.
            cont--;
            contSegundos = cont;
            TimeSpan thms = TimeSpan.FromSeconds(cont);
            string hours = thms.Hours.ToString();
            string minutes = thms.Minutes.ToString();
            string seconds = thms.Seconds.ToString();



            if (Convert.ToInt32(seconds) < 10)
            {
                seconds = "0" + seconds;


            }
            if (Convert.ToInt32(minutes) < 10)
            {
                minutes = "0" + minutes;

            }
            if (Convert.ToInt32(hours) < 10)
            {
                hours = "0" + hours;

            }


            // Under an hour the display is mm:ss, otherwise hh:mm: 599 s shows 09:59, and 5399 s
            // shows 01:29.
            if (Convert.ToInt32(hours) <= 0)
            {
                counter.text = minutes + ":" + seconds;

            }
            else {
                counter.text = hours + ":" + minutes;

            }

            


            if (cont == 0)
            {
                exito = true;
                // Deactivating this GameObject stops its coroutines, so the wait below never
                // resumes.
                gameObject.SetActive(false);
                BtnBuy.SetActive(true);

            }
            yield return new WaitForSeconds(1f);
        }
    }
}
