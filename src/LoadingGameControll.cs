/*
 * Runs the loading screen. Start finds the highest reachable level, starts the scene load and sets
 * up the buttons. The scene is later switched in through
 * GameControll.instance.activeAsyncLoadedScene, called from a button, a timed coroutine or an
 * interstitial ad callback. On the intro pass it loads an early level directly or the map;
 * otherwise it loads the current level, activates it after three seconds and shows a tutorial
 * image chosen from the level number.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoadingGameControll : MonoBehaviour
{
	public Transform imageA;
    public bool intro;
    public Transform BackH;
    public Transform LoaderH;
    public Transform TigerH;
    public Transform LogoH;
    public Transform BackV;
    public Transform LoaderV;
    public Transform TigerV;
    public Transform LogoV;
    public Transform selectedLoader;
    public Transform selectedTiger;

    private bool tutorial = false;
    private Sprite a;
    private Sprite b;
    private int maxLevel;

    public Transform buttonSet;
    public Text playText;
    public Text conectText;
    public Text policyText;

    bool interstitialCounted = false;

    // Use this for initialization
    void Start()
    {
        // The special event takes priority over the DLC map, and the chosen query's result plus
        // one becomes maxLevel.
        if (GameControll.instance.specialEvent){
            maxLevel = SqlQuery.getMaxLevelSE() + 1;
        }
        else if(GameControll.instance.dlcMap){
            maxLevel = SqlQuery.getMaxLevelDLC() + 1;
        }
        else
        {
            maxLevel = SqlQuery.getMaxLevel() + 1;
        }



        StartCoroutine(initLoadCoroutine());
        StartCoroutine(initButtons());
        ShowRandomPet();
    }

    public void ShowRandomPet(){

    }
    IEnumerator initButtons()
    {
        selectedLoader.gameObject.SetActive(false);
        selectedTiger.gameObject.SetActive(false);
        string PlayFabId = PlayerPrefs.GetString("PlayFabID");
        yield return new WaitForSeconds(0.2f);        
        // The play and connect buttons appear only on the first intro load when there is no stored
        // player ID, a button set is assigned, and it is not a first play. Clearing firstIntroLoad
        // keeps them from showing again.
        if (GameControll.instance.firstIntroLoad && PlayFabId == string.Empty && buttonSet != null && !GameControll.instance.firstPlay)
        {
            playText.text = GameControll.instance.dataBase.getGUI_Text("jugar");
            conectText.text = GameControll.instance.dataBase.getInGameText("conect2");
            policyText.gameObject.SetActive(true);
            policyText.text = GameControll.instance.dataBase.getInGameText("policy");
            buttonSet.gameObject.SetActive(true);
            buttonSet.DOScale(new Vector3(1f, 1f, 1f), 0.2f);
            GameControll.instance.firstIntroLoad = false;
        }
        else if (validInterstitial())
        {
            ShowAdInterstitial();
        }
        else {
            selectedLoader.gameObject.SetActive(true);
            selectedTiger.gameObject.SetActive(true);
            StartCoroutine(waitForMusicCoroutine());
        }

    }
    public void OnConectButton()
    {
    	selectedLoader.gameObject.SetActive(true);
        selectedTiger.gameObject.SetActive(true);
        // This differs from OnPlayButton only by setting autoFireLogin before activation.
        GameControll.instance.autoFireLogin = true;
        GameControll.instance.activeAsyncLoadedScene();
    }
    public void OnPlayButton()
    {
        selectedLoader.gameObject.SetActive(true);
        selectedTiger.gameObject.SetActive(true);
        GameControll.instance.activeAsyncLoadedScene();
    }


    private void MyOrientationChangeCode(ScreenOrientation orientation)
    {

    }

    IEnumerator initLoadCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        if (intro)
        {
            // Early levels skip the map. If the stored maximum is 2, maxLevel is 3, and level 3
            // loads directly with firstPlay set. Special-event and DLC loads always go to the map.
            if (maxLevel <= 3 && !GameControll.instance.specialEvent && !GameControll.instance.dlcMap)
            {
                GameControll.instance.firstPlay = true;
                GameControll.instance.loadLevelAsync(maxLevel, GameControll.instance.typeGameplay);
            }
            else
            {
                GameControll.instance.loadMap();
            }
        }
        else
        {
            GameControll.instance.loadLevelAsync(GameControll.instance.level, GameControll.instance.typeGameplay);
            StartCoroutine(waitForMusicCoroutine());
        }

        if (!intro)
        {
            loadTutorials();
        }

    }
    void Update()
    {

    }
    public void loadTutorials()
    {

        int a = 0;

        if (GameControll.instance.level >= 251)
        {

            // Truncating a float draw with maximum 7.99 gives 0 to 7; each lower level band allows
            // one fewer index, down to 0 to 4 below level 22.
            a = (int)UnityEngine.Random.Range(0, 7.99f);

        }
        else if (GameControll.instance.level >= 160)
        {

            a = (int)UnityEngine.Random.Range(0, 6.99f);

        }
        else if (GameControll.instance.level >= 22)
        {
            a = (int)UnityEngine.Random.Range(0, 5.99f);
        }
        else
        {
            a = (int)UnityEngine.Random.Range(0, 4.99f);
        }

        // Listed levels override the random pick; for example, level 30 always gets image 2 and
        // level 160 image 6.
        switch (GameControll.instance.level)
        {
            case 18:
            case 25:
                {
                    a = 1;
                    break;
                }

            case 20:
            case 30:
                {
                    a = 2;
                    break;
                }

            case 22:
                {
                    a = 5;
                    break;
                }

            case 160:
                {
                    a = 6;
                    break;
                }

            case 251:
            case 252:
                {
                    a = 7;
                    break;
                }
        }


        // Index 0 also enables the Button and AudioSource on imageA.
        if (a == 0)
        {
      		imageA.GetComponent<Button>().enabled = true;
            imageA.GetComponent<AudioSource>().enabled = true;
        }

        // The resource path ends in the index as text. If no sprite exists there, the image keeps
        // its current sprite and tutorial stays false.
        this.a = Resources.Load("LoadingGame/Tutorials/" + a, typeof(Sprite)) as Sprite;

        if (this.a != null)
        {
            imageA.GetComponent<Image>().sprite = this.a;
            tutorial = true;
        }
    }

    public void runGame()
    {
        StartCoroutine(runGameCoroutine());
    }

    IEnumerator runGameCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        GameControll.instance.activeAsyncLoadedScene();

    }
    IEnumerator waitForMusicCoroutine()
    {
        yield return new WaitForSeconds(3f);
        GameControll.instance.activeAsyncLoadedScene();
    }

    public void ShowAdInterstitial()
    {
        // Both the reachability check and InternetClass.hasConnection must pass. The ad is
        // requested and checked for readiness right away, so an ad not yet loaded falls back to
        // the timed activation.
        if (Application.internetReachability != NetworkReachability.NotReachable && InternetClass.hasConnection())
        {
            IronSource.Agent.loadInterstitial();

            if(IronSource.Agent.isInterstitialReady())
            {
                GameControll.instance.pauseAudioOnVideo();
                // One handler is attached to the click, close, rewarded and show-succeeded events,
                // so interstitialCounted makes sure the audio restore and runGame happen once.
                IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClosedEvent;
                IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
                IronSourceEvents.onInterstitialAdRewardedEvent += InterstitialAdClosedEvent;
                IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdClosedEvent;

                IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
                IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdLoadFailedEvent;

                IronSource.Agent.showInterstitial();

                GameControll.instance.saveExtraMove();

            }
            else
            {
                selectedLoader.gameObject.SetActive(true);
                selectedTiger.gameObject.SetActive(true);
                StartCoroutine(waitForMusicCoroutine());
            }

        }
        else {
            selectedLoader.gameObject.SetActive(true);
            selectedTiger.gameObject.SetActive(true);
            StartCoroutine(waitForMusicCoroutine());
        }     
    }
    void InterstitialAdClosedEvent()
    {
        if (!interstitialCounted)
        {
            interstitialCounted = true;
            GameControll.instance.restoreAudioAfterVideo();
            GameControll.instance.afView("INLOADING", false);
            runGame();
        }
    }



    /// <summary>
    /// On a load or show failure, this restores audio and continues to the game unless a success
    /// event already did so.
    /// </summary>
    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        if (!interstitialCounted)
        {
            GameControll.instance.restoreAudioAfterVideo();
            runGame();
        }
    }

    public bool validInterstitial()
    {
    	return false;
    }

    public void comment()
    {
    	GameControll.instance.GA_Comment("LoadingScreen");
    	Debug.Log("Se abre el rate de Android");
		Application.OpenURL("market://details?id=com.privodor.woolyblast");
    }

}
