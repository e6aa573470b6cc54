/*
 * Picks which pop-up window to show, one at a time, from a stack of window tags held by StackSQL.
 * On start, after a short delay and only when GameControll allows it, checkTagActivation marks
 * each tag available or not from its level list and date range. getWindowToShow then takes the
 * first row StackSQL returns and hands its name to showWindow. showWindow shows the matching
 * window, often gated by PlayerPrefs flags such as backflvl, marks that tag unavailable and stores
 * its priority. closeStack repeats the lookup so the next window follows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PaperPlaneTools;
using UnityEngine;
using UnityEngine.Assertions;


public class ManagerWindow_v2 : MonoBehaviour {

    //variables
    [SerializeField]
    private GameObject newStore;
    [SerializeField]
    private GameObject windowOffer;
    [SerializeField]
    private GameObject portrait;
    [SerializeField]
    private GameObject swiper;
    [SerializeField]
    private GameObject roulletteWindow;
    /// <summary>
    /// Extra seconds to wait, after the first 0.1 second delay, before the stack is checked.
    /// </summary>
    public float startTimer;
    private GameObject window;
    private string tagName;
    /// <summary>
    /// Row from StackSQL.getWindowInfo: element 0 is the window tag and element 1 its priority as
    /// an integer string.
    /// </summary>
    private List<string> tagInfo;
    private static Dictionary<string, int> aca;

    //Methods
    //Constructor
    public ManagerWindow_v2() {

    }

    //initialitation of values
    void Awake() {
        // Rebuilds the stack database when the stored version is missing or differs from 10, then
        // stores 10, so later launches skip the rebuild until that number changes.
        if (PlayerPrefs.HasKey("VersionDBStack")) {
            if (PlayerPrefs.GetInt("VersionDBStack") != 10) {
                StackSQL.rewriteBD();
                PlayerPrefs.SetInt("VersionDBStack", 10);
            }
        } else {
            StackSQL.rewriteBD();
            PlayerPrefs.SetInt("VersionDBStack", 10);
        }
    }

    // Use this for initialization
    void Start() {
        StartCoroutine(reviewIfAllowStackManagerCoroutine());
    }

    private IEnumerator reviewIfAllowStackManagerCoroutine() {
        // allowStackManager is read only after this wait, so it is checked at least 0.1 seconds
        // after Start rather than during it.
        yield return new WaitForSeconds(0.1f);

        if (GameControll.instance.allowStackManager) {
            yield return new WaitForSeconds(startTimer);
            // Availability is refreshed first so the row picked next reflects the current level
            // and date.
            checkTagActivation();
            getWindowToShow();
        }
    }

    public void getWindowToShow() {
        int priority = 0;
        // An empty list means nothing is pending and no window is shown.
        tagInfo = StackSQL.getWindowInfo();
        if (tagInfo.Count != 0) {
            if (PlayerPrefs.HasKey("mPriority")) {
                priority = PlayerPrefs.GetInt("mPriority");
            }
            showWindow(tagInfo[0]);
        }
    }

    public void showWindows() {
        List<string> myInfo = StackSQL.getWindowInfo();
        if (myInfo == null || myInfo.Count == 0) {
            return;
        }
        // Element 6 holds a start and end date joined by a dash and element 5 a comma list of
        // levels; "0" in either means that limit is not set.
        tagName = myInfo[0];
        if (myInfo != null && myInfo[6] != "0") {
            string[] dates = myInfo[6].Split('-');
            DateTime wwsw = DateTime.Parse(dates[0]);
            DateTime endDate = DateTime.Parse(dates[1]);
            if (DateTime.Now >= wwsw && DateTime.Now <= endDate) {
                if (myInfo[5] != "0") {
                    string[] lvlList = myInfo[5].Split(',');
                    List<string> lvlLimitList = new List<string>();
                    foreach (string lvlInfo in lvlList) {
                        lvlLimitList.Add(lvlInfo);
                    }
                    if (lvlLimitList.Contains("" + SqlQuery.getMaxLevel())) {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called when a window closes so the next available window in the stack is shown.
    /// </summary>
    public void closeStack() {
        getWindowToShow();
    }

    public void showWindow(string nameWindow) {
        // GameObject.FindWithTag only finds active objects, so the roulette window must be
        // switched on before the lookup below.
        if (nameWindow == "Roulette") {
            roulletteWindow.SetActive(true);
        }
        window = GameObject.FindWithTag(nameWindow);
        switch (nameWindow) {
            case "StarBottle":
                window.GetComponent<WindowAnimation>().ShowWindow();
                break;
            case "Store":
                // Maps the highest reached level to a promo id, for example level 62 gives id 2,
                // which sets "promo2" to 2; any level not listed leaves id at 0 and no promo is
                // shown.
                int id = 0;
                if (PlayerPrefs.GetInt("backflvl") == 1) {
                    int level = SqlQuery.getMaxLevel();
                    switch (level) {
                        case 7:
                        case 14:
                            id = 1;
                            break;
                        case 21:
                        case 62:
                            id = 2;
                            break;
                        case 48:
                            id = 3;
                            break;
                        case 109:
                        case 160:
                            id = 4;
                            break;
                    }
                    if (id != 0) {
                        PlayerPrefs.SetInt("promo", 1);
                        PlayerPrefs.SetInt(("promo" + id), id);
                        newStore.SetActive(true);
                        newStore.GetComponent<SetPromos>().setPromos();
                        newStore.GetComponent<SetPromos>().saveTimePromo(id);
                        newStore.SetActive(false);
                        window.GetComponent<ShowNewStore>().ShowWindow();
                        PlayerPrefs.SetInt("backflvl", 0);
                    }
                }
                StackSQL.NoAvailable("Store");
                break;
            case "Roulette":
                // When the contest has been reset the roulette window is hidden again instead of
                // animated in.
                if (!GiftsManager.Instance.isItContestReset) {
                    window.GetComponent<RouletteController>().RouletteAnimations.ShowWindow();
                } else {
                    roulletteWindow.SetActive(false);
                }
                break;
            case "LevelWindow":
                // Level 5 never gets the portrait move; otherwise the move starts after a three
                // second delay in waitMovePortrait.
                if (PlayerPrefs.GetInt("backflvl")
                    == 1 && SqlQuery.getMaxLevel() != 5) {
                    StartCoroutine(waitMovePortrait(window));
                } else {
                    StackSQL.NoAvailable("LevelWindow");
                }
                break;
            case "LifeWindow":
                // Shown only when the player has no lives left.
                if (PlayerPrefs.GetInt("Lifes") <= 0) {
                    StackSQL.YesAvailable("LifeWindow");
                    window.GetComponent<LifeShowGet>().ShowWindow();
                } else {
                    StackSQL.NoAvailable("LifeWindow");
                }
                break;
            case "SE_win":
                window.GetComponent<ShowEvent>().ShowSpecialEventWindow();
                break;
            case "SE_win2":
                window.GetComponent<ShowEvent>().ShowSpecialEventWindow2();
                break;
            case "RateUs":
                // Does nothing unless backflvl is 1; an already rated dialog just clears the flag.
                if (PlayerPrefs.GetInt("backflvl") == 1) {
                    if (!RateBox.Instance.Statistics.DialogIsRated) {
                        RateBox.Instance.Show();
                    } else if (RateBox.Instance.Statistics.DialogIsRated) {
                        PlayerPrefs.SetInt("backflvl", 0);
                    }
                    StackSQL.NoAvailable("RateUs");
                }
                break;
            case "SeasonSale":
                window.GetComponent<CloseWindowSale>().ShowWindow();
                break;
            case "Get_giftlvl":
                // The gift window is skipped when WinStars is 1.
                if (PlayerPrefs.GetInt("WinStars") != 1) {
                    window.GetComponent<MapGifts>().ShowPresentWindow();
                }
                break;
            case "Endless":
                StackSQL.NoAvailable("Endless");
                break;
            case "DeepLink":
                window.GetComponent<ClaimCoins>().ShowWindow();
                break;
            case "Daily_reward7":
                window.GetComponent<DailyRewardController>().ShowDailyWindow();
                break;
            case "WindowOffer":
                // When backflvl is 1 the first promo is set up before the offer is checked, which
                // makes "promo1" equal 1 for the check below.
                if (PlayerPrefs.GetInt("backflvl") == 1) {
                    PlayerPrefs.SetInt("promo", 1); //Promo
                    PlayerPrefs.SetInt(("promo" + 1), 1);
                    newStore.GetComponent<SetPromos>().setPromos();
                    newStore.GetComponent<SetPromos>().saveTimePromo(1);
                    newStore.GetComponent<SellItemIAP_Promo>().setValuesOffer();
                    PlayerPrefs.SetInt("backflvl", 0);
                }
                // Both the platform reachability check and InternetClass.hasConnection must pass;
                // otherwise the offer is marked unavailable and the next window is looked up at
                // once.
                if (Application.internetReachability != NetworkReachability.NotReachable && InternetClass.hasConnection()) {
                    if (PlayerPrefs.GetInt(("promo" + 1)) == 1) {
                        windowOffer.SetActive(true);
                        windowOffer.GetComponent<ShowWinOffer>().showWindow();
                    } else {
                        StackSQL.NoAvailable(nameWindow);
                        // This nested lookup replaces tagInfo, so the priority stored after the
                        // switch comes from the row that lookup read.
                        getWindowToShow();
                    }
                } else {
                    StackSQL.NoAvailable(nameWindow);
                    getWindowToShow();
                }
                break;
        }
        // Every case reaches this line, so the shown tag is always marked unavailable here, after
        // any YesAvailable call made above.
        StackSQL.NoAvailable(nameWindow);
        // Needs tagInfo from an earlier getWindowToShow call, since only that method fills it.
        PlayerPrefs.SetInt("mPriority", int.Parse(tagInfo[1]));
    }

    /// <summary>
    /// Waits three seconds, then moves the portrait, marks LevelWindow unavailable and clears
    /// backflvl.
    /// </summary>
    IEnumerator waitMovePortrait(GameObject window) {
        yield return new WaitForSeconds(3.0f);
        portrait.GetComponent<MoveOnPath>().ShowWindow();
        StackSQL.NoAvailable("LevelWindow");
        PlayerPrefs.SetInt("backflvl", 0);
    }

    // Update is called once per frame
    void Update() {

    }


    /// <summary>
    /// Marks available each tag whose comma list holds the highest reached level; tags not matched
    /// keep their current state.
    /// </summary>
    public void checkLvls() {
        Dictionary<string, string> mydic = new Dictionary<string, string>();
        mydic = StackSQL.newCheckLvls();
        if (mydic != null) {
            foreach (KeyValuePair<string, string> kvp in mydic) {
                string[] lvlList = kvp.Value.Split(',');
                List<string> lvlLimitList = new List<string>();
                foreach (string lvlInfo in lvlList) {
                    lvlLimitList.Add(lvlInfo);
                }
                // Matching is on exact strings, so with a list "7,14,21" and max level 14 the
                // entry "14" matches, but " 14" with a space would not.
                if (lvlLimitList.Contains("" + SqlQuery.getMaxLevel())) {
                    StackSQL.YesAvailable(kvp.Key);
                }
            }
        }
    }

    /// <summary>
    /// Marks available each tag whose date range includes now, both ends included; tags outside
    /// their range are left as they are.
    /// </summary>
    public void checkDates() {
        Dictionary<string, string> checkDateStrings = new Dictionary<string, string>();
        checkDateStrings = StackSQL.newCheckDates();
        if (checkDateStrings != null) {
            foreach (KeyValuePair<string, string> kvp in checkDateStrings) {
                // Only the first two dash-separated parts are used, so each date must be written
                // without a dash.
                string[] dates = kvp.Value.Split('-');
                DateTime initDate = DateTime.Parse(dates[0]);
                DateTime endDate = DateTime.Parse(dates[1]);
                if (DateTime.Now >= initDate && DateTime.Now <= endDate) {

                    StackSQL.YesAvailable(kvp.Key);
                }
            }
        }
    }

    /// <summary>
    /// For each tag, "0" means a limit is unset: with both levels and dates set, both must pass;
    /// with only one set, that one decides; with neither, the tag is left untouched.
    /// </summary>
    public void checkTagActivation() {
        List<string> tags = StackSQL.getTagsWithLvlAndDates();
        if (tags != null) {
            foreach (string tag in tags) {
                if (StackSQL.getDates(tag) != "0" && StackSQL.getLevels(tag) != "0") {
                    string[] lvlList = StackSQL.getLevels(tag).Split(',');
                    List<string> lvlLimitList = new List<string>();
                    foreach (string lvlInfo in lvlList) {
                        lvlLimitList.Add(lvlInfo);
                    }
                    string[] dates = StackSQL.getDates(tag).Split('-');
                    DateTime initDate = DateTime.Parse(dates[0]);
                    DateTime endDate = DateTime.Parse(dates[1]);
                    if (lvlLimitList.Contains("" + SqlQuery.getMaxLevel())
                        && DateTime.Now >= initDate && DateTime.Now <= endDate) {
                        StackSQL.YesAvailable(tag);
                    } else {
                        StackSQL.NoAvailable(tag);
                    }
                } else if (StackSQL.getLevels(tag) != "0") {
                    string[] lvlList = StackSQL.getLevels(tag).Split(',');
                    List<string> lvlLimitList = new List<string>();
                    foreach (string lvlInfo in lvlList) {
                        lvlLimitList.Add(lvlInfo);
                    }
                    if (lvlLimitList.Contains("" + SqlQuery.getMaxLevel())) {
                        if (tag == "Get_giftlvl") {
                            // Get_giftlvl also needs the highest level to exceed
                            // LastCompletedLevel; if it doesn't, the tag keeps its current state
                            // instead of being marked unavailable.
                            if (SqlQuery.getMaxLevel() > PlayerPrefs.GetInt("LastCompletedLevel")) {
                                StackSQL.YesAvailable(tag);
                            }
                        } else {
                            StackSQL.YesAvailable(tag);
                        }
                    } else {
                        StackSQL.NoAvailable(tag);
                    }
                    /// Date    
                } else if (StackSQL.getDates(tag) != "0") {
                    // Same inclusive date range check as checkDates, but a tag outside its range
                    // is marked unavailable.
                    string[] dates = StackSQL.getDates(tag).Split('-');
                    DateTime initDate = DateTime.Parse(dates[0]);
                    DateTime endDate = DateTime.Parse(dates[1]);
                    if (DateTime.Now >= initDate && DateTime.Now <= endDate) {
                        StackSQL.YesAvailable(tag);
                    } else {
                        StackSQL.NoAvailable(tag);
                    }
                }
            }
        }
    }

}
