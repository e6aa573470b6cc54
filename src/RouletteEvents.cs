/*
 * Holds the wait and shift state that RouletteController uses: the last-use time saved as text in
 * PlayerPrefs, a 13-hour wait and a refill of 2 shifts. OneDayPassed compares the saved time with
 * now and pushes the result into IsSpinAvailable, whose setter also switches the button controller
 * between active and inactive. Start decides at launch whether the roulette is flagged for
 * display, from the level reached, the tutorial and unlock flags and the video flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PrivoDor;


public class RouletteEvents : MonoBehaviour
{
    #region definition variables
    [SerializeField] private GameObject roulettePanel;
    internal const int shifts = 2;//Roulette shifts a day
    internal const double newHours = 13;
    internal DOPunchScale doPunchScaleObj;
    [SerializeField] private DateTime lastTimeUsed;
    [Header("Button Controller")]
    [SerializeField] private RouletteButtonController buttonController;
    private bool isSpinAvailable;
    #endregion definition variables
    #region Logic
    public bool IsSpinAvailable
    {
        get { return isSpinAvailable; }
        set
        {
            isSpinAvailable = value;
            // Any exception from the button controller, such as when it is not assigned yet, is
            // caught and logged, and the flag stays stored.
            try {
                buttonController.ButtonState = (isSpinAvailable)?ButtonController.ButtonStates.active : ButtonController.ButtonStates.inactive;
            } catch {
                Debug.LogWarning("Not initialized yet.");
            }
            
        }
    }
    public DateTime LastTimeUsed
    {
        get
        {
            // Read from PlayerPrefs on every access; a missing or unparsable value gives MinValue.
            if (PlayerPrefs.HasKey("RouletteLastTime"))
            {
                string savedTime = PlayerPrefs.GetString("RouletteLastTime");
                if (!DateTime.TryParse(savedTime, out lastTimeUsed))
                    lastTimeUsed = DateTime.MinValue;
            }else
            {

                lastTimeUsed = DateTime.MinValue;
            }

            return lastTimeUsed;
        }
    }
    private void Awake()
    {
        doPunchScaleObj = GetComponent<DOPunchScale>();
    }
    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("RouletteRemainingShifts"))
            PlayerPrefs.SetInt("RouletteRemainingShifts", shifts);

        int bonus_level = 22;
        int maxLevel = SqlQuery.getMaxLevel();
        int currentWorld = GameControll.instance.GetWorldNumber(maxLevel);
        // With bonus_level 22, world 0 gives 3, world 1 gives 28 and world 2 gives 53; the
        // roulette is skipped when the highest level equals this value.
        int realLevel = ((currentWorld + 1) * 25) - bonus_level;
            if (maxLevel > 8 && maxLevel != realLevel 
            && PlayerPrefs.GetInt("tutorialFlag") == 0 
            &&  PlayerPrefs.GetInt("SreenshotUnlock") != 0 )
        {
            // Either a passed wait or a cleared video flag marks the roulette available and clears
            // the flag.
            if (OneDayPassed() || PlayerPrefs.GetInt("showroulettevideo") == 0)
            {
                showWinRoulette = true;
                StackSQL.YesAvailable("Roulette");
                PlayerPrefs.SetInt("showroulettevideo", 0);
            }

            // A second chance after a watched video needs the flag still at 1, a valid
            // second-video day from GameControll and shifts left; that day is saved before the
            // roulette is flagged.
            if (PlayerPrefs.GetInt("showroulettevideo") == 1 && GameControll.instance.isValidSecondVideoRoulette() && PlayerPrefs.GetInt("RouletteRemainingShifts") != 0)
            {
                GameControll.instance.saveSecondVideoDay();
                showWinRoulette = true;
                StackSQL.YesAvailable("Roulette");
            }
        }
    }
    #endregion
    #region Canjeador Timer Methods
    public void SaveLastTimeUsed()
    {
        PlayerPrefs.SetString("RouletteLastTime", System.DateTime.Now.ToString());
    }

    /// <summary>
    /// Returns true if newHours have passed since the roulette was last used.
    /// </summary>
    /// <returns></returns>
    public bool OneDayPassed()
    {
        
        // A never-used or unreadable time gives MinValue, so the difference is huge and a spin is
        // allowed.
        TimeSpan differenceTime = DateTime.Now - LastTimeUsed;
        //Definition of Round Avialable or not
        IsSpinAvailable = differenceTime.TotalHours >= newHours;
        return isSpinAvailable;
    }
    public TimeSpan GetTimeToCompleteDay()
    {
        DateTime timeToArrive = LastTimeUsed.AddHours(newHours);
        // Negative once the wait has passed.
        TimeSpan timeSpan = TimeSpan.FromTicks(timeToArrive.Ticks - System.DateTime.Now.Ticks);
        return timeSpan;
    }
    //If you've already used the amount of shifts per day, you need to use it the next day/week
    public void ResetAds()
    {
        // Refills to 2 only from 0; partial counts stay.
        if (PlayerPrefs.GetInt("RouletteRemainingShifts") == 0)
        {
            PlayerPrefs.SetInt("RouletteRemainingShifts", shifts);
        }
    }
    public void RegisterUse()
    {
        int actualRoulettesLeft = PlayerPrefs.GetInt("RouletteRemainingShifts");
        if (actualRoulettesLeft > 0)
        {
            PlayerPrefs.SetInt("RouletteRemainingShifts", actualRoulettesLeft - 1);
        }
    }
    public void ResetRouletteDeviceNotification()
    {
        // FromHours(13).TotalSeconds gives 46800.
        int numberOfSeconds = System.Convert.ToInt32(TimeSpan.FromHours(newHours).TotalSeconds);
        LocalNotificationAndroid.SendNotification(2, numberOfSeconds,"Wooly Blast",
            GameControll.instance.dataBase.getInGameText("newTurn"),
            new Color32(0x2B, 0xD8, 0xE6, 255), true, true, true, "notify_icon_big", LocalNotificationAndroid.NotificationExecuteMode.Inexact);
    }
    #endregion
    public static bool showWinRoulette = false;//mostrar la ruleta ahora (equivale a isSpinAvailable)
}
