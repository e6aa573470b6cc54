/*
 * Runs a seven-box daily login track over a cycle of six levels, keeping its state in PlayerPrefs
 * keys (OldDay, AlreadyClaimed, DailyLevel, DailyLevelProgress, WeekCount, atMaxDailyLevel). Start
 * compares today's day-of-year with the stored day to decide whether the window may show and
 * whether a gap of missed days should roll progress back. It then picks one of six hard-coded
 * reward tables by DailyLevel and builds nine Gift objects from it. ShowDailyWindow and
 * claimCheckUI paint those gifts and the claimed days, animating a rollback when one is due. Claim
 * hands the gifts for the current box to the pickup animation and GiftsManager, then advances
 * progress, or moves on to the next level and week after the last box. CreateGift has to run
 * before the window is shown or claimed, because both read the Gifts array.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serialized arrays that are indexed per gift (ImagesComponents, QuantityText, InfinityImages)
/// need at least nine entries. Arrays indexed per day box (ClaimPanel, DayText) need at least
/// seven.
/// </summary>
public class DailyRewardController : MonoBehaviour
{
    [Header("DailyWindow Object")] public WindowAnimation DailyWindow;
    [Header("Level Slider")] public Slider LevelProgres;
    [Header("Componentes de imagenes")] public Image[] ImagesComponents;
    [Header("Panel Claim")] public GameObject[] ClaimPanel;
    [Header("Imagenes De Infinito")] public GameObject[] InfinityImages;
    [Header("Textos del dia")] public Text[] DayText;
    [Header("Imagenes de los premios")] public Sprite[] GiftsIcons;
    [Header("Textos de la cantidad")] public Text[] QuantityText;
    [Header("Level text in window")] public Text LevelTextinWindow;
    [Header("Boton de reclamar")] public GameObject ClaimButton;
    [Header("InfoWindow Object")] public WindowAnimation InfoWindow;
    [Header("Promoted Compoent")] public GameObject promotedComponent;
    [Header("Promoted Animation")] public PickupHeartAnimation promotedPickUp;
    [Header("Reward Compoent")] public GameObject rewardComponent;
    [Header("Reward Controller")] public VFXPickupManager rewardPickUp;
    [Header("Level progress text Compoent")] public Text LevelProgressText;
    [Header("Level Image Compoent")] public Image LevelImage;
    [Header("Level Medals Compoent")] public Sprite[] LevelMedals;
    [Header("Stack Window")] public ManagerWindow_v2 WindowMan;

    /// <summary>
    /// PresentsType, PriceType, PrizesQuantity and PrizesQuantityText are pointed at one level's
    /// tables in Start, not copied, and CreateGift reads them by gift index.
    /// </summary>
    private GiftsManager.TypeOfPresent[] PresentsType;
    private int[] PriceType;

    private int[] PrizesQuantity;
    private string[] PrizesQuantityText;
    /// <summary>
    /// Maps each of the nine gifts to one of the seven day boxes. Gifts 6, 7 and 8 all map to box
    /// 6, so the last day of a week grants three gifts at once.
    /// </summary>
    private int[] BoxesIndex = {0, 1, 2, 3, 4, 5, 6, 6, 6};

    //FirstGifts 
    GiftsManager.TypeOfPresent[] FirstPresentsType = {
        GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.TNT, GiftsManager.TypeOfPresent.VidasInfinitas,
        GiftsManager.TypeOfPresent.CincoMovimientos, GiftsManager.TypeOfPresent.Varita, GiftsManager.TypeOfPresent.Avion,
        GiftsManager.TypeOfPresent.Unicornio, GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.FlechasBombas,
    };

    /// <summary>
    /// Each level table is nine entries long and aligned by index with its PresentsType array, so
    /// entry i of every array describes the same gift. Changing one array without the others shifts
    /// the gifts.
    /// </summary>
    int[] FirstPriceType = {9, 6, 8, 1, 5, 3, 7, 10, 2};
    /// <summary>
    /// Timed quantities are in seconds and match the display strings: 28800 / 3600 = 8 gives "x8
    /// hrs", and 900 / 60 = 15 gives "x15 min".
    /// </summary>
    int[] FirstPrizesQuantity = {5, 28800, 900, 28800, 28800, 28800, 1, 5, 1};
    string[] FirstPrizesQuantityText = {"5", "x8 hrs", "x15 min", "x8 hrs", "x8 hrs", "x8 hrs", "x1", "5", "x1"};
    /// <summary>
    /// Gift indexes that get the infinity badge in ShowDailyWindow, but only when the gift at that
    /// index is VidasInfinitas. Here index 2 is VidasInfinitas, so the badge shows on the third
    /// gift.
    /// </summary>
    int[] FirstInfinityLifesDays = {2};
    /// <summary>
    /// Passed to each Gift; present() later sends gifts whose isItInfinite is set to
    /// GiveUnlimitedPower instead of GivePresent.
    /// </summary>
    bool[] FirstInfityFlags = {false, true, true, true, true, true, false, false, false};
    int[] FirstCoinsIndexes = {2, 0, 0, 0, 0, 0, 0, 2, 0};

    //SecondGifts
    GiftsManager.TypeOfPresent[] SecondPresentsType = {
        GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.FlechasBombas,
        GiftsManager.TypeOfPresent.VidasInfinitas, GiftsManager.TypeOfPresent.Taladro, GiftsManager.TypeOfPresent.Escudo,
        GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.TNT, GiftsManager.TypeOfPresent.Varita,
        GiftsManager.TypeOfPresent.Monedas,
    };

    int[] SecondPriceType = {9, 2, 8, 4, 0, 9, 6, 5, 10};
    int[] SecondPrizesQuantity = {5, 28800, 900, 28800, 28800, 5, 1, 1, 10};
    string[] SecondPrizesQuantityText = {"5", "x8 hrs", "x15 min", "x8 hrs", "x8 hrs", "5", "x1", "x1", "10"};
    bool[] SecondInfityFlags = {false, true, true, true, true, false, false, false, false};
    int[] SecontInfinityLifesDays = {2};
    int[] SecondCoinsIndexes = {2, 0, 0, 0, 0, 2, 0, 0, 2};

    //ThirthGifts
    GiftsManager.TypeOfPresent[] ThirthPresentsType = {
        GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.TNT, GiftsManager.TypeOfPresent.FlechasBombas,
        GiftsManager.TypeOfPresent.Unicornio, GiftsManager.TypeOfPresent.Varita, GiftsManager.TypeOfPresent.Monedas,
        GiftsManager.TypeOfPresent.Taladro, GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.CincoMovimientos
    };

    int[] ThirthPriceType = {9, 6, 2, 7, 5, 9, 4, 10, 1};
    int[] ThirthPrizesQuantity = {5, 28800, 28800, 28800, 28800, 5, 1, 10, 1};
    string[] ThirthPrizesQuantityText = {"5", "x8 hrs", "x8 hrs", "x8 hrs", "x8 hrs", "5", "x1", "10", "x1"};
    bool[] ThirthInfityFlags = {false, true, true, true, true, false, false, false, false};
    int[] ThirdCoinsIndexes = {3, 0, 0, 0, 0, 2, 0, 3, 0};

    //ForthGifts
    GiftsManager.TypeOfPresent[] ForthPresentsType = {
        GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.TNT, GiftsManager.TypeOfPresent.VidasInfinitas,
        GiftsManager.TypeOfPresent.FlechasBombas, GiftsManager.TypeOfPresent.Monedas,
        GiftsManager.TypeOfPresent.CincoMovimientos, GiftsManager.TypeOfPresent.TNT, GiftsManager.TypeOfPresent.Avion,
        GiftsManager.TypeOfPresent.Monedas
    };

    int[] ForthPriceType = {9, 6, 8, 2, 9, 1, 6, 3, 9};
    int[] ForthPrizesQuantity = {5, 28800, 900, 28800, 5, 28800, 1, 1, 10};
    string[] ForthPrizesQuantityText = {"5", "x8 hrs", "x15 min", "x8 hrs", "5", "x8 hrs", "x1", "x1", "10"};
    int[] ForthInfinityLifesDays = {2};
    bool[] ForthInfityFlags = {false, true, true, true, false, true, false, false, false};
    int[] FourtCoinsIndexes = {2, 0, 0, 0, 2, 0, 0, 0, 3};

    //FifthsGifts
    GiftsManager.TypeOfPresent[] FifthPresentsType = {
        GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.Escudo, GiftsManager.TypeOfPresent.Taladro,
        GiftsManager.TypeOfPresent.FlechasBombas, GiftsManager.TypeOfPresent.Varita, GiftsManager.TypeOfPresent.VidasInfinitas,
        GiftsManager.TypeOfPresent.Unicornio, GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.CincoMovimientos
    };

    int[] FifthPriceType = {9, 0, 4, 2, 5, 8, 7, 10, 1};
    int[] FifthPrizesQuantity = {5, 28800, 28800, 28800, 28800, 900, 1, 10, 1};
    string[] FifthPrizesQuantityText = {"5", "x8 hrs", "x8 hrs", "x8 hrs", "x8 hrs", "x15 min", "x1", "10", "x1"};
    /// <summary>
    /// Index 5 matches the VidasInfinitas entry in this level's table. Levels three and six assign
    /// no such array in Start, so InfinityLifesDays stays null for them and no badge is shown.
    /// </summary>
    int[] FifthInfinityLifesDays = {5};
    bool[] FifthInfityFlags = {false, true, true, true, true, true, false, false, false};
    int[] FiveCoinsIndexes = {2, 0, 0, 0, 0, 0, 0, 2, 0};

    //SixthGifts
    GiftsManager.TypeOfPresent[] SixthPresentsType = {
        GiftsManager.TypeOfPresent.Monedas, GiftsManager.TypeOfPresent.Avion, GiftsManager.TypeOfPresent.Escudo,
        GiftsManager.TypeOfPresent.TNT, GiftsManager.TypeOfPresent.Varita,
        GiftsManager.TypeOfPresent.CincoMovimientos, GiftsManager.TypeOfPresent.Unicornio, GiftsManager.TypeOfPresent.TNT,
        GiftsManager.TypeOfPresent.Monedas
    };

    int[] SixthPriceType = {9, 3, 0, 6, 5, 1, 7, 6, 10};
    int[] SixthPrizesQuantity = {5, 28800, 28800, 28800, 28800, 28800, 1, 1, 10};
    string[] SixthPrizesQuantityText = {"5", "x8 hrs", "x8 hrs", "x8 hrs", "x8 hrs", "x8 hrs", "x1", "x1", "10"};
    bool[] SixthInfityFlags = {false, true, true, true, true, true, false, false, false};
    int[] SixCoinsIndexes = {2, 0, 0, 0, 0, 0, 0, 0, 5};

    /// <summary>
    /// Must equal the length of every level table and of Gifts, since CreateGift indexes them all
    /// up to this count.
    /// </summary>
    private int NumberOfGifts = 9;
    private GiftsManager.Gift[] Gifts = new GiftsManager.Gift[9];
    /// <summary>
    /// Number of day boxes in the window. Claim treats box NumberOfUIElements - 1 (6) as the last
    /// of the week.
    /// </summary>
    private int NumberOfUIElements = 7;

    private int Level;
    private int[] InfinityLifesDays;
    private int[] CoinsIndexes;
    public int increase;
    private bool[] InfityFlags;
    /// <summary>
    /// Set in Start when two or more days have passed since the stored day. Together with
    /// EnableReset it triggers the slider drain and the day-box rollback.
    /// </summary>
    private bool needsReset;
    /// <summary>
    /// Raised in Claim on the last box of a level that has not yet reached the max. It tells
    /// ShowPriceTime to skip GiftsManager's next-window coroutine, because waitToPromote opens the
    /// next window itself.
    /// </summary>
    private bool IsPromoting;
    public bool EnableReset;
    /// <summary>
    /// Starts true, so a same-day visit with no claim yet still shows. Start only lowers it when
    /// today is already claimed.
    /// </summary>
    private bool canShowWindow = true;

    //Stack window sounds
    [Header("Souds")] public AudioClip[] Windowsounds;

    //Canvas multi language
    [Header("Textos A Traducir")] public Text PlayEveryDay;
    public Text ClaimText;

    /// <summary>
    /// Number of reward tables. A DailyLevel of maxLevel + 1 means the sixth level was finished,
    /// and Start then wraps back to 1.
    /// </summary>
    private int maxLevel = 6;

    /// <summary>
    /// Day labels are weekDays[i] + 7 * WeekCount. For example, box 3 with WeekCount 2 reads 4 + 14
    /// = 18.
    /// </summary>
    int[] weekDays = {1, 2, 3, 4, 5, 6, 7};
    /// <summary>
    /// True only for the very first box of level one before the cycle has ever been completed.
    /// Claim uses it to choose the plainer reward animation.
    /// </summary>
    private bool isItTheFirstGift;
    
    private void Start()
    {
        // The daily logic runs only when both counters match. PlayerPrefs.GetInt returns 0 for
        // missing keys, so a fresh install passes.
        if (PlayerPrefs.GetInt("TutorialCount")==PlayerPrefs.GetInt("DailyTutorialCount"))
        {
            // Day of the year in local time, from 1 to 366. Every gap test below is a difference
            // of these values.
            int today = System.DateTime.Now.DayOfYear;

            //this prevents any error in the first session by assing default value 
            if (!PlayerPrefs.HasKey("AlreadyClaimed")) PlayerPrefs.SetInt("AlreadyClaimed", 0);

            if (!PlayerPrefs.HasKey("OldDay"))
            {
                PlayerPrefs.SetInt("OldDay", today);
                canShowWindow = true;
            }
            else
            {
                //this will prevent first session error by assigning the default day that we want, for each and every situation
                if (today - PlayerPrefs.GetInt("OldDay") == 0 && PlayerPrefs.GetInt("AlreadyClaimed") == 1)
                {
                    canShowWindow = false;
                }

                // Each branch that handles a gap writes today into OldDay, so the later tests
                // recompute a difference of 0 and do not fire a second time.
                if (today - PlayerPrefs.GetInt("OldDay") == 1)
                {
                    canShowWindow = true;
                    needsReset = false;
                    PlayerPrefs.SetInt("OldDay", today);
                    PlayerPrefs.SetInt("AlreadyClaimed", 0);
                }

                // Two or more days apart means at least one day was missed, so the window shows
                // and progress is marked for rollback.
                if (today - PlayerPrefs.GetInt("OldDay") >= 2)
                {
                    canShowWindow = true;
                    needsReset = true;
                    PlayerPrefs.SetInt("AlreadyClaimed", 0);
                    PlayerPrefs.SetInt("OldDay", today);
                }

                // A negative difference means the year has wrapped. Adding the length of the
                // previous year restores the real gap: with OldDay 365 in a 365-day year and today
                // 1, 1 - 365 + 365 = 1 counts as consecutive.
                if (today - PlayerPrefs.GetInt("OldDay") < 0)
                {
                    int lastYearDays = System.DateTime.IsLeapYear(System.DateTime.Now.Year - 1) ? 366 : 365;
                    if (today - PlayerPrefs.GetInt("OldDay") + lastYearDays == 1)
                    {
                        canShowWindow = true;
                        needsReset = false;
                        PlayerPrefs.SetInt("OldDay", today);
                        PlayerPrefs.SetInt("AlreadyClaimed", 0);
                    }
                    else
                    {
                        canShowWindow = true;
                        needsReset = true;
                        PlayerPrefs.SetInt("AlreadyClaimed", 0);
                        PlayerPrefs.SetInt("OldDay", today);
                    }
                    
                }
            }

            // Finishing level six (DailyLevel 7) restarts at level 1 with no progress. It also
            // sets atMaxDailyLevel, which from then on fixes the medal and turns off promotion.
            if (PlayerPrefs.GetInt("DailyLevel") == maxLevel + 1)
            {
                PlayerPrefs.SetInt("DailyLevel", 1);
                PlayerPrefs.SetInt("DailyLevelProgress", 0);
                PlayerPrefs.SetInt("atMaxDailyLevel", 1);
            }

            // A missing DailyLevel reads as 0, which passes this test and is then stored as 1
            // below.
            if (canShowWindow && PlayerPrefs.GetInt("DailyLevel") <= maxLevel)
            {
                // The slider only displays progress and is driven by tweens, so player input is
                // turned off.
                LevelProgres.interactable = false;
                if (!PlayerPrefs.HasKey("DailyLevel"))
                {
                    PlayerPrefs.SetInt("DailyLevel", 1);
                    Level = PlayerPrefs.GetInt("DailyLevel");
                }
                else
                {
                    Level = PlayerPrefs.GetInt("DailyLevel");
                }
                if (!PlayerPrefs.HasKey("DailyLevelProgress")) PlayerPrefs.SetInt("DailyLevelProgress", 0);
                // Selects the reward tables for the stored level. Any value outside 1 to 6, such
                // as 0, falls to the default and uses the level-one tables.
                switch (Level)
                {
                    case 1:
                        PresentsType = FirstPresentsType;
                        PriceType = FirstPriceType;
                        PrizesQuantity = FirstPrizesQuantity;
                        PrizesQuantityText = FirstPrizesQuantityText;
                        InfinityLifesDays = FirstInfinityLifesDays;
                        InfityFlags = FirstInfityFlags;
                        CoinsIndexes = FirstCoinsIndexes;
                        CreateGift();
                        break;

                    case 2:
                        PresentsType = SecondPresentsType;
                        PriceType = SecondPriceType;
                        PrizesQuantity = SecondPrizesQuantity;
                        PrizesQuantityText = SecondPrizesQuantityText;
                        InfinityLifesDays = SecontInfinityLifesDays;
                        InfityFlags = SecondInfityFlags;
                        CoinsIndexes = SecondCoinsIndexes;
                        CreateGift();
                        break;

                    case 3:
                        PresentsType = ThirthPresentsType;
                        PriceType = ThirthPriceType;
                        PrizesQuantity = ThirthPrizesQuantity;
                        PrizesQuantityText = ThirthPrizesQuantityText;
                        InfityFlags = ThirthInfityFlags;
                        CoinsIndexes = ThirdCoinsIndexes;
                        CreateGift();
                        break;

                    case 4:
                        PresentsType = ForthPresentsType;
                        PriceType = ForthPriceType;
                        PrizesQuantity = ForthPrizesQuantity;
                        PrizesQuantityText = ForthPrizesQuantityText;
                        InfinityLifesDays = ForthInfinityLifesDays;
                        InfityFlags = ForthInfityFlags;
                        CoinsIndexes = FourtCoinsIndexes;
                        CreateGift();
                        break;

                    case 5:
                        PresentsType = FifthPresentsType;
                        PriceType = FifthPriceType;
                        PrizesQuantity = FifthPrizesQuantity;
                        PrizesQuantityText = FifthPrizesQuantityText;
                        InfinityLifesDays = FifthInfinityLifesDays;
                        InfityFlags = FifthInfityFlags;
                        CoinsIndexes = FiveCoinsIndexes;
                        CreateGift();
                        break;

                    case 6:
                        PresentsType = SixthPresentsType;
                        PriceType = SixthPriceType;
                        PrizesQuantity = SixthPrizesQuantity;
                        PrizesQuantityText = SixthPrizesQuantityText;
                        InfityFlags = SixthInfityFlags;
                        CoinsIndexes = SixCoinsIndexes;
                        CreateGift();
                        break;

                    default:
                        PresentsType = FirstPresentsType;
                        PriceType = FirstPriceType;
                        PrizesQuantity = FirstPrizesQuantity;
                        PrizesQuantityText = FirstPrizesQuantityText;
                        InfinityLifesDays = FirstInfinityLifesDays;
                        InfityFlags = FirstInfityFlags;
                        CoinsIndexes = FirstCoinsIndexes;
                        CreateGift();
                        break;
                }

                //analytics
                StackSQL.YesAvailable("Daily_reward7");
            }

            // Level stays 0 when the block above was skipped, so the flag is false on those runs.
            if (PlayerPrefs.GetInt("DailyLevelProgress") == 0 && Level == 1 && PlayerPrefs.GetInt("atMaxDailyLevel") == 0) isItTheFirstGift = true;
            else isItTheFirstGift = false;
        }
        else
        {
            // Syncs the daily counter to the tutorial counter, so the daily check runs on the next
            // Start.
            PlayerPrefs.SetInt("DailyTutorialCount",PlayerPrefs.GetInt("TutorialCount"));
        }
    }


    /// <summary>
    /// Rebuilds all nine gifts from whichever level tables Start selected. If any table has fewer
    /// than nine entries, an IndexOutOfRangeException is thrown.
    /// </summary>
    public void CreateGift()
    {
        //here we are overiding the values of gift, with the ones that correspond to the preset values that we need to use in a seven day period... 
        for (int i = 0; i < NumberOfGifts; i++)
        {
            GiftsManager.Gift gift = new GiftsManager.Gift(PriceType[i], PrizesQuantity[i], PrizesQuantityText[i],
                        PresentsType[i], BoxesIndex[i], InfityFlags[i], CoinsIndexes[i]);
            Gifts[i] = gift;
        }
    }

    public void ShowInfoWindow()
    {
        InfoWindow.ShowWindow();
    }
    
    public void HideInfoWindow()
    {
        InfoWindow.HideWindow();
    }

    #region Daily Window

    //show window
    [ContextMenu("Open Window")]
    public void ShowDailyWindow()
    {
        // Windowsounds[0] is the opening sound; Claim plays Windowsounds[1].
        AudioSource.PlayClipAtPoint(Windowsounds[0], Camera.main.transform.position);
        DailyWindow.ShowWindow();
        // Tweens the slider to the stored progress over 0.8 seconds. When a reset is pending,
        // degreseSlider drains it to zero after a one-second delay.
        LevelProgres.DOValue(PlayerPrefs.GetInt("DailyLevelProgress"), .8f, false).SetEase(Ease.InSine);
        if (needsReset && EnableReset) StartCoroutine(degreseSlider());
        //translations
        LevelTextinWindow.text = GameControll.instance.dataBase.getInGameText("loyaltyProgress");
        PlayEveryDay.text = GameControll.instance.dataBase.getInGameText("loyaltyPlay");
        LevelProgressText.text = "" + PlayerPrefs.GetInt("DailyLevelProgress");
        ClaimText.text = GameControll.instance.dataBase.getGUI_Text("recalamarReg");

        // Clears badges and claimed panels first, so that only the current state is turned back on
        // below.
        DeactivateUIElementes();

        for (int i = 0; i < NumberOfGifts; i++)
        {
            // GiftsIcons is indexed by each gift's icon value, so every icon value must be a valid
            // index into that sprite array.
            ImagesComponents[i].sprite = GiftsIcons[Gifts[i].icon];
            QuantityText[i].text = Gifts[i].desText;
            if (InfinityLifesDays != null)
            {
                for (int j = 0; j < InfinityLifesDays.Length; j++)
                {
                    if (i == InfinityLifesDays[j])
                    {
                        if (Gifts[i].type == GiftsManager.TypeOfPresent.VidasInfinitas)
                        {
                            InfinityImages[i].SetActive(true);
                        }
                    }
                }
            }
        }

        // Before the cycle is completed, DailyLevel 1 to 6 shows LevelMedals[level - 1]. Once
        // atMaxDailyLevel is set, the sixth medal is shown for good.
        if (PlayerPrefs.GetInt("atMaxDailyLevel") == 0)
        {
            switch (PlayerPrefs.GetInt("DailyLevel"))
            {
                case 1: LevelImage.sprite = LevelMedals[0]; break;
                case 2: LevelImage.sprite = LevelMedals[1]; break;
                case 3: LevelImage.sprite = LevelMedals[2]; break;
                case 4: LevelImage.sprite = LevelMedals[3]; break;
                case 5: LevelImage.sprite = LevelMedals[4]; break;
                case 6: LevelImage.sprite = LevelMedals[5]; break;
                default: LevelImage.sprite = LevelMedals[0]; break;
            }
        }
        else
        {
            LevelImage.sprite = LevelMedals[5];
        }
        claimCheckUI();
    }

    /// <summary>
    /// Labels each of the seven boxes and marks as claimed every box before the current progress.
    /// With progress 3, boxes 0 to 2 show claimed panels, box 3 reads "today" and boxes 4 to 6 show
    /// day numbers.
    /// </summary>
    public void claimCheckUI()
    {
        for (int i = 0; i < NumberOfUIElements; i++)
        {
            if (i == PlayerPrefs.GetInt("DailyLevelProgress"))
            {
                DayText[i].text = GameControll.instance.dataBase.getInGameText("loyaltyToday");
            }
            else
            {
                DayText[i].text = GameControll.instance.dataBase.getInGameText("loyaltyDay") +
                    " " + (weekDays[i] + 7 * PlayerPrefs.GetInt("WeekCount")).ToString();
            }


            if (i < PlayerPrefs.GetInt("DailyLevelProgress"))
            {
                ClaimPanel[i].SetActive(true);
            }
            else
            {
                ClaimPanel[i].SetActive(false);
            }
        }

        // When a reset is due, the claim button is disabled and greyed while UnCheckWindows
        // animates the rollback. Progress is saved as 0 at once, and the coroutine keeps the old
        // value through its argument.
        if (needsReset && EnableReset)
        {
            ClaimButton.GetComponent<Button>().interactable = false;
            ClaimButton.GetComponent<Image>().color = new Color32(146, 146, 146, 255);
            StartCoroutine(UnCheckWindows(PlayerPrefs.GetInt("DailyLevelProgress")));
            PlayerPrefs.SetInt("DailyLevelProgress", 0);
        }
    }

    public void DeactivateUIElementes()
    {
        for (int i = 0; i < InfinityImages.Length; i++)
        {
            InfinityImages[i].SetActive(false);
        }

        for (int i = 0; i < ClaimPanel.Length; i++)
        {
            ClaimPanel[i].SetActive(false);
        }
    }

    
    /// <summary>
    /// Waits one second, so the 0.8-second fill tween from ShowDailyWindow finishes before the
    /// six-second drain to zero starts.
    /// </summary>
    private IEnumerator degreseSlider()
    {
        yield return new WaitForSeconds(1);
        LevelProgres.DOValue(0, 6, false).SetEase(Ease.InSine);
    }

    /// <summary>
    /// Steps down from startingPoint to box 0, one box per second, unchecking each box and moving
    /// the "today" label to the box before it. At box 0 the label lands on box 0 itself. The
    /// progress text shows the value before each decrement, so a start of 3 shows 3, 2, 1, 0. The
    /// claim button is enabled again only after the last step.
    /// </summary>
    IEnumerator UnCheckWindows(int startingPoint)
    {
        for (int i = startingPoint; i >= 0; i--)
        {
            yield return new WaitForSeconds(1);
            ClaimPanel[i].SetActive(false);
            DayText[i].text = GameControll.instance.dataBase.getInGameText("loyaltyDay") +
                " " + (weekDays[i] + 7 * PlayerPrefs.GetInt("WeekCount")).ToString();
            if (i-1>=0)
            {
                DayText[i - 1].text = GameControll.instance.dataBase.getInGameText("loyaltyToday");
            }
            else
            {
                DayText[i].text = GameControll.instance.dataBase.getInGameText("loyaltyToday");
            }
            LevelProgressText.text = "" + startingPoint--;
        }

        ClaimButton.GetComponent<Button>().interactable = true;
        ClaimButton.GetComponent<Image>().color = new Color(255, 255, 255, 255);
    }

    /// <summary>
    /// Clears GiftsManager's claimed flag, then polls every frame until GiftsManager sets it, and
    /// clears it again for the next use. Claim has already raised DailyLevel, so after level six it
    /// reads 7 and takes the else branch, which still opens the next window when IsPromoting is
    /// set.
    /// </summary>
    IEnumerator waitToPromote()
    {
        GiftsManager.Instance.DidUserAlreadyClaimed = false;
        while (GiftsManager.Instance.DidUserAlreadyClaimed == false)
        {
            yield return null;
        }
        GiftsManager.Instance.DidUserAlreadyClaimed = false;
        if (PlayerPrefs.GetInt("DailyLevel") <= maxLevel && PlayerPrefs.GetInt("atMaxDailyLevel") == 0)
        {
            // Shows the promotion for three seconds, puts it away, waits two more seconds and then
            // asks the window stack for the next window.
            promotedComponent.SetActive(true);
            yield return new WaitForSeconds(3);
            promotedPickUp.PutAway();
            IsPromoting = false;
            yield return new WaitForSeconds(2);
            WindowMan.getWindowToShow();
        }
        else if (IsPromoting)
        {
            IsPromoting = false;
            WindowMan.getWindowToShow();
        }
    }

    /// <summary>
    /// When not promoting, GiftsManager's next-window coroutine is run on this component. The gift
    /// is then granted from the progress value that Claim has already updated.
    /// </summary>
    public void ShowPriceTime()
    {
        if (!IsPromoting) StartCoroutine(GiftsManager.Instance.waitForTheNextWindow());
        GiveTheGift();
    }

    #region Claim

    /// <summary>
    /// Saves AlreadyClaimed first, so a later Start on the same day hides the window.
    /// </summary>
    public void Claim()
    {
        AudioSource.PlayClipAtPoint(Windowsounds[1], Camera.main.transform.position);
        DailyWindow.HideWindow();
        PlayerPrefs.SetInt("AlreadyClaimed", 1);

        // Collects the gifts for the current box before progress changes. The last box yields
        // three gifts because of BoxesIndex.
        var list = new List<GiftsManager.Gift>();
        for (int i = 0; i < Gifts.Length; i++)
        {
            if (Gifts[i].boxIndex == PlayerPrefs.GetInt("DailyLevelProgress")) list.Add(Gifts[i]);
        }

        // Boxes 0 to 5 simply advance progress. Progress is raised before ShowPriceTime, which is
        // why GiveTheGift looks for progress - 1. For example, claiming at progress 2 stores 3 and
        // then grants the gift in box 2.
        if (PlayerPrefs.GetInt("DailyLevelProgress") < NumberOfUIElements - 1)
        {
            rewardComponent.SetActive(true);
            if (!isItTheFirstGift) rewardPickUp.ActivateBetterRewards();
            else rewardPickUp.DeactivateBetterRewards();
            GiftsManager.Instance.GivenGifts = list;
            rewardPickUp.ClaimGifts(list);
            GiftsManager.Instance.GiftIndexType = 6;
            PlayerPrefs.SetInt("DailyLevelProgress", PlayerPrefs.GetInt("DailyLevelProgress") + 1);
            ShowPriceTime();
        }
        else //reset 
        {
            // Claiming the last box wraps progress to 0 and advances WeekCount and DailyLevel.
            // IsPromoting is set before ShowPriceTime, so that call leaves the next window to
            // waitToPromote.
            if (PlayerPrefs.GetInt("atMaxDailyLevel") == 0) IsPromoting = true;
            PlayerPrefs.SetInt("DailyLevelProgress", 0);
            PlayerPrefs.SetInt("WeekCount", PlayerPrefs.GetInt("WeekCount") + 1);
            PlayerPrefs.SetInt("DailyLevel", PlayerPrefs.GetInt("DailyLevel") + 1);
            rewardComponent.SetActive(true);
            if (!isItTheFirstGift) rewardPickUp.ActivateBetterRewards();
            else rewardPickUp.DeactivateBetterRewards();
            GiftsManager.Instance.GivenGifts = list;
            rewardPickUp.ClaimGifts(list);
            GiftsManager.Instance.GiftIndexType = 6;
            ShowPriceTime();
            StartCoroutine(waitToPromote());
        }
    }
    /// <summary>
    /// Works out the claimed box from the progress that Claim has already updated. Progress 0 can
    /// only follow a last-box claim, so the second branch grants every gift in box 6 (gifts 6, 7
    /// and 8).
    /// </summary>
    public void GiveTheGift()
    {
        for (int i = 0; i < Gifts.Length; i++)
        {
            if (Gifts[i].boxIndex == PlayerPrefs.GetInt("DailyLevelProgress") - 1)
            {
                present(i);
            }
            else if (Gifts[i].boxIndex == NumberOfUIElements - 1 && PlayerPrefs.GetInt("DailyLevelProgress") == 0)
            {
                present(i);
            }
        }
    }

    /// <summary>
    /// Infinite gifts go to GiveUnlimitedPower, where the quantity is a duration such as 28800.
    /// Every other gift goes to GivePresent as a count.
    /// </summary>
    public void present(int index)
    {
        if (Gifts[index].isItInfinite)
        {
            GiftsManager.Instance.GiveUnlimitedPower(Gifts[index].type, Gifts[index].quantity);
        }
        else
        {
            GiftsManager.Instance.GivePresent(Gifts[index].type, Gifts[index].quantity);
        }
    }
    #endregion
    #endregion
}
