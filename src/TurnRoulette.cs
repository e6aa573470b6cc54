/*
 * Runs a daily prize wheel panel. On enable it either starts a free spin, offers a rewarded video
 * for another spin, or shows how long until the next free spin. spinRouletteCoroutine turns the
 * wheel by m_velocity every frame until the stop button calls decelerateRoulette. One of two
 * deceleration coroutines then halts the wheel and calls checkItem, which maps the wheel's z angle
 * to one of eight 45-degree segments and shows that prize. getItem reads the same angle again to
 * grant the prize and record the use, and every step shares m_velocity, m_wheelObject and
 * m_audioSource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

using UnityEngine.UI;
using System;

[RequireComponent(typeof(AudioSource))]

public class TurnRoulette : MonoBehaviour {

    public GameObject roulettepanel;
    public GameObject windowRoulette;
    public GameObject blockPanel1;

    [Header("Wheel Properties")]
    public Transform m_wheelObject;
    /// <summary>
    /// Degrees per second added to the wheel's z rotation each frame while spinning.
    /// decelerateRouletteCoroutine only slows it while it is negative, so with a positive value
    /// that path stops the wheel at once.
    /// </summary>
    public float m_velocity;
    /// <summary>
    /// Inspector speed captured in Awake. startSpining restores m_velocity from it because every
    /// stop sets m_velocity to zero.
    /// </summary>
    private float m_velocityBackup;
    public Animator m_wheelVelocityImage;

    [Header("Items Won")]
    public  GameObject m_itemPanel;
    /// <summary>
    /// Prize display objects indexed by wheel segment. checkItem hides every entry and then shows
    /// the landed one, so the array needs at least NumberOfPrizes entries.
    /// </summary>
    public  GameObject[] m_itemsGetted;

    public Text titleTXT;
    public Text descriptionTXT;

    [Header("Stop Button / Video Button")]
    public Button m_stopButton;
    public Button m_videoButton;
    public Text m_textVideoButton;

    [Header("Stop Button / Coins Button")]
    public Button startRouletteCoins;
    public Text textUseCoins;

    [Header("Close Button")]
    public Button m_closeButton;
    public Image m_XcloseButton;

    [Header("Audio")]
    public AudioClip m_audioStart;
    public AudioClip m_audioSpinning;
    public AudioClip m_audioDecelerate;
    /// <summary>
    /// Assigned with GetComponent in startSpining and OnDisable. The Play methods use it and depend
    /// on one of those having run first.
    /// </summary>
    [HideInInspector]
    public AudioSource m_audioSource;

    [Header("Diary Event")]
    public GameObject m_notAvailabeObject;
    public Text m_messageText;

    [Header("DO Local Move Y (DOTween) ")]
    public float m_to1;
    public float m_to2;
    public float m_duration;
    public bool m_snapping;

    public GameObject noConnectionWin;
    public Button close;

    [Header("Coins / Arrows / Bombs")]
    public Text coins;
    public Text ArrowCounter;
    public Text BombCounter;

    public GameObject lf;

    ShowNewStore tienda;

    /// <summary>
    /// Holds the TimesOpenRolete pref as read in decelerateRoulette. getItem stores it plus one, so
    /// the count rises once per claimed prize.
    /// </summary>
    private int timesOpen;

    public void OnEnable()
    {
        Initialize();
    }

    public void OnDisable()
    {
        // RequireComponent guarantees the AudioSource exists. It is fetched here because
        // m_audioSource is otherwise only assigned when a spin starts.
        m_audioSource = GetComponent<AudioSource>();

        if (m_audioSource.clip != null)
        {
            m_audioSource.clip = null;
        }
    }

    private void Awake()
    {
        // Awake runs before OnEnable, so the backup holds the inspector value before Initialize
        // can start a spin that reads it.
        m_velocityBackup = m_velocity;
    }

    private void Start() { tienda = FindObjectOfType<ShowNewStore>(); }

    public void Initialize()
    {
        // There are three cases. If a day has passed, the free spin starts straight away. If not
        // but video spins remain, the wheel is reset and the video button offered. Otherwise both
        // buttons are greyed out and the wait time is shown.
        if (RouletteEvent.m_instance.oneDayPassed())
        {
            startSpining();
            RouletteEvent.m_instance.ResetAds();
            m_stopButton.gameObject.SetActive(true);
            GameControll.instance.dataBase.achivementUseRoulete();
        }
        else
        {
            // With no free spin due, a positive RouletteRemainingShifts pref keeps the video route
            // open. getItem checks the same pref before registering a video spin.
            if (PlayerPrefs.GetInt("RouletteRemainingShifts") > 0)
            {
                m_wheelObject.rotation = Quaternion.identity;
                m_videoButton.gameObject.SetActive(true);
                m_stopButton.interactable = false;
                m_videoButton.interactable = true;
                // Full alpha 255 marks the button as usable; the last branch uses 128 for the
                // greyed-out look.
                m_videoButton.image.color = new Color32(255, 255, 255, 255);
                m_textVideoButton.color = new Color32(255, 255, 255, 255);
                m_stopButton.gameObject.SetActive(false);

                if (m_messageText != null)
                {
                    m_messageText.text = GameControll.instance.dataBase.getInGameText("seeVideo4");
                }

                if (!m_notAvailabeObject.activeInHierarchy)
                {
                    m_notAvailabeObject.SetActive(true);
                }
            }
            else
            {
                m_wheelObject.rotation = Quaternion.identity;
                // Time left until the free spin returns, printed below as whole hours or, when
                // under an hour, as minutes.
                TimeSpan smallTime = RouletteEvent.m_instance.getTimeToCompleteDay();

                m_videoButton.gameObject.SetActive(false);
                m_stopButton.interactable = false;
                m_videoButton.interactable = false;
                m_videoButton.image.color = new Color32(255, 255, 255, 128);
                m_textVideoButton.color = new Color32(255, 255, 255, 128);

                startRouletteCoins.gameObject.SetActive(false);
                m_stopButton.interactable = false;
                startRouletteCoins.interactable = false;
                startRouletteCoins.image.color = new Color32(255, 255, 255, 128);
                textUseCoins.color = new Color32(255, 255, 255, 128);

                m_stopButton.gameObject.SetActive(false);

                if (m_messageText != null)
                {
                    // Only one unit is printed, as two digits plus a space. For 2 h 15 min the
                    // text gets "02 " and the "hr" text; for 0 h 40 min it gets "40 " and the "mn"
                    // text.
                    if (smallTime.Hours >= 1)
                    {
                        m_messageText.text = GameControll.instance.dataBase.getInGameText("return") + " "
                            + String.Format("{0:D2} ", smallTime.Hours) + GameControll.instance.dataBase.getInGameText("hr") + " " + GameControll.instance.dataBase.getInGameText("return2");
                    }
                    else
                    {
                        m_messageText.text = GameControll.instance.dataBase.getInGameText("return") + " "
                            + String.Format("{0:D2} ", smallTime.Minutes) + GameControll.instance.dataBase.getInGameText("mn") + " " + GameControll.instance.dataBase.getInGameText("return2");
                    }
                    
                }
                if (!m_notAvailabeObject.activeInHierarchy)
                {
                    m_notAvailabeObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Entry point for every spin, both the free daily one and the rewarded-video callback. The
    /// coroutine is stopped by its string name before it is started, which keeps a single spin
    /// loop; two loops would each add a rotation step per frame.
    /// </summary>
    public void startSpining()
    {
        m_notAvailabeObject.SetActive(false);
        m_audioSource = GetComponent<AudioSource>();
        PlayAudioStart();

        m_videoButton.gameObject.SetActive(false);
        startRouletteCoins.gameObject.SetActive(false);

        m_velocity = m_velocityBackup;
        m_itemPanel.SetActive(false);
        m_stopButton.interactable = true;
        m_wheelVelocityImage.SetTrigger("FadeInTrigger");
        StopCoroutine("spinRouletteCoroutine");
        StartCoroutine("spinRouletteCoroutine");
    }

    /// <summary>
    /// Stop-button handler. It locks the close and stop buttons, and only the end of getItem
    /// unlocks the close button again, so the panel stays open from the stop press until the prize
    /// is claimed.
    /// </summary>
    public void decelerateRoulette()
    {
        m_closeButton.interactable = false;
        m_XcloseButton.color = new Color32(255, 255, 255, 128);

        m_stopButton.interactable = false;
        PlayAudioStop();
        m_wheelVelocityImage.SetTrigger("FadeOutTrigger");

        timesOpen = PlayerPrefs.GetInt("TimesOpenRolete");

        // TimesOpenRolete reads as 0 when unset and getItem adds one per claim. The first two
        // spins (counts 0 and 1) therefore use the scripted stop, and later ones use the gradual
        // slowdown.
        if (timesOpen > 1)
        {
            StartCoroutine("decelerateRouletteCoroutine");
        }
        else
        {
            StartCoroutine("decelerateRouletteFirstTime");
        }
    }

    public void stopSpin()
    {
        // The string form is needed because the loop was started by name, and
        // StopCoroutine(string) only stops coroutines started that way.
        m_velocity = 0.0f;
        StopCoroutine("spinRouletteCoroutine");
    }

    private void desappear()
    {
        roulettepanel.SetActive(false);
    }

    /// <summary>
    /// Runs until stopped by name, turning the wheel m_velocity * Time.deltaTime degrees a frame so
    /// the speed does not depend on frame rate. At zero velocity it keeps running but no longer
    /// moves the wheel.
    /// </summary>
    IEnumerator spinRouletteCoroutine()
    {
        PlayAudioSpin();
        for (; ; )
        {
            m_wheelObject.Rotate(Vector3.forward * (m_velocity * Time.deltaTime));
            yield return null;
        }

    }

    IEnumerator decelerateRouletteFirstTime()
    {
        yield return new WaitForSeconds(0.65f);
        m_wheelVelocityImage.StopPlayback();
        m_velocity = 0.0f;
        // Ends at local z -337, which reads back as 23 degrees (-337 + 360), inside segment 0 (0
        // to 45). With an unrotated parent, this scripted stop lands on the first prize.
        // FastBeyond360 lets the tween wind through whole turns instead of taking the shortest
        // path.
        m_wheelObject.DOLocalRotate(new Vector3(0.0f, 0.0f, -337.0f), 2f, RotateMode.FastBeyond360).SetEase(Ease.OutCubic);

        // The 2 s wait matches the tween length, so checkItem reads the final angle.
        yield return new WaitForSeconds(2.0f);

        checkItem();
    }

    /// <summary>
    /// Halves the negative speed every 0.5 s, with Ceil rounding toward zero so the loop ends. For
    /// example, -700 goes -350, -175, -87, -43, -21, -10, -5, -2, -1, then ceil(-0.5) gives 0,
    /// exiting after ten waits, about 5 s.
    /// </summary>
    IEnumerator decelerateRouletteCoroutine()
    {
        while (m_velocity < 0.0f)
        {
            yield return new WaitForSeconds(0.5f);
            m_velocity = Mathf.Ceil(m_velocity / 2.0f);
        }
        m_velocity = 0.0f;
        checkItem();
        // The spin loop has been idling at zero speed and is only stopped after the prize is
        // shown.
        StopCoroutine("spinRouletteCoroutine");
    }

    /// <summary>
    /// Maps the wheel's z euler angle to segment i when 45*i &lt; z &lt; 45*(i+1). For example, z =
    /// 100 falls in 90..135, so i = 2 and the r_shield texts are shown.
    /// </summary>
    public void checkItem()
    {
        // The segment tests are strict, so an angle exactly on a boundary (0, 45, 90 and so on)
        // would match no segment. Nudging it 1.5 degrees puts it inside one.
        if (m_wheelObject.rotation.eulerAngles.z % 45 == 0 || m_wheelObject.rotation.eulerAngles.z == 0)
        {
            m_wheelObject.Rotate(Vector3.forward * 1.5f);

        }

        if (m_itemPanel != null)
        {
            m_itemPanel.SetActive(true);

            if(blockPanel1!=null)
            { blockPanel1.SetActive(true); }

            m_itemPanel.GetComponent<InSelectLevel>().openWindow();
        }

        // Every prize object is hidden first so that only the landed segment's object ends up
        // visible.
        for (int i = 0; i < m_itemsGetted.Length; i++)
        {
            m_itemsGetted[i].SetActive(false);
        }

        // a and s are the lower and upper bounds of the current 45-degree segment and rise
        // together on each pass.
        int a = 0;
        int s = 45;

        for (int i = 0; i < NumberOfPrizes; i++)
        {
            if (m_wheelObject.rotation.eulerAngles.z > a)
            {
                if (m_wheelObject.rotation.eulerAngles.z < s)
                {
                    if (m_itemsGetted[i] != null)
                    {
                        m_itemsGetted[i].SetActive(true);
                    }

                    switch (i)
                    {
                        case 0:
                            titleTXT.text = GameControll.instance.dataBase.getInGameText("r_coins");
                            descriptionTXT.text = GameControll.instance.dataBase.getInGameText("");
                            break;

                        case 1:
                            titleTXT.text = GameControll.instance.dataBase.getInGameText("r_vacuum");
                            descriptionTXT.text = GameControll.instance.dataBase.getInGameText("c_vacuum");
                            break;

                        case 2:
                            titleTXT.text = GameControll.instance.dataBase.getInGameText("r_shield");
                            descriptionTXT.text = GameControll.instance.dataBase.getInGameText("c_shield");
                            break;

                        case 3:
                            titleTXT.text = GameControll.instance.dataBase.getInGameText("r_driller");
                            descriptionTXT.text = GameControll.instance.dataBase.getInGameText("c_driller");
                            break;

                        case 4:
                            titleTXT.text = GameControll.instance.dataBase.getInGameText("r_lives");
                            descriptionTXT.text = GameControll.instance.dataBase.getInGameText("c_15");
                            break;

                        case 5:
                            titleTXT.text = GameControll.instance.dataBase.getInGameText("r_bombsArrows");
                            descriptionTXT.text = GameControll.instance.dataBase.getInGameText("c_bombsArrow");
                            break;

                        case 6:
                            titleTXT.text = GameControll.instance.dataBase.getInGameText("r_plane");
                            descriptionTXT.text = GameControll.instance.dataBase.getInGameText("c_row");
                            break;

                        case 7:
                            titleTXT.text = GameControll.instance.dataBase.getInGameText("r_moves");
                            descriptionTXT.text = GameControll.instance.dataBase.getInGameText("c_moves");
                            break;
                        default:
                            break;
                    }
                    // Hides the wheel panel once the prize is found. The break ends the search
                    // because the segments do not overlap.
                    desappear();
                    break;
                }
            }
            a = a + 45;
            s = s + 45;
        }

        PlayFanfares();
    }

    /// <summary>
    /// Claim handler for the prize panel. It repeats checkItem's segment search to choose what
    /// GiftsManager grants, so it relies on the wheel not turning in between. gotoint records the
    /// segment 1-based, or 0 if none matched, for the GA_roulette call.
    /// </summary>
    public void getItem()
    {
        // Uses the timesOpen read in decelerateRoulette, so the counter advances only after a spin
        // was stopped.
        PlayerPrefs.SetInt("TimesOpenRolete", timesOpen + 1);
        int gotoint = 0;

        m_itemPanel.SetActive(false);
        blockPanel1.SetActive(false);

        // When the "Roulette" priority from StackSQL equals the PrioridadWin pref, StackSQL marks
        // the roulette as not available.
        if (StackSQL.getPrioridad("Roulette") == PlayerPrefs.GetInt("PrioridadWin"))
        {
            StackSQL.NoAvailable("Roulette");
        }

        
		int a = 0;
        int s = 45;
        for (int i = 0; i < NumberOfPrizes; i++)
        {
            if (m_wheelObject.rotation.eulerAngles.z > a)
            {
                if (m_wheelObject.rotation.eulerAngles.z < s)
                {
                    // Segment 0 grants Monedas with amount 15 and segment 4 grants VidasInfinitas
                    // with 900; every other segment grants an amount of 1.
                    switch (i)
                    {
                        case 0:
                            GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.Monedas, 15);
                            break;

                        case 1:
                            GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.Varita, 1);
                            break;

                        case 2:
                            GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.Escudo, 1);
                            break;

                        case 3:
                            GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.Taladro, 1);
                            break;

                        case 4:
                            GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.VidasInfinitas, 900);
                            break;

                        case 5:
                            GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.FlechasBombas, 1);
                            break;

                        case 6:
                            GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.Avion, 1);
                            break;

                        case 7:
                            GiftsManager.Instance.GivePresent(GiftsManager.TypeOfPresent.CincoMovimientos, 1);
                            break;

                        default:
                            break;
                    }

                    gotoint = i + 1;
                }
            }
            a = a + 45;
            s = s + 45;
        }

        // Deactivating this object stops its coroutines and triggers OnDisable, but the rest of
        // this method still runs.
        this.gameObject.SetActive(false);

        RouletteEvent.m_instance.deactiveButton();
        

        // RuletaBand 0 marks the first claim, which is recorded as the free daily use before the
        // flag is set to 1. A later claim counts as free only once a day has passed. Otherwise,
        // with video spins left and the flag set by ShowAd, it is registered as a video spin, and
        // GA_roulette's bool tells the two apart.
        if (PlayerPrefs.GetInt("RuletaBand") == 0)
        {
            RouletteEvent.m_instance.SaveLastTimeUsed();
            GameControll.instance.GA_roulette(true, gotoint);
            RouletteEvent.m_instance.resetRouletteDeviceNotification();
            PlayerPrefs.SetInt("RuletaBand", 1);
        }
        else
        {
            m_messageText.text = GameControll.instance.dataBase.getInGameText("seeVideo2");
            if (RouletteEvent.m_instance.oneDayPassed())
            {
                RouletteEvent.m_instance.SaveLastTimeUsed();
                GameControll.instance.GA_roulette(true, gotoint);
                RouletteEvent.m_instance.resetRouletteDeviceNotification();
            }
            else
            {
                if (PlayerPrefs.GetInt("RouletteRemainingShifts") > 0 && PlayerPrefs.GetInt("showroulettevideo") == 1)
                {
                    RouletteEvent.m_instance.RegisterUse();
                    GameControll.instance.GA_roulette(false, gotoint);
                }
            }
        }

        // Releases the close-button lock set in decelerateRoulette.
        m_closeButton.interactable = true;
        m_XcloseButton.color = new Color32(255, 255, 255, 255);
	}

    /// <summary>
    /// The three Play methods swap the clip on one shared AudioSource, so each new sound replaces
    /// the one before it. Only the spinning clip loops.
    /// </summary>
    public void PlayAudioStart()
    {
        m_audioSource.loop = false;
        m_audioSource.clip = m_audioStart;
        m_audioSource.Play();
    }

    public void PlayAudioSpin()
    {
        m_audioSource.loop = true;
        m_audioSource.clip = m_audioSpinning;
        m_audioSource.Play();
    }

    public void PlayAudioStop()
    {
        m_audioSource.loop = false;
        m_audioSource.clip = m_audioDecelerate;
        m_audioSource.Play();
    }

    public void PlayFanfares()
    {
        // The fanfare uses the item panel's own AudioSource and is skipped when that source has no
        // clip.
        AudioSource audio = m_itemPanel.GetComponent<AudioSource>();

        if (audio.clip != null)
        {
            audio.Play();
        }
    }

    /// <summary>
    /// When offline, the spin is stopped, the wheel hidden and the no-connection window scaled in;
    /// screens at least 2436 by 1125 in either orientation get scale 0.8 instead of 1. When online,
    /// both handlers are subscribed just before the video shows, and each handler removes both, so
    /// a show leaves no subscription behind.
    /// </summary>
    public void ShowAd()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                GameControll.instance.pauseAudioOnVideo();

                IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
                IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

                IronSource.Agent.showRewardedVideo();

                // getItem checks this flag to count the claim as a video spin.
                PlayerPrefs.SetInt("showroulettevideo", 1);

            } else { UnityEngine.Debug.LogWarning("Advertisement not ready."); }
        }
        else
        {
            stopSpin();
            hideRoulette();

            Resolution device_res = Screen.currentResolution;

            if ((device_res.width >= 2436 && device_res.height >= 1125) || (device_res.width >= 1125 && device_res.height >= 2436))
            {
                UnityEngine.Debug.Log("ITS AN IPHONE!");

                iTween.ScaleTo(noConnectionWin, new Vector3(0.8f, 0.8f, 0.8f), 0.7f); //MODAL 
            }
            else
            {
                iTween.ScaleTo(noConnectionWin, new Vector3(1f, 1f, 1f), 0.7f); //MODAL 
            }
        }
    }

    /// <summary>
    /// On reward, audio is restored, both subscriptions are dropped and a new spin starts with the
    /// stop button visible.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
	{
        GameControll.instance.restoreAudioAfterVideo();

        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

		Debug.Log("I got RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount() + " name = " + ssp.getRewardName());

        GameControll.instance.afView("INROULETTE", true);

        m_stopButton.gameObject.SetActive(true);
		startSpining();
	}

	/// <summary>
	/// On failure, audio is restored and both subscriptions are dropped; no spin is started.
	/// </summary>
	void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
        GameControll.instance.restoreAudioAfterVideo();

        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

		Debug.Log("I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
		Debug.Log("Ad Fallo. No hay nuevos turnos 😦 ");
	}

	/// <summary>
	/// The window and close button start at zero scale. The window grows over 0.58 s while the
	/// close button waits 0.5 s and grows over 0.1 s, finishing just after the window. Duration 0
	/// snaps the panel to m_to1.
	/// </summary>
	public void ShowWindow()
    {
        roulettepanel.SetActive(true);
        windowRoulette.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        m_closeButton.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        roulettepanel.transform.DOLocalMoveY(m_to1, 0f, m_snapping);

        windowRoulette.transform.DOScale(new Vector3(0.6829233f, 0.6829233f, 0.6829233f), 0.58f).SetEase(Ease.OutBack, 1, -1);
        m_closeButton.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f).SetEase(Ease.OutBack, 1, -1).SetDelay(0.5f);
    }

    /// <summary>
    /// Shrinks the window over 0.45 s and deactivates only in OnComplete, so the shrink is seen.
    /// </summary>
    public void hideRoulette()
    {
        windowRoulette.transform.DOScale(new Vector3(0.0f, 0.0f, 0.0f), 0.45f).SetEase(Ease.InCirc, 1, -1).OnComplete(deactiveRoulette);
    }

    public void deactiveRoulette()
    {
        transform.DOLocalMoveY(m_to2, m_duration, m_snapping);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Eight segments of 45 degrees cover a full 360-degree turn, and both checkItem and getItem
    /// loop over this count.
    /// </summary>
    private int NumberOfPrizes = 8;
}
