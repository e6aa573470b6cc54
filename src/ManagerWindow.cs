/*
 * Decides which popup window of the map scene to show, using a priority table read through
 * StackSQL and pointers kept in PlayerPrefs. Start prepares the table and the locked buttons.
 * After a short delay, and only if GameControll allows it, it runs the Review methods, which mark
 * entries available and may force the priority pointers onto one entry, and then ShowWindow.
 * ShowWindow shows the entry from getNextWin when its priority matches the stored pointers, and
 * after a forced entry it puts back the pointers saved in cheatPrio and cheatSubprio.
 * changeAvailable moves the pointers on and can call ShowWindow again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class ManagerWindow : MonoBehaviour {

    /// <summary>
    /// Scene object found by the current entry's tag in ShowWindow or openClick; each of those
    /// calls replaces it.
    /// </summary>
    private GameObject window;
    /// <summary>
    /// Tag of the entry last chosen by ShowWindow. changeAvailable works on this tag, so ShowWindow
    /// must have run first.
    /// </summary>
    private string windowTag;

    public UnityEngine.GameObject mapPortrait;
    public UnityEngine.GameObject WW;

    /// <summary>
    /// roulette1 and endless are the real buttons; while they are locked, ShowButtonUI hides them
    /// behind their fakes, moving endless to hideposition.
    /// </summary>
    public GameObject roulette1, endless, hideposition;
    public GameObject roulette1Fake;
    public Text txtRouletteLVL;

    public GameObject endlessFake;
    public Text txtEndlessLVL;

    /// <summary>
    /// Pointer values saved before a Review method forces PrioridadWin and SubPrioridadWin;
    /// ShowWindow puts them back once the forced window is handled.
    /// </summary>
    [HideInInspector]
    public int cheatPrio,cheatSubprio;
    /// <summary>
    /// True while the pointers are forced. It stops later Review calls from overwriting the saved
    /// values, so cheatPrio keeps the pointer from before the first forcing.
    /// </summary>
    [HideInInspector]
    public bool cheat;
    /// <summary>
    /// Max level at which Get_giftlvl may also be forced while FirstWorldReward is still 0, even
    /// when it is not above LastCompletedLevel.
    /// </summary>
    int LevelGift = 12;

    void Start()
    {
        // When the VersionDBStack key is absent, the table is rebuilt once and the key is set to
        // 2, so later starts skip the rebuild.
        if (!PlayerPrefs.HasKey("VersionDBStack"))
        {
            //rewrite BD
            StackSQL.rewriteBD();
            PlayerPrefs.SetInt("VersionDBStack", 2);
        }
        // Runs on every start, whether or not the stack manager is allowed afterwards.
        ShowButtonUI();
        StartCoroutine(reviewIfAllowStackManagerCoroutine());
    }

    IEnumerator reviewIfAllowStackManagerCoroutine()
    {
        // Waits a tenth of a second before reading GameControll.instance.allowStackManager.
        yield return new WaitForSeconds(0.1f);

        if(GameControll.instance.allowStackManager) {

            Debug.Log("--------->>>>>>>> Stack Manager allowed <<<<<<<<<-----------");

                // Order matters. Each forcing Review overwrites the pointers, so the last one that
                // forces wins: with no lives left, ReviewLifes runs last and LifeWindow takes the
                // pointers. ShowWindow must run after all of them.
                ReviewDatesDB();
                ReviewLevelsDB();
                ReviewStarBottle();
                ReviewDailyReward();
                ReviewLifes();

                ShowWindow();
        }
        else
        {
            Debug.Log("--------->>>>>>>> Stack Manager denied <<<<<<<<<-----------");
        }

    }
	void Update () {
	
	}
    public void ReviewDailyReward()
    {
        // The entry is skipped when index 1 is "0" and forced only when index 7 parses to 1; index
        // 1 becomes the priority and index 2 the subpriority. int.Parse throws on text that is not
        // a number.
        List<string> values = StackSQL.getValues("Daily_reward7");
        if (values[1] != "0" && int.Parse(values[7]) == 1)
        {
            // The pointers are saved only on the first forcing, so a chain of forcings still
            // restores the values from before any of them.
            if (!cheat)
            {
                cheatPrio = PlayerPrefs.GetInt("PrioridadWin");
                cheatSubprio = PlayerPrefs.GetInt("SubPrioridadWin");
            }
            PlayerPrefs.SetInt("OldPrioridadWin", int.Parse(values[1]));
            PlayerPrefs.SetInt("PrioridadWin", int.Parse(values[1]));
            // SubPrioridadWin is stored one below the entry's subpriority, e.g. subpriority 3
            // stores 2. OldPrioridadWin is set equal to PrioridadWin so that ShowWindow takes its
            // show branch.
            PlayerPrefs.SetInt("SubPrioridadWin", int.Parse(values[2]) - 1);
            cheat = true;
        }
    }
    public void ShowButtonUI()
    {
        // Index 5 holds the unlock level. With unlock level 10 and max level 7, the roulette is
        // scaled to zero and the fake shows "LVL 10".
        List<string> values = StackSQL.getValues("Roulette");

        if (SqlQuery.getMaxLevel() < int.Parse(values[5]))
        {
            roulette1.transform.localScale = new Vector3(0, 0, 0);
            roulette1Fake.SetActive(true);
            txtRouletteLVL.text = "LVL " + values[5];
        }

        // Endless is moved to hideposition rather than scaled, and its fake gets the same kind of
        // level text.
        values = StackSQL.getValues("Endless");
        if (SqlQuery.getMaxLevel() < int.Parse(values[5]))
        {
            endless.transform.position = hideposition.transform.position;
            endlessFake.SetActive(true);
            txtEndlessLVL.text = "LVL " + values[5];
        }
    }

    public void ReviewLifes()
    {
        // Zero or negative lives makes LifeWindow available and forces the pointers to it, in the
        // same way as the other Review methods.
        if (PlayerPrefs.GetInt("Lifes") <= 0)
        {
            StackSQL.YesAvailable("LifeWindow");

            List<string> values = StackSQL.getValues("LifeWindow");

            if (!cheat)
            {
                cheatPrio = PlayerPrefs.GetInt("PrioridadWin");
                cheatSubprio = PlayerPrefs.GetInt("SubPrioridadWin");
            }
            PlayerPrefs.SetInt("OldPrioridadWin", int.Parse(values[1]));
            PlayerPrefs.SetInt("PrioridadWin", int.Parse(values[1]));
            PlayerPrefs.SetInt("SubPrioridadWin", int.Parse(values[2]) - 1);
            cheat = true;
        }
    }
    /// <summary>
    /// Walks each priority from 1 up to getMaxPrioridad and, within each priority, the
    /// subpriorities while confirmNext returns 1. It makes available each entry whose date range
    /// contains the current time.
    /// </summary>
    public  void ReviewDatesDB()//crea recurrentes
    {
        List<string> values = new List<string>();
        string windows;
        string fecha, fecha2;
        string[] dates;
        DateTime Check, Check2;
        int prioridad = 1;
        int subprioridad = 1;

        // getMaxPrioridad is read again on every pass, and the walk ends once prioridad goes past
        // it.
        while (prioridad <= StackSQL.getMaxPrioridad())
        {
            values = StackSQL.checkDate(prioridad, subprioridad);
            // Index 1 is split at each '-', and its first two parts are parsed with DateTime.Parse
            // as start and end. The check includes both ends.
            if (values[1] != "0")
            {
                dates = values[1].Split('-');
                fecha = dates[0];
                fecha2 = dates[1];
                Check = DateTime.Parse(fecha);
                Check2 = DateTime.Parse(fecha2);
                if (DateTime.Now >= Check && DateTime.Now <= Check2)
                {
                    windows = values[0];
                    StackSQL.YesAvailable(windows);
                    // For the two event entries, availability ends up on only while the matching
                    // EventoVisto key is 0, so a seen event stays off even inside its range.
                    if (windows == "SE_win" || windows == "SE_win2")
                    {
                        StackSQL.NoAvailable(windows);
                        if (windows == "SE_win" && PlayerPrefs.GetInt("EventoVisto") == 0)
                        {
                            StackSQL.YesAvailable(windows);
                        }
                        if (windows == "SE_win2" && PlayerPrefs.GetInt("EventoVisto2") == 0)
                        {
                            StackSQL.YesAvailable(windows);
                        }
                    }
                }
            }
            // A result of 1 moves to the next subpriority; any other result starts the next
            // priority at subpriority 1.
            if (StackSQL.confirmNext(prioridad, subprioridad) == 1)
            {
                subprioridad++;
            }
            else
            {
                prioridad++;
                subprioridad = 1;
            }
        }
    }
    /// <summary>
    /// Uses the same priority walk as ReviewDatesDB, but matches each entry's comma-separated level
    /// list against the player's max level.
    /// </summary>
    public void ReviewLevelsDB()
    {
        List<string> values = new List<string>();
        string[] Levels;

        int prioridad = 1;
        int subprioridad = 1;
        while (prioridad <= StackSQL.getMaxPrioridad())
        {
            values = StackSQL.checkLvls(prioridad, subprioridad);
            if (values[1] != "0")
            {
                // Each item is compared as text with the max level's digits: "5,10,15" matches at
                // max level 10, while an item with a space, such as " 10", does not.
                Levels = values[1].Split(',');
                foreach (string s in Levels)
                {
                    if (s == SqlQuery.getMaxLevel().ToString())
                    {
                        // Any matched entry becomes available, but only the four named below also
                        // force the pointers, using the walk's current priority and subpriority.
                        StackSQL.YesAvailable(values[0]);
                        if (values[0] == "Get_giftlvl")
                        {
                            // The gift forces only when max level is past the last completed
                            // level, or equals LevelGift while FirstWorldReward is 0.
                            if (SqlQuery.getMaxLevel() > PlayerPrefs.GetInt("LastCompletedLevel") || (SqlQuery.getMaxLevel() == LevelGift && PlayerPrefs.GetInt("FirstWorldReward") == 0))
                            {
                                if (!cheat)
                                {
                                    cheatPrio = PlayerPrefs.GetInt("PrioridadWin");
                                    cheatSubprio = PlayerPrefs.GetInt("SubPrioridadWin");
                                }
                                PlayerPrefs.SetInt("OldPrioridadWin", prioridad);
                                PlayerPrefs.SetInt("PrioridadWin", prioridad);
                                PlayerPrefs.SetInt("SubPrioridadWin", subprioridad - 1);
                                cheat = true;
                            }

                        }
                        if (values[0] == "RateUs")
                        {
                            if (!cheat)
                            {
                                cheatPrio = PlayerPrefs.GetInt("PrioridadWin");
                                cheatSubprio = PlayerPrefs.GetInt("SubPrioridadWin");
                            }
                            PlayerPrefs.SetInt("OldPrioridadWin", prioridad);
                            PlayerPrefs.SetInt("PrioridadWin", prioridad);
                            PlayerPrefs.SetInt("SubPrioridadWin", subprioridad - 1);
                            cheat = true;
                        }
                        if (values[0] == "Store")
                        {
                            if (!cheat)
                            {
                                cheatPrio = PlayerPrefs.GetInt("PrioridadWin");
                                cheatSubprio = PlayerPrefs.GetInt("SubPrioridadWin");
                            }
                            PlayerPrefs.SetInt("OldPrioridadWin", prioridad);
                            PlayerPrefs.SetInt("PrioridadWin", prioridad);
                            PlayerPrefs.SetInt("SubPrioridadWin", subprioridad - 1);
                            cheat = true;
                        }
                        if (values[0] == "Endless")
                        {
                            if (!cheat)
                            {
                                cheatPrio = PlayerPrefs.GetInt("PrioridadWin");
                                cheatSubprio = PlayerPrefs.GetInt("SubPrioridadWin");
                            }
                            PlayerPrefs.SetInt("OldPrioridadWin", prioridad);
                            PlayerPrefs.SetInt("PrioridadWin", prioridad);
                            PlayerPrefs.SetInt("SubPrioridadWin", subprioridad - 1);
                            cheat = true;
                        }
                    }
                }
            }

            if (StackSQL.confirmNext(prioridad, subprioridad) == 1)
            {
                subprioridad++;
            }
            else
            {
                prioridad++;
                subprioridad = 1;
            }
        }
    }
    /// <summary>
    /// Same test as ReviewDailyReward, applied to the StarBottle entry.
    /// </summary>
    public void ReviewStarBottle()
    { 
        List<string> values = StackSQL.getValues("StarBottle");
        if (values[1] != "0" && int.Parse(values[7]) == 1)
        {
            if (!cheat)
            {
                cheatPrio = PlayerPrefs.GetInt("PrioridadWin");
                cheatSubprio = PlayerPrefs.GetInt("SubPrioridadWin");
            }
            PlayerPrefs.SetInt("OldPrioridadWin", int.Parse(values[1]));
            PlayerPrefs.SetInt("PrioridadWin", int.Parse(values[1]));
            PlayerPrefs.SetInt("SubPrioridadWin", int.Parse(values[2]) - 1);
            cheat = true;
        }
    }

    /// <summary>
    /// Shows the second event window directly, without any of ShowWindow's level or priority
    /// checks.
    /// </summary>
    public void openClick()//Seasonal
    {
        string windows = "SE_win2";
        window = GameObject.FindWithTag(windows);
        window.GetComponent<ShowEvent>().ShowSpecialEventWindow2();
    }

    /// <summary>
    /// Shows at most one window per call. Index 0 of the entry is its tag, index 1 its priority and
    /// index 4 a flag for the portrait move.
    /// </summary>
    public void ShowWindow()
    {
        List<string> values = new List<string>();
        int prioold = 0;
        int otra = 0;
        string windows;
        int hide = 0;
        int num = 0;

        values = StackSQL.getNextWin();
 
        // When there is no entry and PrioridadWin is 0, getNextWin is asked once more.
        if (values.Count == 0 && PlayerPrefs.GetInt("PrioridadWin") == 0)
        {
            values = StackSQL.getNextWin();
        }

        if (values.Count !=0)
        {
            // prioold falls back to the entry's priority when OldPrioridadWin is absent or 0.
            if (PlayerPrefs.HasKey("OldPrioridadWin"))
            {
                prioold = PlayerPrefs.GetInt("OldPrioridadWin");
            }
            if (prioold == 0)
            {
                prioold = int.Parse(values[1]);
            }
            windows = values[0];
            windowTag = windows;
            window = GameObject.FindWithTag(windows);
            Debug.Log(windows);
            // TryParse leaves otra at 0 when index 4 is not a number.
            int.TryParse(values[4], out otra);

            // When the pointers disagree, nothing is shown; the else branch instead sets both to
            // the entry's priority, with subpriority 0.
            if (prioold == PlayerPrefs.GetInt("PrioridadWin"))
            {
                // The portrait moves only for flagged entries, and only when backWinLvl is 1 and
                // max level is not 1.
                if (otra == 1 && PlayerPrefs.GetInt("backWinLvl") == 1 && SqlQuery.getMaxLevel() != 1)
                {
                    mapPortrait.GetComponent<MoveOnPath>().movePortrait();
                }
                if (windows != null)
                {                  
                    switch (windows)
                    {
                        case "StarBottle":                            
                            window.GetComponent<WindowAnimation>().ShowWindow();
                            // After a forced window is shown, the saved pointers are put back and
                            // the flag is cleared, so the next forcing saves fresh values.
                            if (cheat)
                            {
                                cheat = false;
                                PlayerPrefs.SetInt("OldPrioridadWin", cheatPrio);
                                PlayerPrefs.SetInt("PrioridadWin", cheatPrio);
                                PlayerPrefs.SetInt("SubPrioridadWin", cheatSubprio);
                            }
                            break;
                        // Store shows only when backWinLvl is 1; otherwise nothing happens here
                        // and the entry stays available.
                        case "Store":
                            if (PlayerPrefs.GetInt("backWinLvl") == 1)
                            {
                                num = SqlQuery.getMaxLevel();                            
                                // Max level picks a promo slot, and levels not listed leave hide
                                // at 0. Level 62 gives hide 2 and sets promo2 to 2; level 30 sets
                                // promo0 to 0.
                                switch (num)
                                {
                                    case 7: //prel 2
                                    case 14:                            
                                        hide = 1;
                                        break;
                                    case 21: //prel3
                                    case 62:
                                        hide = 2;
                                        break;
                                    case 48: //prel1
                                        hide = 3;
                                        break;
                                    case 109: //prel4
                                    case 160:
                                        hide = 4;
                                        break;
                                }
                                PlayerPrefs.SetInt("promo", 1);
                                PlayerPrefs.SetInt("promo" + hide, hide);
                                WW.GetComponent<SetPromos>().setPromos();                                                               
                                WW.GetComponent<SetPromos>().saveTimePromo(hide);
                                // backWinLvl is cleared after showing, so this branch runs only
                                // once each time the key is set to 1.
                                window.GetComponent<ShowNewStore>().ShowWindow();                                
                                PlayerPrefs.SetInt("backWinLvl", 0);
                                StackSQL.NoAvailable(windows);
                                if (cheat)
                                {
                                    cheat = false;
                                    PlayerPrefs.SetInt("OldPrioridadWin", cheatPrio);
                                    PlayerPrefs.SetInt("PrioridadWin", cheatPrio);
                                    PlayerPrefs.SetInt("SubPrioridadWin", cheatSubprio);
                                }
                            }
                            break;
                        case "Roulette":
                            window.GetComponent<TurnRoulette>().ShowWindow();                            
                            break;
                        // With backWinLvl at 1, the level window opens after waitMovePortrait's
                        // delay; otherwise the entry is only made unavailable.
                        case "LevelWindow":
                            if (PlayerPrefs.GetInt("backWinLvl") == 1)
                            {
                                StartCoroutine(waitMovePortrait(window));
                                PlayerPrefs.SetInt("backWinLvl", 0);
                            }
                            else
                            {
                                StackSQL.NoAvailable(windows);                              
                            }                         
                            break;
                        case "LifeWindow":
                            window.GetComponent<LifeShowGet>().ShowWindow();
                            if (cheat)
                            {
                                cheat = false;
                                PlayerPrefs.SetInt("OldPrioridadWin", cheatPrio);
                                PlayerPrefs.SetInt("PrioridadWin", cheatPrio);
                                PlayerPrefs.SetInt("SubPrioridadWin", cheatSubprio);
                            }
                            StackSQL.NoAvailable(windows);
                            break;
                        case "SE_win":
                            // Both event windows need max level 24 or more; below that, nothing is
                            // shown and the entry stays available.
                            if (SqlQuery.getMaxLevel() >= 24)
                            {
                                window.GetComponent<ShowEvent>().ShowSpecialEventWindow();                               
                            }                           
                            break;
                        case "SE_win2":
                            if (SqlQuery.getMaxLevel() >= 24)
                            {
                                window.GetComponent<ShowEvent>().ShowSpecialEventWindow2();                                
                            }                            
                            break;
                        case "RateUs":
                            if (PlayerPrefs.GetInt("backWinLvl") == 1)
                            {
                                // If the dialog was already rated, changeAvailable moves past the
                                // entry and may call ShowWindow again for the next one.
                                if (!PaperPlaneTools.RateBox.Instance.Statistics.DialogIsRated){
                                    PaperPlaneTools.RateBox.Instance.Show();
                                }else if(PaperPlaneTools.RateBox.Instance.Statistics.DialogIsRated){
                                    changeAvailable();
                                }
                                if (cheat)
                                {
                                    cheat = false;
                                    PlayerPrefs.SetInt("OldPrioridadWin", cheatPrio);
                                    PlayerPrefs.SetInt("PrioridadWin", cheatPrio);
                                    PlayerPrefs.SetInt("SubPrioridadWin", cheatSubprio);
                                }
                                PlayerPrefs.SetInt("backWinLvl", 0);
                            }
                            // RateUs is made unavailable even when backWinLvl is not 1.
                            StackSQL.NoAvailable("RateUs");
                            break;
                        case "SeasonSale":
                            window.GetComponent<CloseWindowSale>().ShowWindow();
                            break;
                        case "Get_giftlvl":
                            // The gift is shown and made unavailable only when backWinLvl is 1.
                            if (PlayerPrefs.GetInt("backWinLvl") == 1)
                            {
                                window.GetComponent<MapGifts>().ShowPresentWindow();
                                if (cheat)
                                {
                                    cheat = false;
                                    PlayerPrefs.SetInt("OldPrioridadWin", cheatPrio);
                                    PlayerPrefs.SetInt("PrioridadWin", cheatPrio);
                                    PlayerPrefs.SetInt("SubPrioridadWin", cheatSubprio);
                                }
                                StackSQL.NoAvailable("Get_giftlvl");
                            }
                            break;
                        case "Endless":
                            window.GetComponent<LoadEndlessMode>().ShowWindow();
                            if (cheat)
                            {
                                cheat = false;
                                PlayerPrefs.SetInt("OldPrioridadWin", cheatPrio);
                                PlayerPrefs.SetInt("PrioridadWin", cheatPrio);
                                PlayerPrefs.SetInt("SubPrioridadWin", cheatSubprio);
                            }
                            StackSQL.NoAvailable("Endless");
                            break;
                        case "DeepLink":
                            window.GetComponent<ClaimCoins>().ShowWindow();
                            break;
                        // This case shows nothing; it only puts the saved pointers back.
                        case "Daily_reward7":
                            if (cheat)
                            {
                                cheat = false;
                                PlayerPrefs.SetInt("OldPrioridadWin", cheatPrio);
                                PlayerPrefs.SetInt("PrioridadWin", cheatPrio);
                                PlayerPrefs.SetInt("SubPrioridadWin", cheatSubprio);
                            }
                            break;
                    }                    
                }
            }
            else
            {
                // This branch only realigns the pointers, so a later ShowWindow call can then show
                // this entry.
                PlayerPrefs.SetInt("OldPrioridadWin",int.Parse(values[1]));
                PlayerPrefs.SetInt("PrioridadWin", int.Parse(values[1]));
                PlayerPrefs.SetInt("SubPrioridadWin", 0);

            }
        }        
    }

    /// <summary>
    /// Waits three seconds, then shows the level window and clears both its availability and
    /// backWinLvl.
    /// </summary>
    IEnumerator waitMovePortrait(GameObject window)
    {
        yield return new WaitForSeconds(3f);
        window.GetComponent<MoveOnPath>().ShowWindow();
        StackSQL.NoAvailable("LevelWindow");
        PlayerPrefs.SetInt("backWinLvl", 0);
    }

    /// <summary>
    /// Moves past the current entry, first making it unavailable when getOnce is 1. If confirmNext
    /// reports another subpriority, ShowWindow is called at once. Otherwise the priority goes up by
    /// one, e.g. 3 to 4, with subpriority 0, and nothing is shown until ShowWindow runs again.
    /// </summary>
    public void changeAvailable()
    {
        if (StackSQL.getOnce(windowTag)== 1)
        {
            StackSQL.NoAvailable(windowTag);
        }
        
        if (StackSQL.confirmNext(PlayerPrefs.GetInt("PrioridadWin"), PlayerPrefs.GetInt("SubPrioridadWin")) == 1)//mismo subrango
        {
            ShowWindow();
        }
        else
        {//diferente sub
            PlayerPrefs.SetInt("OldPrioridadWin", PlayerPrefs.GetInt("PrioridadWin") + 1);
            PlayerPrefs.SetInt("PrioridadWin", PlayerPrefs.GetInt("PrioridadWin") + 1);
            
            PlayerPrefs.SetInt("SubPrioridadWin", 0);
        }
    }

}
