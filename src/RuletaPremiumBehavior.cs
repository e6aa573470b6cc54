/*
 * Runs a premium roulette period of TotalDays days and adds one throw for each day that passes,
 * then shows the days left and the spin count. It counts days by day-of-year numbers kept in
 * PlayerPrefs: RouleteDay marks the start of the period and TrowsDay the last day throws were
 * added. While RuletaES is not 1, both anchors are reset to today on each call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RuletaPremiumBehavior : MonoBehaviour {
    public Text TrowsLeftText;
    public Text DaysLeftText;
    public Text SpinsNumberText;
    public int TotalDays = 7;
    public int TotalTrows = 7;
    private int daysLeft;
    private int diferenceOfDays;
    public int increase;
    /// <summary>
    /// Starting throw count; later overwritten with the stored count for display.
    /// </summary>
    public int trowsPerDay = 1;

    [SerializeField] private WindowAnimation buyPremiumWindowAnimations;
    public WindowAnimation BuyPremiumWindowAnimations
    {
        get
        {
            return buyPremiumWindowAnimations;
        }
    }

    private RouletteController ruletaControll;

    void Awake()
    {
        // Fetched in Awake so it exists before Start calls SetUpPremium.
        ruletaControll = GetComponent<RouletteController>();
    }

    // Use this for initialization
    void Start () {
		SetUpPremium();
	}
	
	[ContextMenu("Update Premium")]
    public void SetUpPremium()
    {
        int date = DateTime.Now.DayOfYear;
        
        if (PlayerPrefs.GetInt("RuletaES") == 1)
        {
            // First run of a period: both anchors become today and the full TotalDays is shown.
            if (!PlayerPrefs.HasKey("RouleteDay"))
            {
                PlayerPrefs.SetInt("RouleteDay", date);
                PlayerPrefs.SetInt("TrowsDay", date);
                DaysLeftText.text = TotalDays + " " + GameControll.instance.dataBase.getInGameText("days");
            }
            else
            {
                // A period started on day 100 and checked on day 103 gives 3 days elapsed and 7 -
                // 3 = 4 left.
                diferenceOfDays = date - PlayerPrefs.GetInt("RouleteDay");
                daysLeft = TotalDays - diferenceOfDays;
                // At zero or fewer days the roulette texts are switched off and the premium flag
                // cleared, but the count is still written below.
                if (daysLeft <= 0)
                {
                    ruletaControll.DeactivateRouleteTexts();
                    PlayerPrefs.SetInt("RuletaES", 0);
                }   
                DaysLeftText.text = daysLeft + " " + GameControll.instance.dataBase.getInGameText("days");
            }

            if (!PlayerPrefs.HasKey("PreRoulleteThrows"))
            {
                PlayerPrefs.SetInt("PreRoulleteThrows", trowsPerDay);
                TrowsLeftText.text = GameControll.instance.dataBase.getInGameText("spinAvailableSingular");
                SpinsNumberText.text = string.Empty+trowsPerDay;
            }
            else
            {
                // Adds one throw per day since the last credit: with 2 stored, TrowsDay 100 and
                // today 102, the count becomes 4 and TrowsDay 102.
                int nextDay =  date - PlayerPrefs.GetInt("TrowsDay");

                PlayerPrefs.SetInt("PreRoulleteThrows", PlayerPrefs.GetInt("PreRoulleteThrows") + nextDay);

                // The anchor moves only when days have passed, so repeated calls on the same day
                // add nothing.
                if (nextDay != 0)
                {
                    PlayerPrefs.SetInt("TrowsDay",date);
                } 

                trowsPerDay = PlayerPrefs.GetInt("PreRoulleteThrows");

                        
                // The singular label is used only for exactly 1; 0 and higher counts use the
                // plural.
                if (trowsPerDay == 1)
                {
                    TrowsLeftText.text = GameControll.instance.dataBase.getInGameText("spinAvailableSingular");
                    SpinsNumberText.text = string.Empty+trowsPerDay;
                }
                else
                {
                    TrowsLeftText.text = GameControll.instance.dataBase.getInGameText("spinAvailablePlural");
                    SpinsNumberText.text = string.Empty+trowsPerDay;
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("RouleteDay", date);
            PlayerPrefs.SetInt("TrowsDay", date);
        }
    }
}
