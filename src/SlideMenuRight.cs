/*
 * Handlers for side menu buttons. click shows the button group with a sound, clickShowSettings
 * opens the InSelectLevel window, and clickShowMaps shows a blocking panel and tweens the maps
 * menu in. Its target scale is smaller on tall screens. isExtraLargeDevice classifies the screen
 * shape and stores a safe margin for tall screens.
 */
using DG.DeExtensions;
using DG.Tweening;
using PhoenixParticles;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SlideMenuRight : MonoBehaviour
{

    public GameObject menu;
    public GameObject mapsMenu;
    public GameObject menuPos;
    public GameObject blockPanel;
    public AudioClip movingSound;
    public GameObject btns;
    public GameObject blockPanel1;
    [HideInInspector]
    public bool extraLargeDevice = false;
    [HideInInspector]
    public float extraLargeDeviceSafeMargin = 0f;
    private bool moveFlag;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void click()
    {
        btns.SetActive(true);
          if (btns != null) {
          AudioSource.PlayClipAtPoint(movingSound, UnityEngine.Camera.main.transform.position, 1f);
        }
    }

    public void clickShowSettings()
    {
        Resolution resolution = Screen.currentResolution;
        // Both branches open the same window; only the log message differs.
        if (this.isExtraLargeDevice()) {
            Debug.Log("ITS AN IPHONE!");
            menu.GetComponent<InSelectLevel>().openWindow();
        }
        else {
            menu.GetComponent<InSelectLevel>().openWindow();
        }
    }

	public void clickShowMaps() {
        Resolution resolution = Screen.currentResolution;
        if (this.isExtraLargeDevice()) {
            Debug.Log("ITS AN IPHONE!");
            blockPanel1.transform.localScale = new Vector3(1, 1, 1);
            // DOTween scales the menu to 0.8 over 0.58 seconds with an overshooting OutBack ease;
            // other screens get full scale.
            mapsMenu.transform.DOScale(new Vector3(.8f, .8f, .8f), .58f).SetEase(Ease.OutBack);
        }
        else {
			blockPanel1.transform.localScale = new Vector3(1, 1, 1);
			mapsMenu.transform.DOScale(new Vector3(1f, 1f, 1f), .58f).SetEase(Ease.OutBack);
		}
	}
    /// <summary>
    /// A screen is extra large when long side over short side is at least 2. For 2436x1125 the
    /// ratio is 2.17 and the margin 0.09 x 2436 = 219.24; 1920x1080 gives 1.78, no margin.
    /// </summary>
    public bool isExtraLargeDevice()
    {
        float maximunScreenResolution = Screen.width > Screen.height ? Screen.width : Screen.height;
        float minimunScreenResolution = Screen.width < Screen.height ? Screen.width : Screen.height;
        float diferenceScreen = maximunScreenResolution / minimunScreenResolution;

        if(diferenceScreen >= 2)
        {
            extraLargeDeviceSafeMargin = (maximunScreenResolution * 0.09f);
            extraLargeDevice = true;
        }
        else
        {
            extraLargeDeviceSafeMargin  = 0;
            extraLargeDevice = false;
        }
        return extraLargeDevice;
    }
    public void reloadAchievemnts()
    {
        menu.GetComponent<AchivementComponent>().loadAchivements();
    }
}
