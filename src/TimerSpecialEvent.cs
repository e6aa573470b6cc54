/*
 * Keeps one countdown that survives scene loads and writes it into every object tagged TimerSE.
 * The Timer coroutine ticks once a second and keeps the remaining seconds in contSegundos. Losing
 * focus or quitting saves the clock time and that count to PlayerPrefs. Regaining focus resumes
 * the countdown with whatever time is left, or hides the timers. routineRunning tells startTime
 * whether a countdown is already going.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimerSpecialEvent : MonoBehaviour
{

    /// <summary>
    /// Each entry's parent is what gets shown or hidden, and its first child holds the Text that
    /// displays the time.
    /// </summary>
    public GameObject[] Timers;

    public static TimerSpecialEvent instance = null;

    void Start()
    {

    }
    public void BeginningDirector()
    {
        Debug.Log("EVENTO ACTIVO? " + PlayerPrefs.GetInt("EventEnded"));
        // Counts down tiempoVida seconds only when the EventoActivo preference is 1.
        if (PlayerPrefs.GetInt("EventoActivo") == 1)
        {
            StartCoroutine(Timer(tiempoVida));
        }
    }
    public void findTimersAndLifers()
    {
        if (GameObject.FindGameObjectsWithTag("TimerSE") != null)
        {
            Timers = GameObject.FindGameObjectsWithTag("TimerSE");
        }
        else {
            Timers = new GameObject[0];
        }
    }
    public void UnlimitedLivesActive(int timesUnlimeted)
    {
        StopAllCoroutines();
        StartCoroutine(Timer(timesUnlimeted));
    }
    /// <summary>
    /// The first instance becomes the shared one. A later copy makes the shared instance refresh
    /// its Timers from the newly loaded scene and then destroys itself, so the list follows the
    /// current scene's tagged objects.
    /// </summary>
    void Awake()
    {
        findTimersAndLifers();

        if (instance == null)
        {
            //If instance(accessor variable) is empty set instance to this instance of the class
            instance = this;
            instance.findTimersAndLifers();
        }
        else if (instance != this)
        {   //Inversely, if instance is already set and is not this instance, destroy this instance.
            instance.findTimersAndLifers();

            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }
    void Update()
    {
    }
    public void setTime(int time)
    {
        tiempoVida = time;
    }
    public void startTime()
    {
        Debug.Log("SA " + tiempoVida);
        if (!routineRunning)
        {
            StopAllCoroutines();
            StartCoroutine(Timer(tiempoVida));
        }
    }

    public void showTimer()
    {
        Debug.Log("SHOWIMN ");
        for (int i = 0; i < Timers.Length; i++)
        {
            Timers[i].transform.parent.gameObject.SetActive(true);
        }
    }
    public void hideTimer()
    {
        Debug.Log("SHOWIMN ");
        for (int i = 0; i < Timers.Length; i++)
        {
            Timers[i].transform.parent.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Only clears the flag; a running countdown keeps ticking.
    /// </summary>
    public void stopTIMER()
    {
        routineRunning = false;
    }
    int numVidas = 5;
    int tiempoVida = 3600;
    /// <summary>
    /// Counts whole tiempoVida periods since the saved pause, crediting the time the saved
    /// countdown had already used. With tiempoVida 3600, 1000 seconds left and 3000 seconds away,
    /// (3000 + 2600) / 3600 = 1; negative results become 0.
    /// </summary>
    int livesInPause()
    {

        // Ticks are 100-nanosecond units since year 1, so TotalSeconds is the local clock in
        // seconds, the same scale that is saved at pause.
        long years = System.DateTime.Now.Ticks;
        System.TimeSpan elapsedSpan = new System.TimeSpan(years);

        string segundosPause = PlayerPrefs.GetString("segundospauseSE", "0");
        double secPause = double.Parse(segundosPause);

        int segundosReloj = PlayerPrefs.GetInt("segundosRelojSE");

        int segTranscurridos = (int)(elapsedSpan.TotalSeconds - secPause);

        int vidasPartiales = (segTranscurridos + (tiempoVida - segundosReloj)) / tiempoVida;
        if (vidasPartiales > 0)
            return vidasPartiales;
        else
            return 0;

    }
    double secondsBeforePause;
    /// <summary>
    /// Unity passes true when the app regains focus and false when it loses it.
    /// </summary>
    private void OnApplicationFocus(bool pauseStatus)
    {
        if (pauseStatus)
        {
            long years = System.DateTime.Now.Ticks;
            System.TimeSpan elapsedSpan = new System.TimeSpan(years);

            string segundosPause = PlayerPrefs.GetString("segundospauseSE", "0");
            double secPause = double.Parse(segundosPause);

            int segundosReloj = PlayerPrefs.GetInt("segundosRelojSE");

            // Capping before the cast keeps the away time from overflowing int, as happens when
            // nothing was saved and secPause is 0.
            int segTranscurridos = (int)Math.Min(elapsedSpan.TotalSeconds - secPause, int.MaxValue);
            int falta = 0;
            // With 1000 seconds left at pause, 400 seconds away gives falta 600 and resumes the
            // countdown. 1200 seconds away, or more than tiempoVida, hides the timers and restarts
            // nothing.
            if (segTranscurridos <= tiempoVida)
            {
                if (segTranscurridos > segundosReloj)
                {
                    falta = 0;

                    for (int i = 0; i < Timers.Length; i++)
                    {
                        if (Timers[i] != null)
                        {
                            Timers[i].transform.parent.gameObject.SetActive(false);
                        }

                    }

                }
                else
                {
                    falta = segundosReloj - segTranscurridos;
                    if (falta < 0)
                        falta *= -1;
                }
            }
            else
            {
                falta = 0;
                for (int i = 0; i < Timers.Length; i++)
                {
                    Timers[i].transform.parent.gameObject.SetActive(false);
                }

            }

            if (falta > 0)
            {
                StopAllCoroutines();
                StartCoroutine(Timer(falta));
            }
            else
                routineRunning = false;
        }
        else
        {

            // Losing focus stops the countdown and saves the clock time and remaining seconds,
            // which the branch above reads back.
            StopAllCoroutines();
            routineRunning = false;
            long years = System.DateTime.Now.Ticks;
            System.TimeSpan elapsedSpan = new System.TimeSpan(years);
            secondsBeforePause = elapsedSpan.TotalSeconds;

            PlayerPrefs.SetString("segundospauseSE", "" + elapsedSpan.TotalSeconds);
            PlayerPrefs.SetInt("segundosRelojSE", contSegundos);

        }
    }
    void OnApplicationQuit()
    {
        Debug.Log("Saving ");
        long years = System.DateTime.Now.Ticks;
        System.TimeSpan elapsedSpan = new System.TimeSpan(years);
        PlayerPrefs.SetString("segundospauseSE", "" + elapsedSpan.TotalSeconds);
        Debug.Log("Saving " + elapsedSpan.TotalSeconds);
        PlayerPrefs.SetInt("segundosRelojSE", contSegundos);
        Debug.Log("Saving " + contSegundos);
    }



    public void click()
    {
        SceneManager.LoadScene("MapSpecialEvent");
    }
    private int contSegundos;
    /// <summary>
    /// Decrements before showing, so for a positive start of 60 the first text is 00:59 and 00:00
    /// appears about 59 seconds later, after which the loop ends.
    /// </summary>
    private IEnumerator Timer(int timeSeconds)
    {
        routineRunning = true;
        bool exito = false;
        int cont = timeSeconds;
        Debug.Log("TIMERSS " + cont);
        while (exito == false)
        {
            cont -= 1;
            contSegundos = cont;
            TimeSpan t = TimeSpan.FromSeconds(cont);
            string days = "" + t.Days;
            string hours = "" + t.Hours;
            string minutes = "" + t.Minutes;
            string seconds = "" + t.Seconds;
            Debug.Log("TIMER " + hours + ":" + minutes + ":0" + seconds);

            // With a day or more left, it shows whole days plus one with a localized label, so 1
            // day 3 hours shows 2. The stop check lives only in the other branch.
            if (Convert.ToInt32("" + days) > 0)
            {
                for (int i = 0; i < Timers.Length; i++)
                {
                    Timers[i].transform.GetChild(0).GetComponent<Text>().text = (Convert.ToInt32("" + days) + 1) + " " + GameControll.instance.dataBase.getGUI_Text("diasEvento");

                }
            }
            else
            {
                // Pads each part to two digits; the padded strings still parse, so the hours test
                // below still works.
                if (Convert.ToInt32(seconds) < 10) {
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
                for (int i = 0; i < Timers.Length; i++)
                {
                    // Under an hour, only minutes and seconds are shown, so 754 seconds becomes
                    // 12:34.
                    if (Convert.ToInt32(hours) <= 0)
                    {
                        Timers[i].transform.GetChild(0).GetComponent<Text>().text = minutes + ":" + seconds;
                    }
                    else
                    {
                        Timers[i].transform.GetChild(0).GetComponent<Text>().text = hours + ":" + minutes + ":" + seconds;

                    }

                }

                if (cont == 0)
                {
                    exito = true;
                    Debug.Log("SE ACABO EL DUELO");
                    routineRunning = false;
                }
            }
            yield return new WaitForSeconds(1.00f);

        }
    }
    private bool routineRunning = false;
    int NumberLifes;
    private int timesRepeat;
    bool firstrun = true;

}
