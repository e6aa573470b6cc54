/*
 * Keeps a static instance and a static showWinRoulette flag, and tracks the roulette wait in
 * PlayerPrefs: the last-use time is stored as text, and oneDayPassed compares it with a 13-hour
 * wait, switching between a static and an animated button. Start decides at launch whether the
 * roulette should be offered, from the StackSQL values for Roulette and the highest level reached.
 * Remaining shifts are seeded in Awake, refilled by ResetAds when they reach 0 and counted down by
 * RegisterUse. RouletteEvents uses the same PlayerPrefs keys, so both classes read and write the
 * same saved state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using PrivoDor;

public class RouletteEvent : MonoBehaviour
{
    //State of the button: static when false, animated when true (change the buttons as child of this object).
    public static RouletteEvent m_instance = null;
    public GameObject staticButton;
    public GameObject animatedButton;
    public GameObject roulettepanel;
    public static bool showWinRoulette = false;//mostrar la ruleta ahora
    public UnityEngine.UI.Text m_messageText;

    #region Logic
    /// <summary>
    /// Wait in hours between free spins; oneDayPassed, getTimeToCompleteDay and the notification
    /// delay all use it.
    /// </summary>
    [HideInInspector] public const double m_newHours = 13;
    [HideInInspector] public const int m_shifts = (1);//Roletazos por día.
    public DateTime m_lastTimeUsed;
    public TimeSpan m_differenceTime;
    //Particle effect roulette
    [Header("Particle Effect")]
    public GameObject m_particleEffectObj;
    [HideInInspector] public DOPunchScale doPunchScaleObj;
    #endregion

    #region Unity Methods
    void Awake()
    {
        // Any later instance's Awake overwrites this reference.
        m_instance = this;
        //Initialize Reference
        if (!PlayerPrefs.HasKey("RouletteRemainingShifts"))
        {
            // Seeds the shift count once; an existing value is left as it is.
            PlayerPrefs.SetInt("RouletteRemainingShifts", m_shifts);
        }
    }
    // Use this for initialization
    void Start()
    {
        List<string> actualStack = StackSQL.getValues("Roulette");
        doPunchScaleObj = GetComponent<DOPunchScale>();
        m_messageText.text = GameControll.instance.dataBase.getInGameText("Gift_b");
        // actualStack must hold at least six entries with an integer at index 5, or the indexing
        // or int.Parse throws; e.g. with 7 there, the roulette is offered once the max level is 8
        // or more and the wait has passed.
        if (SqlQuery.getMaxLevel() > int.Parse(actualStack[5]) && oneDayPassed())
        {
            showWinRoulette = true;
            StackSQL.YesAvailable("Roulette");
            // Clears the video flag that BlockRoulette checks before spending a shift.
            PlayerPrefs.SetInt("showroulettevideo",0);
        }
    }

    IEnumerator initLoadCoroutine()
    {
        // After half a second the window opens through ShowCanjeador once a day has passed, or
        // inside the wait if the device is online, shifts remain and the roulette is not already
        // flagged.
        yield return new WaitForSeconds(0.5f);

        if (SqlQuery.getMaxLevel() > 5)
        {
            if (oneDayPassed())
            {
                showWinRoulette = true;
                GetComponent<ShowCanjeador>().showCanjeador();
                GetComponent<ShowCanjeador>().canjeador.GetComponent<TurnRoulette>().ShowWindow();
            }
            else if ((Application.internetReachability != NetworkReachability.NotReachable) && InternetClass.hasConnection() && PlayerPrefs.GetInt("RouletteRemainingShifts") > 0 && !showWinRoulette)
            {
                GetComponent<ShowCanjeador>().showCanjeador();
                GetComponent<ShowCanjeador>().canjeador.GetComponent<TurnRoulette>().ShowWindow();
            }
        }
    }
    #endregion
    #region Canjeador Timer Methods
    public DateTime GetLastTimeUsed()
    {
        if (PlayerPrefs.HasKey("RouletteLastTime"))
        {
            string savedTime = PlayerPrefs.GetString("RouletteLastTime");
            // DateTime.Now.ToString and TryParse both follow the current culture; text that fails
            // to parse counts as never used.
            if (!DateTime.TryParse(savedTime, out m_lastTimeUsed))
            {
                m_lastTimeUsed = DateTime.MinValue;
            }
            return m_lastTimeUsed;
        }
        else
        {
            Debug.Log("Roulette: Roulette has not been used by first time");
            m_lastTimeUsed = DateTime.MinValue;
            return m_lastTimeUsed;
        }
    }

    public void SaveLastTimeUsed()
    {
        PlayerPrefs.SetString("RouletteLastTime", System.DateTime.Now.ToString());
        Debug.Log("Roulette: Ultima vez usado : " + System.DateTime.Now.ToString());
    }

    public bool oneDayPassed()
    {
        // Refreshes m_lastTimeUsed from PlayerPrefs; the return value is not needed because the
        // field is set.
        GetLastTimeUsed();
        // MinValue means never used or unreadable, which allows a spin.
        if (m_lastTimeUsed == DateTime.MinValue)
        {
            Debug.Log("Roulette : Primera vez que se utiliza");
            return true;
        }
        m_differenceTime = DateTime.Now - m_lastTimeUsed;
        //If the time passed since last used is less than the time to play again, then show the "Try again" message and block the roulette
        if (m_differenceTime.TotalHours >= m_newHours)
        {
            Debug.Log("Roulette: Ya pasaron más de 18 horas (" + m_differenceTime.Hours + ")");
            reactiveButton();
            return true;
        }
        else
        {
            Debug.Log("Roulette: Aún no han pasado 18 horas.\nUltima vez utilizado : " + m_lastTimeUsed + "\nFalta : " + String.Format("{0:D2} horas", m_differenceTime.Hours));
            deactiveButton();
            return false;
        }
    }

    public TimeSpan getTimeToCompleteDay()
    {
        GetLastTimeUsed();
        TimeSpan differenceTime = DateTime.Now - m_lastTimeUsed;

        Debug.Log("<color=##467B84>Roulette : Time passed = " + differenceTime.ToString() + "</color>");

        DateTime timeToArrive = m_lastTimeUsed.AddHours(m_newHours);

        Debug.Log("<color=##467B84>Roulette : Time to arrive = " + timeToArrive.ToString() + "</color>");

        // Negative once the wait is over; with no saved time it is MinValue plus 13 hours minus
        // now, a large negative span.
        long ticksOfDifference = timeToArrive.Ticks - System.DateTime.Now.Ticks;
        TimeSpan ticksOfTotalTime = TimeSpan.FromTicks(ticksOfDifference);

        Debug.Log("<color=##467B84>Roulette : Time Span = " + ticksOfTotalTime.TotalHours.ToString() + "</color>");

        return ticksOfTotalTime;
    }

    public void deactiveButton()
    {
        staticButton.SetActive(true);
        animatedButton.SetActive(false);
    }

    public void reactiveButton()
    {
        staticButton.SetActive(false);
        animatedButton.SetActive(true);
    }

    
    //If you've already used the amount of shifts per day, you need to use it the next day/week
    public void ResetAds()
    {
        // Refills to m_shifts only when every shift is spent; a partial count is left as is.
        if (PlayerPrefs.GetInt("RouletteRemainingShifts") == 0)
        {
            PlayerPrefs.SetInt("RouletteRemainingShifts", m_shifts);
            Debug.Log("Roulette Shifts Reset : " + PlayerPrefs.GetInt("RouletteRemainingShifts"));
        }
    }
    public void RegisterUse()
    {
        // Stops at 0, so the count does not go negative here.
        if (PlayerPrefs.GetInt("RouletteRemainingShifts") > 0)
        {
            PlayerPrefs.SetInt("RouletteRemainingShifts", PlayerPrefs.GetInt("RouletteRemainingShifts") - 1);
            Debug.Log("Roulette Shifts -1 : " + PlayerPrefs.GetInt("RouletteRemainingShifts"));
        }
    }
    public void resetRouletteDeviceNotification()
    {
        // 13 hours times 3600 gives a delay of 46800 seconds.
        int numberOfSeconds = System.Convert.ToInt32(m_newHours * 3600);
        LocalNotificationAndroid.SendNotification(2, numberOfSeconds, "Wooly Blast", GameControll.instance.dataBase.getInGameText("newTurn"),
            new Color32(0x2B, 0xD8, 0xE6, 255), true, true, true, "notify_icon_big", LocalNotificationAndroid.NotificationExecuteMode.Inexact);
    }
    #endregion
}
