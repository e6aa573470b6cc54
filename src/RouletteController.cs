/*
 * Drives the roulette window: on enable it binds to the premium holder's references, then
 * Initialize either starts the wheel or shows the locked state with a video offer or a countdown.
 * A spin goes through SetToSpin, then StopRoulette draws the gift from GiftsManager and hands its
 * slot to the wheel, and ActivateGift or ClaimGift grants it and, when turns run out,
 * BlockRoulette records the use in RouletteEvents. Turn state lives in PlayerPrefs keys shared
 * with RouletteEvents and the premium behavior. A rewarded IronSource video or a coin purchase
 * leads back into spinning or premium mode, and all sounds go through the one AudioSource on this
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Awake and OnDisable fetch this AudioSource without a null check; the attribute adds the
/// component when it is missing.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class RouletteController : MonoBehaviour
{
    #region Variables
    //window
    [Header("Window")]
    [SerializeField] private WindowAnimation buyPremiumPanel;
    [SerializeField] private RouletteEvents rouletteEvents;
    [SerializeField] private RouletteReferenceHolder normalRouletteReferences;
    /// <summary>
    /// Every scene reference the controller uses is copied from this holder in OnEnable.
    /// </summary>
    [SerializeField] private RouletteReferenceHolder premiumRouletteReferences;
    [SerializeField] private PickupHeartAnimation ruletaPremiumPickUp;

    [Header("Stop Button / Video Button")]
    [SerializeField] private Button m_stopButton;
    [SerializeField] private Button m_videoButton;

    [Header("Button Layout Object")]
    [SerializeField] private GameObject buttonLayoutObject;

    [Header("Close Button")]
    [SerializeField] private Button m_closeButton;
    [SerializeField] private Image m_XcloseButton;

    //audio:
    [Header("Audio")]
    [SerializeField] private AudioClip m_audioStart;
    [SerializeField] private AudioClip m_audioSpinning;
    [SerializeField] private AudioClip m_audioDecelerate;
    [SerializeField] private AudioClip m_audioOpenWindow;
    [SerializeField] private AudioClip m_audioCloseWindow;
    internal AudioSource m_audioSource;

    [Header("Store Object")]
    [SerializeField] private GameObject storeObject;
    [SerializeField] private GameObject roulettePack;
    [SerializeField] private GameObject roulettePremiumWindow;
    [SerializeField] private GameObject rouletteSeparator;
    [SerializeField] private Text cointsText;
    [SerializeField] private Text storeCointsText;
    /// <summary>
    /// Coin cost taken by BuyPremiumRoulette; the purchase goes through only when the saved coin
    /// count is at least this value.
    /// </summary>
    [SerializeField] private int PremiumPrize;

    [Space]
    [SerializeField] private WindowAnimation noConnectionWin;

    //local variables
    private int giftIndex;
    /// <summary>
    /// Filled by GiftsManager.RouletteGift and later passed back to GivePresent, so the present
    /// granted is the one drawn at stop time.
    /// </summary>
    private int giftManagerIndex;
    private WheelController wheelController;
    private LightsController lightsController;
    private RuletaPremiumBehavior premiumBehavior;
    private WindowAnimation rouletteAnimations;
    private WindowAnimation infoPanel;
    private Transform rouletteObject;
    private GameObject windowTitle;
    private GameObject changingObject;
    private GameObject m_notAvailabeObject;
    private GameObject timer;
    private Vector3 initialScalePremiumWindow;
    /// <summary>
    /// Collected in OnEnable and read by ChangeRouletteAlpha, so Initialize needs OnEnable to have
    /// run first.
    /// </summary>
    private Image[] rouletteImages;
    private Text m_messageText;
    private Text timerText;
    #endregion

    public RuletaPremiumBehavior PremiumBehavior
    {
        get
        {
            return premiumBehavior;
        }
    }
    public WindowAnimation RouletteAnimations
    {
        get
        {
            return rouletteAnimations;
        }
    }

    #region Methods

    private void Awake()
    {
        m_audioSource = GetComponent<AudioSource>();

        // Both are looked up on this same GameObject; the properties above expose them to other
        // scripts.
        premiumBehavior = GetComponent<RuletaPremiumBehavior>();
        rouletteAnimations = GetComponent<WindowAnimation>();
    }

    public void OnEnable()
    {
        // Each enable rebinds to the premium holder's objects, so changes to that holder take
        // effect on the next enable.
        wheelController = premiumRouletteReferences.wheelController;
        rouletteObject = premiumRouletteReferences.rouletteObject;
        windowTitle = premiumRouletteReferences.rouletteTitle;
        lightsController = premiumRouletteReferences.lightsController;
        m_notAvailabeObject = premiumRouletteReferences.TryTomorrowObject;
        m_messageText = premiumRouletteReferences.messageText;
        timer = premiumRouletteReferences.timerBar;
        timerText = premiumRouletteReferences.timerText;
        changingObject = premiumRouletteReferences.changingObject;
        infoPanel = premiumRouletteReferences.infoPanel;

        // Gives the wheel a back reference to this controller.
        wheelController.rouletteController = this;
        windowTitle.SetActive(true);
        rouletteObject.gameObject.SetActive(true);
        buttonLayoutObject.SetActive(true);

        // Gathered after rouletteObject is activated; the true argument also includes inactive
        // children.
        rouletteImages = rouletteObject.GetComponentsInChildren<Image>(true);

        initialScalePremiumWindow = buyPremiumPanel.transform.localScale;

        lightsController.enabled = true;
        // Initialize runs last because it needs the lights, images and texts bound above.
        Initialize();
    }

    private void OnDisable()
    {
        // Undoes the activation done in OnEnable and clears the clip so no sound stays assigned.
        windowTitle.SetActive(false);
        rouletteObject.gameObject.SetActive(false);
        lightsController.enabled = false;

        m_audioSource = GetComponent<AudioSource>();
        if (m_audioSource.clip != null)
        {
            m_audioSource.clip = null;
        }
    }

    public void Initialize()
    {
        // OneDayPassed also updates RouletteEvents.IsSpinAvailable and its button state as a side
        // effect.
        bool oneDayPassed = rouletteEvents.OneDayPassed();
        bool isPremium = PlayerPrefs.GetInt("RuletaES") == 1;
        bool hasPremiumTurns = PlayerPrefs.GetInt("PreRoulleteThrows") > 0;

        // A spin is offered once the wait has elapsed, or while RuletaES is 1 and premium throws
        // remain; e.g. RuletaES 1 with PreRoulleteThrows 3 spins even inside the wait.
        if (oneDayPassed || (isPremium && hasPremiumTurns))
        {
            SetToSpin();
            return;
        }

        // Locked state from here on: the stop button is hidden and the wheel dimmed to half alpha.
        m_stopButton.gameObject.SetActive(false);
        m_stopButton.interactable = false;

        if (!m_notAvailabeObject.activeInHierarchy)
            m_notAvailabeObject.SetActive(true);

        ChangeRouletteAlpha(0.5f);
        lightsController.TurnLights(false);

        // With RuletaES 1 and no throws left the whole button row is hidden, and the else branch
        // below shows the countdown.
        if (PlayerPrefs.GetInt("RuletaES") == 1)
            buttonLayoutObject.SetActive(false);

        // Non-premium players with shifts left get the video offer; everyone else sees the
        // countdown to the next free spin.
        if (PlayerPrefs.GetInt("RouletteRemainingShifts") > 0 && PlayerPrefs.GetInt("RuletaES") != 1)
        {
            m_videoButton.gameObject.SetActive(true);
            m_videoButton.interactable = true;

            lightsController.TurnLights(false);
            timer.gameObject.SetActive(false);

            if (m_messageText != null)
            {
                m_messageText.text = GameControll.instance.dataBase.getInGameText("seeVideo4");
            }
        }
        else
        {
            // Saved last-use time plus the RouletteEvents wait, minus now.
            TimeSpan timeleft = rouletteEvents.GetTimeToCompleteDay();

            m_videoButton.gameObject.SetActive(false);
            m_videoButton.interactable = false;

            lightsController.TurnLights(false);
            timer.gameObject.SetActive(true);

            DataBase db = GameControll.instance.dataBase;

            if (timerText != null)
            {
                // Whole hours are shown when at least one remains, else minutes; e.g. 2 h 35 min
                // left gives "02 " plus the "hr" text, 40 min left gives "40 " plus the "mn" text.
                if (timeleft.Hours >= 1)
                {
                    m_messageText.text = db.getInGameText("return");
                    timerText.text = string.Format("{0:D2} ", timeleft.Hours) + db.getInGameText("hr");
                }
                else
                {
                    m_messageText.text = db.getInGameText("return");
                    timerText.text = string.Format("{0:D2} ", timeleft.Minutes) + db.getInGameText("mn");
                }
            }
        }
    }

    public void OpenInfoPanel()
    {
        infoPanel.ShowWindow();
    }

    public void OpenBuyPremiumPanel()
    {
        // Both the platform reachability check and InternetClass.hasConnection must pass;
        // otherwise the roulette window closes and the no-connection window opens.
        if (Application.internetReachability != NetworkReachability.NotReachable && InternetClass.hasConnection())
            buyPremiumPanel.ShowWindow();
        else
        {
            rouletteAnimations.HideWindow();
            noConnectionWin.ShowWindow();
        }
    }

    public void SetToSpin()
    {
        wheelController.StartSpin();
        // ResetAds refills RouletteRemainingShifts only when it is 0, so starting a spin with no
        // shifts left restores them.
        rouletteEvents.ResetAds();
        PlayAudioStart();

        m_stopButton.interactable = true;
        m_stopButton.gameObject.SetActive(true);
        m_videoButton.gameObject.SetActive(false);
        m_notAvailabeObject.SetActive(false);

        lightsController.TurnLights(true);
        lightsController.BlinkRow();
        ChangeRouletteAlpha(1f);
    }

    private void ChangeRouletteAlpha(float alpha)
    {
        foreach (Image image in rouletteImages)
        {
            // Images tagged BlurRoulette are left untouched; the others keep their color and get
            // only the new alpha.
            if (!image.CompareTag("BlurRoulette"))
            {
                Color tempColor = image.color;
                tempColor.a = alpha;
                image.color = tempColor;
            }
        }

    }

    private void SetGiftIndex()
    {
        // Each single present type and its combo type map to the same wheel slot, e.g. Taladro or
        // RuComboSix both give slot 5.
        switch (GiftsManager.Instance.RouletteGift(out giftManagerIndex))
        {
            case GiftsManager.TypeOfPresent.Monedas:
            case GiftsManager.TypeOfPresent.RuComboOne:
                giftIndex = 0;
                break;
            case GiftsManager.TypeOfPresent.FlechasBombas:
            case GiftsManager.TypeOfPresent.RuComboTwo:
                giftIndex = 1;
                break;
            case GiftsManager.TypeOfPresent.VidasInfinitas:
            case GiftsManager.TypeOfPresent.RuComboThree:
                giftIndex = 2;
                break;
            case GiftsManager.TypeOfPresent.Varita:
            case GiftsManager.TypeOfPresent.RuComboFour:
                giftIndex = 3;
                break;

            case GiftsManager.TypeOfPresent.CincoMovimientos:
            case GiftsManager.TypeOfPresent.RuComboFive:
                giftIndex = 4;
                break;

            case GiftsManager.TypeOfPresent.Taladro:
            case GiftsManager.TypeOfPresent.RuComboSix:
                giftIndex = 5;
                break;

            case GiftsManager.TypeOfPresent.Escudo:
            case GiftsManager.TypeOfPresent.RuComboSevent:
                giftIndex = 6;
                break;

            case GiftsManager.TypeOfPresent.Avion:
            case GiftsManager.TypeOfPresent.RuComboEigth:
                giftIndex = 7;
                break;
            default:
                break;


        }
    }

    /// <summary>
    /// Grants the drawn present, restores the button row dimmed by StopRoulette and closes the
    /// window.
    /// </summary>
    public void ActivateGift()
    {
        ClaimGift();
        SetAlphaOnColorObjectsByParent(buttonLayoutObject, 1f);
        rouletteAnimations.HideWindow();
    }

    public void StopRoulette()
    {
        // SetGiftIndex must run before StopSpin, since the wheel stops on the slot it writes.
        SetGiftIndex();
        PlayAudioStop();
        wheelController.StopSpin(giftIndex);
        // Disabling the stop button keeps StopRoulette from running twice for one spin, which
        // would draw a second present.
        m_stopButton.interactable = false;
        SetAlphaOnColorObjectsByParent(buttonLayoutObject, 0.5f);
        lightsController.BlinkAlternate();
    }

    private void SetAlphaOnColorObjectsByParent(GameObject parent, float alpha)
    {
        Image[] images = parent.GetComponentsInChildren<Image>(true);
        Text[] texts = parent.GetComponentsInChildren<Text>(true);
        ChangeArrayAlpha(images, alpha);
        ChangeArrayAlpha(texts, alpha);
    }

    private void ChangeArrayAlpha(Image[] images, float alpha)
    {
        foreach (Image image in images)
        {
            image.color = ChangeAlpha(image.color, alpha);
        }
    }

    private void ChangeArrayAlpha(Text[] texts, float alpha)
    {
        foreach (Text text in texts)
        {
            text.color = ChangeAlpha(text.color, alpha);
        }
    }

    private Color ChangeAlpha(Color originalColor, float alpha)
    {
        originalColor.a = alpha;
        return originalColor;
    }

    /// <summary>
    /// Non-premium spins always end the turn. Premium spins spend one PreRoulleteThrows first: e.g.
    /// 2 becomes 1 and the present is given directly, while 1 becomes 0 and BlockRoulette both
    /// locks the roulette and gives the present, so each path grants once.
    /// </summary>
    public void ClaimGift()
    {
        if (PlayerPrefs.GetInt("RuletaES") != 1)
        {
            BlockRoulette();
        }
        else
        {
            PlayerPrefs.SetInt("PreRoulleteThrows", PlayerPrefs.GetInt("PreRoulleteThrows") - 1);
            PremiumBehavior.SetUpPremium();

            if (PlayerPrefs.GetInt("PreRoulleteThrows") == 0)
                BlockRoulette();
            else
                GiftsManager.Instance.GivePresent(giftManagerIndex);
        }
    }

    public void BlockRoulette()
    {
        // The roulette entry in StackSQL is marked unavailable only when its priority equals the
        // saved PrioridadWin value.
        if ((StackSQL.getPrioridad("Roulette") == PlayerPrefs.GetInt("PrioridadWin")))
        {
            StackSQL.NoAvailable("Roulette");
        }

        // Setting this also pushes the inactive state to the roulette button.
        rouletteEvents.IsSpinAvailable = false;
        m_messageText.text = GameControll.instance.dataBase.getInGameText("seeVideo2");

        // A spin taken after the wait restarts the timer and schedules the reminder notification;
        // a spin taken inside the wait after a watched video spends one shift instead.
        if (rouletteEvents.OneDayPassed())
        {
            rouletteEvents.SaveLastTimeUsed();
            rouletteEvents.ResetRouletteDeviceNotification();
        }
        else if (PlayerPrefs.GetInt("RouletteRemainingShifts") > 0 && PlayerPrefs.GetInt("showroulettevideo") == 1)
        {
            rouletteEvents.RegisterUse();
        }

        // Every call here grants the present drawn at stop time.
        GiftsManager.Instance.GivePresent(giftManagerIndex);

        // The close button becomes usable once the gift has been granted.
        m_closeButton.interactable = true;
        m_XcloseButton.color = Color.white;
    }

    public void DeactivateRouleteTexts()
    {
        m_notAvailabeObject.SetActive(false);
    }

    public void StartPremiumAnimation()
    {

        ruletaPremiumPickUp.gameObject.SetActive(true);
        ruletaPremiumPickUp.PutAway(2f, 3f);
    }

    public void BuyPremiumRoulette()
    {
        // E.g. with 500 coins and PremiumPrize 300, 200 is saved and written to both coin labels.
        if (PlayerPrefs.GetInt("coins") >= PremiumPrize)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - PremiumPrize);
            cointsText.text = string.Empty + PlayerPrefs.GetInt("coins");
            storeCointsText.text = string.Empty + PlayerPrefs.GetInt("coins");
            WindowAnimation storeWAnimation = storeObject.GetComponent<WindowAnimation>();
            // Hidden only when it is open.
            if (!storeWAnimation.IsClosed)
                storeWAnimation.HideWindow();

            roulettePack.SetActive(false);
            rouletteSeparator.SetActive(false);

            // SetUpPremium runs once before RuletaES is set to 1 and again at the end, after the
            // windows are closed.
            PremiumBehavior.SetUpPremium();
            DeactivateRouleteTexts();
            PlayerPrefs.SetInt("RuletaES", 1);
            StartPremiumAnimation();

            if (!PremiumBehavior.BuyPremiumWindowAnimations.IsClosed)
                PremiumBehavior.BuyPremiumWindowAnimations.HideWindow(true);

            if (!RouletteAnimations.IsClosed)
                RouletteAnimations.HideWindow();

            PremiumBehavior.SetUpPremium();
        }
        else
        {
            // Without enough coins the store opens and both roulette windows close.
            storeObject.GetComponent<WindowAnimation>().ShowWindow();
            roulettePremiumWindow.GetComponent<WindowAnimation>().HideWindow();
            this.gameObject.GetComponent<WindowAnimation>().HideWindow();
        }
    }

    public void PlayAudioStart()
    {
        PlayClip(m_audioStart);
    }

    public void PlayAudioSpin()
    {
        PlayClip(m_audioSpinning, true);
    }

    public void PlayAudioStop()
    {
        PlayClip(m_audioDecelerate);
    }

    /// <summary>
    /// All sounds share one AudioSource, so each call replaces and restarts whatever clip was
    /// playing; only the spinning clip loops.
    /// </summary>
    void PlayClip(AudioClip clip, bool loop = false)
    {
        m_audioSource.loop = loop;
        m_audioSource.clip = clip;
        m_audioSource.Play();
    }

    public void ShowAd()
    {
        // Only platform reachability is checked here, unlike OpenBuyPremiumPanel.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                GameControll.instance.pauseAudioOnVideo();

                // Handlers are attached just before the show call and each handler detaches both,
                // so one outcome ends the subscription.
                IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
                IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

                IronSource.Agent.showRewardedVideo();

                // Set as soon as the show is requested; BlockRoulette reads it to decide whether a
                // spin inside the wait spends a shift.
                PlayerPrefs.SetInt("showroulettevideo", 1);
            }
        }
        else
        {
            rouletteAnimations.HideWindow();
            noConnectionWin.ShowWindow();
        }
    }

    //IronsSource Events
    private void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
    {
        // Game audio paused before the ad is restored on both outcomes.
        GameControll.instance.restoreAudioAfterVideo();
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

        GameControll.instance.afView("INROULETTE", true);

        // A completed reward starts a spin right away.
        SetToSpin();
    }

    private void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        // A failed show only logs the error; no spin is granted.
        GameControll.instance.restoreAudioAfterVideo();
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

        Debug.Log("I got RewardedVideoAdShowFailedEvent, code :  " +
        error.getCode() + ", description : " + error.getDescription());
        Debug.Log("Ad Fallo. No hay nuevos turnos 😦 ");
    }
    #endregion
}
