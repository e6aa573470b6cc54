/*
 * Controls the lives window. It opens the window when lives are below five and not unlimited, and
 * it enables the daily video-ad button. Awake registers this controller with the BuyLife component
 * on the same object. Start opens the window once if the "NeedLife" preference asked for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeShowGet : MonoBehaviour {

    public GameObject btnBuyLifes;
    private WindowAnimation lifesWindowAnimation;
    public AudioClip movingSound;
    public Button btnVideoAd;
    private BuyLife buyLife;
    public ReadLifes Highligth;
    public WindowAnimation LifesWindowAnimation
    {
        get { return lifesWindowAnimation; }
    }

    void Awake()
    {
        buyLife = GetComponent<BuyLife>();
        buyLife.LifeWindowController = this;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("NeedLife") == 1)
        {
            ShowWindow();
            this.activeVideoAd();
            // Clears the flag so the window opens automatically only once per request.
            PlayerPrefs.SetInt("NeedLife", 0);
        }
    }

    public void ShowWindow()
    {
        string timeAd = PlayerPrefs.GetString("timeLifeAd");
        double timeAdSecForm = 0;
        if (timeAd != string.Empty)
        { 
            // The stored value is in seconds and is compared with the current tick count expressed
            // as a TimeSpan. 10800 seconds is three hours; once that much time has passed,
            // "dailyad" is reset to 0 so activeVideoAd enables the button again.
            timeAdSecForm = double.Parse(timeAd);
            long ticks = System.DateTime.Now.Ticks;
            System.TimeSpan currentTS = new System.TimeSpan(ticks);
            if (currentTS.TotalSeconds - timeAdSecForm >= 10800)
            {
                PlayerPrefs.SetInt("dailyad", 0);
            }
        }

        if (PlayerPrefs.GetInt("Lifes") < 5 && PlayerPrefs.GetInt("Unlimited") != 1)
        {
            Debug.Log("NTER");
            btnBuyLifes.SetActive(true);
            btnBuyLifes.gameObject.GetComponent<Button>().interactable = true;
            Text txt = btnBuyLifes.gameObject.transform.GetChild(0).GetComponent<Text>();
            Color txtActive = txt.color;
            txtActive.a = 1f;
            txt.color = txtActive;

            // The animation component is fetched lazily. On the first call the cached field is
            // null, so the call throws, and the catch fetches the component and retries.
            try
            {
                lifesWindowAnimation.ShowWindow();
            }
            catch
            {
                lifesWindowAnimation = GetComponent<WindowAnimation>();
                lifesWindowAnimation.ShowWindow();
            }
        }
        else
        {
            if (Highligth != null)
            {
                Highligth.OnFullLifes();
            }
        }

    }
    /// <summary>
    /// The button is always made visible. With "dailyad" at 0 it can be clicked and has
    /// full-opacity text; otherwise it is disabled and its text drops to half opacity.
    /// </summary>
    public void activeVideoAd() 
    {
        int videoadCount = PlayerPrefs.GetInt("dailyad");
        if (videoadCount == 0)
        {
            btnVideoAd.gameObject.SetActive(true);
            btnVideoAd.gameObject.GetComponent<Button>().interactable = true;
            Text txt = btnVideoAd.gameObject.transform.GetChild(0).GetComponent<Text>();
            Color txtActive = txt.color;
            txtActive.a = 1f;
            txt.color = txtActive;
        }
        else
        {
            btnVideoAd.gameObject.SetActive(true);
            btnVideoAd.gameObject.GetComponent<Button>().interactable = false;
            Text txt = btnVideoAd.gameObject.transform.GetChild(0).GetComponent<Text>();
            Color txtActive = txt.color;
            txtActive.a = 0.5f;
            txt.color = txtActive;
        }
    }

}
