/*
 * Tracks a 30-star jar that fills with stars earned on the map. On Start it reads the current star
 * total from SqlQuery and compares it with the total saved in PlayerPrefs on the previous visit.
 * It adds the difference to the jar and persists the jar level, the filled-jar count and the new
 * total. When the filled-jar count passes the stored LastBottleStar, BottleFlag shows the reward
 * button and opens the jar window, or starts the tutorial for the first full jar. Fill is drawn
 * with thresholded star objects and a counter animated by coroutines, and reward() hands out a
 * GiftsManager gift and empties the jar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarCount : MonoBehaviour
{
    /// <summary>
    /// Sum of stars over world 1 up to the highest reached level, recomputed by Counter on each
    /// Start.
    /// </summary>
    int totalstar;
    /// <summary>
    /// Number of full jars already announced, mirrored in the "LastBottleStar" pref; BottleFlag
    /// only acts when Xbottle is greater.
    /// </summary>
    int LastBottleStar;
    /// <summary>
    /// Running count of full jars, persisted as "xbottlepref".
    /// </summary>
    int Xbottle;
    /// <summary>
    /// Star total stored at the previous visit; totalstar minus this is the amount newly added to
    /// the jar.
    /// </summary>
    int LastSavedStars;
    bool giveprize;
    /// <summary>
    /// Stars currently in the jar, persisted as "uistarsaved" and held between 0 and 30 in the
    /// pref.
    /// </summary>
    int uistarsbottle;
    /// <summary>
    /// Set only by reward(); from then on Update keeps the slider at 0 and allactive shown every
    /// frame.
    /// </summary>
    bool items;

    [Header("Audio")]
    public AudioClip starmovement;

    [Header("GUI")]
    [Tooltip("aqui van las estrellitas del frasco del panel")]
    public GameObject[] pnl_UIStar;
    public Text reward_txt;
    public Text scoreStar;
    public Text scoreStar2;
    public Text txt_Starjar;
    public Slider starsSlider;
    public GameObject allactive;
    public ButtonBeats jarButtonBeats;

    /// <summary>
    /// Newly earned stars still to animate; RoutineStar counts it down to 0.
    /// </summary>
    int callstars;
    /// <summary>
    /// Value shown in scoreStar2 during the animation, counted up by ChangeStarNumber.
    /// </summary>
    int lastStars;

    [Header("DOTween")]
    [Tooltip("aqui van las estrellitas del frasco")]
    public GameObject[] StarsInside;
    [Tooltip("gameobject que pongas en Star x3")]
    public GameObject[] sprt_multipleStars;
    public float delayBetweenStars;
    /// <summary>
    /// LastBottleStar value that last received a numbered gift in PRIZE; kept only in memory, so it
    /// starts at 0 for each instance.
    /// </summary>
    int firstPRizes;

    int flagPrize;
    [Header("Premios")]
    public GameObject btn_REWARD;
    public GameObject lf;

    float testTime;
    WindowAnimation starBottleWindowAnimation;

    public ShowButtonUI FullFarTutorial;

    private void Awake()
    {
        starBottleWindowAnimation = GetComponent<WindowAnimation>();
        // Runs before Start, while Xbottle still holds its field default.
        BottleFlag();
    }

    void Start()

    {
        // Order matters: GiveStars needs totalstar from Counter, and the two fill methods need the
        // uistarsbottle that GiveStars reloads from prefs.
        Counter();
        GiveStars();
        checkitems();
        BottleisFill();
        bottleinpanel();

        scoreStar.text = GameControll.instance.dataBase.getInGameText("playMore") + " ( " + uistarsbottle + "/30 )";


        if (uistarsbottle == 0 || SqlQuery.getMaxLevel() == 3)
        {
            scoreStar2.text = uistarsbottle + "/30";
        }
        else
        {
            // Shows the count before the new stars arrive, so the animation can count up. Example:
            // jar 28 with 3 new stars shows "25/30", then ChangeStarNumber raises it to 28.
            lastStars = uistarsbottle - callstars;

            if (lastStars < 0)
            {
                lastStars = 0;
            }


            // Once StarCountController is 1 and the jar is full, the full value is shown instead
            // of the pre-animation count.
            if (uistarsbottle < 30 || PlayerPrefs.GetInt("StarCountController") == 0)
            {
                scoreStar2.text = lastStars + "/30";
            }
            else
            {
                scoreStar2.text = uistarsbottle + "/30";
            }
        }

        txt_Starjar.text = GameControll.instance.dataBase.getInGameText("starsJar");
    }


    void Update()
    {

        if (items)
        {
            // Runs every frame, so anything else that sets the slider while items is true is
            // overwritten.
            starsSlider.value = 0;
            allactive.SetActive(true);
        }
    }


    public void deactivePanel()
    {
    }


    void Counter()
    {
        // Levels 1 through the max level of world 1.
        totalstar = SqlQuery.getStarsWorld(1, SqlQuery.getMaxLevel());
    }


    void GiveStars()
    {
        uistarsbottle = PlayerPrefs.GetInt("uistarsaved");
        LastSavedStars = PlayerPrefs.GetInt("LastStarsSaved");
        Xbottle = PlayerPrefs.GetInt("xbottlepref");


        // A jar left full from the previous visit counts as one more filled jar, and the jar
        // restarts at 0 before the new stars are added.
        if (uistarsbottle >= 30)
        {
            Xbottle = Xbottle + 1;
            PlayerPrefs.SetInt("xbottlepref", Xbottle);
            BottleFlag();
            PlayerPrefs.SetInt("uistarsaved", 0);
            uistarsbottle = 0;
        }


        // First visit at max level 3: the whole current total becomes both the baseline and the
        // jar content.
        if (LastSavedStars == 0 && SqlQuery.getMaxLevel() == 3)
        {
            PlayerPrefs.SetInt("LastStarsSaved", totalstar);
            PlayerPrefs.SetInt("uistarsaved", totalstar);
        }
        else
        {
            if (LastSavedStars != 0)
            {
                // Example: jar 25, baseline 40, total 43 gives 28 in memory and 28 in the pref;
                // with 5 new stars the memory value is 33 while the pref stores 30.
                uistarsbottle = uistarsbottle + (totalstar - LastSavedStars);
                PlayerPrefs.SetInt("uistarsaved", Mathf.Min(uistarsbottle, 30));

                // Filling the jar here bumps the jar count and lets BottleFlag announce it during
                // this Start.
                if (uistarsbottle >= 30)
                {
                    Xbottle = Xbottle + 1;
                    PlayerPrefs.SetInt("xbottlepref", Xbottle);
                    BottleFlag();
                }
            }

            if (uistarsbottle < 0)
            {
                PlayerPrefs.SetInt("uistarsaved", 0);
                PlayerPrefs.SetInt("LastStarsSaved", 0);

            }
            else if (uistarsbottle >= 30)
            {
                PlayerPrefs.SetInt("uistarsaved", 30);
                // A full jar resets the baseline so the same stars are not added again next visit.
                PlayerPrefs.SetInt("LastStarsSaved", totalstar);

            }
        }



        // Animates the stars gained since the baseline, then moves the baseline to the current
        // total.
        if (LastSavedStars < totalstar)
        {
            callstars = totalstar - LastSavedStars;

            NumberofStar();

            PlayerPrefs.SetInt("LastStarsSaved", totalstar);


        }


        // Reloads the fields from the prefs so later steps see the clamped values, not the
        // in-memory sums.
        uistarsbottle = PlayerPrefs.GetInt("uistarsaved");
        LastSavedStars = PlayerPrefs.GetInt("LastStarsSaved");
        Xbottle = PlayerPrefs.GetInt("xbottlepref");

    }

    //pick the next bottle
    void BottleFlag()

    {
        bool didStarBottleTutorialStart = false;
        // LastBottleStar is read fresh from prefs on each call, so a second call in the same Start
        // compares against the value the first call saved.
        LastBottleStar = PlayerPrefs.GetInt("LastBottleStar");

        if (Xbottle > LastBottleStar)
        {
            // The tutorial only starts for the first jar and only while the stored jar is exactly
            // 30.
            if (PlayerPrefs.GetInt("uistarsaved") == 30 && Xbottle == 1)
            {
                PlayerPrefs.SetInt("WinStars", 1);
                //show star jar tutorial
                if (FullFarTutorial != null)
                {
                    StartCoroutine(FullFarTutorial.showStarJarTutorial());
                    didStarBottleTutorialStart = true;

                }
            }

            // Saving Xbottle as LastBottleStar ensures each jar is announced only once.
            giveprize = true;
            LastBottleStar = Xbottle;
            PlayerPrefs.SetInt("LastBottleStar", LastBottleStar);
            btn_REWARD.SetActive(true);
            allactive.SetActive(false);
            starsSlider.value = 0;
        
            reward_txt.text = GameControll.instance.dataBase.getInGameText("rewardStar");

            if (!didStarBottleTutorialStart)
            {
                // When the tutorial is running, the tutorial coroutine is the one that opens the
                // jar flow, so the prize window is not opened here.
                StartCoroutine(GivePrizePause());

            }
        }
    }

    IEnumerator GivePrizePause()
    {

        int tmpLvel = SqlQuery.getMaxLevel();

        // On levels divisible by 25 and on level 12 a map gift may be shown first; the window
        // waits until that gift is claimed or the "ThereIsStillApresentHere" pref is nonzero.
        if (tmpLvel % 25 == 0 || tmpLvel == 12)
        {
            GiftsManager.Instance.DidUserAlreadyClaimedMapGift = false;

            while (GiftsManager.Instance.DidUserAlreadyClaimedMapGift == false)
            {
                if (PlayerPrefs.GetInt("ThereIsStillApresentHere") == 0)
                {
                    // Waits one frame per loop while no present is pending and the gift is
                    // unclaimed.
                    yield return null;
                }
                else
                {
                    break;
                }
            }
            yield return new WaitForSeconds(1.3f);
            // Cleared again so the next map gift starts unclaimed.
            GiftsManager.Instance.DidUserAlreadyClaimedMapGift = false;
            gameObject.GetComponent<WindowAnimation>().ShowWindow();
        }
        else
        {
            yield return new WaitForSeconds(1.3f);
            gameObject.GetComponent<WindowAnimation>().ShowWindow();
        }


    }

    public void setSlider()
    {
        // Slider range is expected to match the 0–30 jar scale.
        starsSlider.value = uistarsbottle;
    }

    /// <summary>
    /// ContextMenu lets the jar be opened from the Inspector for testing.
    /// </summary>
    [ContextMenu("Open Jar")]
    public void reward()
    {

        StackSQL.NoAvailable("StarBottle");
        PlayerPrefs.SetInt("uistarsaved", 0);
        items = true;
        // PRIZE reads LastBottleStar, so it must run before anything that changes the jar count;
        // it also resets StarCountController.
        PRIZE();
        PlayerPrefs.SetInt("IsThePrizeFromTheJar", 1);
        bottleunfill();
        starsSlider.value = 0;
        PlayerPrefs.SetInt("uistarsaved", 0);
        // Reloaded from the pref, so both texts show 0/30 afterwards.
        uistarsbottle = PlayerPrefs.GetInt("uistarsaved");
        scoreStar.text = GameControll.instance.dataBase.getInGameText("playMore") + " ( " + uistarsbottle + "/30 )";
        scoreStar2.text = uistarsbottle + "/30";
        starBottleWindowAnimation.HideWindow();

    }


    void BottleisFill()
    {
        // Thresholds map the jar count onto up to six objects: 0 shows none, 1–3 one, 4–7 two,
        // 8–12 three, 13–22 four, 23–29 five, and 30 or more all six, so StarsInside needs at
        // least six entries.
        if (uistarsbottle == 0)
        {
            StarsInside[0].SetActive(false);
            jarButtonBeats.enabled = false;
            StarsInside[1].SetActive(false);
            StarsInside[2].SetActive(false);
            StarsInside[3].SetActive(false);
            StarsInside[4].SetActive(false);
            StarsInside[5].SetActive(false);


        }
        else if (uistarsbottle >= 1 && uistarsbottle <= 3)
        {
            StarsInside[0].SetActive(true);
            jarButtonBeats.enabled = false;
            StarsInside[1].SetActive(false);
            StarsInside[2].SetActive(false);
            StarsInside[3].SetActive(false);
            StarsInside[4].SetActive(false);
            StarsInside[5].SetActive(false);

        }
        else if (uistarsbottle >= 4 && uistarsbottle <= 7)
        {
            StarsInside[1].SetActive(true); StarsInside[0].SetActive(true);
            StarsInside[2].SetActive(false);
            StarsInside[3].SetActive(false);
            StarsInside[4].SetActive(false);
            StarsInside[5].SetActive(false);
        }
        else if (uistarsbottle >= 8 && uistarsbottle <= 12)
        {
            StarsInside[2].SetActive(true);
            jarButtonBeats.enabled = false;
            StarsInside[0].SetActive(true); StarsInside[1].SetActive(true);
            StarsInside[3].SetActive(false);
            StarsInside[4].SetActive(false);
            StarsInside[5].SetActive(false);

        }
        else if (uistarsbottle >= 13 && uistarsbottle <= 22)
        {
            StarsInside[3].SetActive(true);
            jarButtonBeats.enabled = false;
            StarsInside[4].SetActive(false);
            StarsInside[1].SetActive(true); StarsInside[2].SetActive(true); StarsInside[0].SetActive(true);
            StarsInside[5].SetActive(false);
        }
        else if (uistarsbottle >= 23 && uistarsbottle < 30)
        {
            StarsInside[4].SetActive(true);
            // jarButtonBeats is enabled from 23 stars on.
            jarButtonBeats.enabled = true;
            StarsInside[0].SetActive(true); StarsInside[1].SetActive(true); StarsInside[2].SetActive(true); StarsInside[3].SetActive(true);
            StarsInside[5].SetActive(false);

        }
        else if (uistarsbottle >= 30)
        {
            StarsInside[4].SetActive(true);
            jarButtonBeats.enabled = true;
            StarsInside[0].SetActive(true); StarsInside[1].SetActive(true); StarsInside[2].SetActive(true); StarsInside[3].SetActive(true);
            StarsInside[5].SetActive(true);

        }


    }

    void bottleinpanel()
    {
        // Panel version of the fill display with seven objects; all seven show only at 30 or more,
        // so pnl_UIStar needs at least seven entries.
        if (uistarsbottle == 0)
        {
            pnl_UIStar[0].SetActive(false);
            pnl_UIStar[1].SetActive(false);
            pnl_UIStar[2].SetActive(false);
            pnl_UIStar[3].SetActive(false);
            pnl_UIStar[4].SetActive(false);
            pnl_UIStar[5].SetActive(false);
            pnl_UIStar[6].SetActive(false);

        }
        else if (uistarsbottle >= 1 && uistarsbottle <= 3)
        {
            pnl_UIStar[0].SetActive(true);
            pnl_UIStar[1].SetActive(true);
            pnl_UIStar[2].SetActive(false);
            pnl_UIStar[3].SetActive(false);
            pnl_UIStar[4].SetActive(false);
            pnl_UIStar[5].SetActive(false);
            pnl_UIStar[6].SetActive(false);

        }
        else if (uistarsbottle >= 4 && uistarsbottle <= 7)
        {
            pnl_UIStar[1].SetActive(true); pnl_UIStar[0].SetActive(true);
            pnl_UIStar[2].SetActive(true);
            pnl_UIStar[3].SetActive(false);
            pnl_UIStar[4].SetActive(false);
            pnl_UIStar[5].SetActive(false);
            pnl_UIStar[6].SetActive(false);

        }
        else if (uistarsbottle >= 8 && uistarsbottle <= 12)
        {
            pnl_UIStar[0].SetActive(true); pnl_UIStar[1].SetActive(true);
            pnl_UIStar[2].SetActive(true);
            pnl_UIStar[3].SetActive(true);
            pnl_UIStar[4].SetActive(false);
            pnl_UIStar[5].SetActive(false);
            pnl_UIStar[6].SetActive(false);

        }
        else if (uistarsbottle >= 13 && uistarsbottle <= 22)
        {
            pnl_UIStar[0].SetActive(true); pnl_UIStar[1].SetActive(true); pnl_UIStar[2].SetActive(true);
            pnl_UIStar[3].SetActive(true);
            pnl_UIStar[4].SetActive(true);
            pnl_UIStar[5].SetActive(false);
            pnl_UIStar[6].SetActive(false);
        }
        else if (uistarsbottle >= 23 && uistarsbottle < 30)
        {
            pnl_UIStar[0].SetActive(true); pnl_UIStar[1].SetActive(true); pnl_UIStar[2].SetActive(true); pnl_UIStar[3].SetActive(true);
            pnl_UIStar[4].SetActive(true);
            pnl_UIStar[5].SetActive(false);
            pnl_UIStar[6].SetActive(false);

        }
        else if (uistarsbottle >= 30)
        {
            pnl_UIStar[0].SetActive(true); pnl_UIStar[1].SetActive(true); pnl_UIStar[2].SetActive(true); pnl_UIStar[3].SetActive(true);
            pnl_UIStar[4].SetActive(true);
            pnl_UIStar[5].SetActive(true);
            pnl_UIStar[6].SetActive(true);

        }
    }


    void bottleunfill()
    {
        // Clears every fill object, both jar and panel, and stops the jar button effect, matching
        // an empty jar.
        starsSlider.value = 0;
        StarsInside[4].SetActive(false);
        StarsInside[0].SetActive(false);
        StarsInside[1].SetActive(false);
        StarsInside[2].SetActive(false);
        StarsInside[3].SetActive(false);
        StarsInside[5].SetActive(false);
        pnl_UIStar[0].SetActive(false);
        pnl_UIStar[1].SetActive(false);
        pnl_UIStar[2].SetActive(false);
        pnl_UIStar[3].SetActive(false);
        pnl_UIStar[4].SetActive(false);
        pnl_UIStar[5].SetActive(false);
        pnl_UIStar[6].SetActive(false);
        jarButtonBeats.enabled = false;
    }

    void checkitems()
    {
        // giveprize is set by BottleFlag during GiveStars, which Start calls just before this.
        if (giveprize)
        {

            allactive.SetActive(false);
            starsSlider.value = 0;

        }
        if (items)
        {
            allactive.SetActive(true);
        }
    }


    void EnablePickupStar(GameObject Star)
    {
        Star.SetActive(true);
    }

    IEnumerator RoutineStar()
    {
        while (callstars > 0)
        {

            // Each star waits delayBetweenStars; objects are revealed from the highest index down.
            // Example: 3 stars reveal sprt_multipleStars[2], then [1], then [0].
            yield return new WaitForSeconds(delayBetweenStars);

            // Runs independently, so each displayed increment lands 1.7 seconds after its star
            // appears.
            StartCoroutine(ChangeStarNumber());
            testTime += Time.deltaTime;
            EnablePickupStar(sprt_multipleStars[callstars - 1]);
            callstars--;
        }
        StopCoroutine(RoutineStar());
    }

    IEnumerator ChangeStarNumber()
    {
        yield return new WaitForSeconds(1.7f);
        lastStars++;
        // After StarCountController turns 1 on a full jar, the text stops updating.
        if (uistarsbottle < 30 || PlayerPrefs.GetInt("StarCountController") == 0)
        {
            scoreStar2.text = lastStars + "/30";
        }
        // Marks that the display reached 30, which changes the text logic in Start and
        // NumberofStar until PRIZE resets it.
        if (lastStars == 30 && PlayerPrefs.GetInt("StarCountController") == 0)
        {
            PlayerPrefs.SetInt("StarCountController", 1);
        }


    }

    public void pruebastar()
    {
        // Plays the single-star animation on demand without touching the prefs.
        callstars = 1;
        StartCoroutine(RoutineStar());
    }

    void NumberofStar()
    {
        // Uses the in-memory jar value, which can exceed 30 before the reload at the end of
        // GiveStars.
        lastStars = uistarsbottle - callstars;

        if (lastStars < 0)
        {
            lastStars = 0;
        }

        if (uistarsbottle < 30 || PlayerPrefs.GetInt("StarCountController") == 0)
        {
            scoreStar2.text = lastStars + "/30";
        }


        // Only gains of 1 to 3 stars are animated; any other difference leaves the text at the
        // pre-animation count.
        switch (callstars)
        {
            case 1:
                callstars = 1;
                StartCoroutine(RoutineStar());
                break;
            case 2:
                callstars = 2;
                StartCoroutine(RoutineStar());
                break;
            case 3:
                callstars = 3;
                StartCoroutine(RoutineStar());
                break;
        }

    }

    void PRIZE()
    {
        PlayerPrefs.SetInt("StarCountController", 0);

        flagPrize = PlayerPrefs.GetInt("flagprize");

        // Numbered gifts 0–4 are handed out in order, one per new jar, tracked by the "flagprize"
        // pref. Example: flagprize 4 gives gift 4 and stores 5, so the next jar goes through the
        // other branch with index 5.
        if (LastBottleStar > firstPRizes && flagPrize < 5)
        {
            GiftsManager.Instance.GiveJarGifts(flagPrize, false);
            flagPrize = flagPrize + 1;
            PlayerPrefs.SetInt("flagprize", flagPrize);
            firstPRizes = LastBottleStar;
        }
        else
        {
            // Same index passed with the second argument true.
            GiftsManager.Instance.GiveJarGifts(flagPrize, true);
        }
        btn_REWARD.SetActive(false);
    }




}
