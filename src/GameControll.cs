/*
 * Keeps one game controller alive across scene loads, and other scripts reach it through the
 * static instance field. Awake settles the singleton, spawns the AppsFlyer callback object, starts
 * DeltaDNA and binds scene objects by name. Start waits a short delay, then begins a polling loop
 * that checks win and loss conditions and awards stars. Level loading resets per-level counters,
 * refunds set but unspent powers and picks the scene from the specialEvent and dlcMap flags, with
 * specialEvent taking priority. Settings and daily limits are kept in PlayerPrefs, keyed by day of
 * the year. The GA_ and af methods forward gameplay and purchase events to Unity Analytics,
 * AppsFlyer and DeltaDNA.
 */
using UnityEngine;
using UnityEngine.
SceneManagement;
using System;
using System.
Collections;
using System.
Collections.Generic;
using System.
Runtime.InteropServices;
using DoozyUI;
using DG.Tweening;
using MovementEffects;
using Stores;
using UnityEngine.
Analytics;
using DeltaDNA;

public class GameControll : MonoBehaviour {
    /// <summary>
    /// Play modes for typeGameplay. The string-based load methods only ever set Conquer or Defend,
    /// while the enum overload of loadLevelAsync can pass any value through outside special events
    /// and the DLC map.
    /// </summary>
    public enum gamplayType {Conquer
    , Defend, Match, Classic, Game, Tower};

    // Other names the code compares typeGameplay with: the conquer mode (wall, uberdraft) and the classic one.
    public static class GameplayType { public const gamplayType CLASSIC = gamplayType.Classic, WALL = gamplayType.Conquer; }
    /// <summary>
    /// Each constant in these holder classes is only another name for an enum value, so a
    /// comparison against one gives the same result as comparing against gamplayType directly.
    /// </summary>
    public static class gameType { public const gamplayType uberdraft = gamplayType.Conquer; }
    public static class TypeGameplay { public const gamplayType NormalV = gamplayType.Classic; }

    //singleton for this class
    public static GameControll instance = null;

    //references between scripts    
    public CameraControll cameraControll;
    /// <summary>
    /// Set by updateActualReferences only when a TowerControll object is in the scene. While it is
    /// non-null, condition checks run, the tower template is read and checkMusic can start the win
    /// box music.
    /// </summary>
    public TowerControll towerControll;
    public SoundControl soundControll;
    public VFXControll vfxControll;
    public Transform AFprefab;
    public AppsFlyerTrackerCallbacks AFinstance;
    /// <summary>
    /// Becomes true once spawnAF has created the callback object. Every method here that sends an
    /// AppsFlyer event checks it before using AFinstance.
    /// </summary>
    public bool afInit;
    [HideInInspector]
    public bool dnaInit;

    /// <summary>
    /// updateActualReferences instantiates this when no object named IronSourceEvents is found,
    /// then gives the copy that name so later scans find it instead of making another.
    /// </summary>
    public Transform ironSourceEventsPrefab;

    //Delta DNA variables
    public const string ENVIRONMENT_KEY = "YOUR_DELTADNA_ENVIRONMENT_KEY";
    public const string COLLECT_URL = "https://YOUR_COLLECT_HOST.deltadna.net/collect/api";
    public const string ENGAGE_URL = "https://YOUR_ENGAGE_HOST.deltadna.net";
    public const string ENGAGE_TEST_URL = "http://www.deltadna.net/qa/engage";

    public GameObject gameSparks;
	public DataBase dataBase;    
	public GameTutorial gameTutorial;        
    public TakeTime lifesDirector;
    /// <summary>
    /// Written by the load methods before the scene loads. loadDataBase reads it to choose between
    /// conquer data and defend data for the level.
    /// </summary>
    public gamplayType typeGameplay;
    /// <summary>
    /// Outside conquer mode, loadDataBase sets this to one more than the saved maximum. Tutorial
    /// checks, the share bonus and the analytics milestones all compare against it.
    /// </summary>
    public int maxLevel;
	/// <summary>
	/// Cleared when a level loads and set by checkConditions after stars are scored at a win or
	/// loss. While it is set, timeCheckCoroutine stops advancing runTime and calcStars is not
	/// called again.
	/// </summary>
	public bool stop;
    [HideInInspector]
    public bool firstPlay;
    [HideInInspector]
    public bool executeOneTile;
    /// <summary>
    /// Not part of the powerUps check. If it is still set when a level loads,
    /// recoverNotSpendedPowerUps clears it and gives back one oneTileCount.
    /// </summary>
    public bool allowOnePush;
    [HideInInspector]
    public bool executeAllTiles;
    /// <summary>
    /// A value above zero when a level loads makes recoverNotSpendedPowerUps zero it and return one
    /// chainSelectionCounter.
    /// </summary>
    [HideInInspector]
    public int actualChainCounter;
    /// <summary>
    /// Awake sets this counter and the row, column, area and color counters to 3. The matching
    /// execute flags feed powerUps, which is true while any of them is set.
    /// </summary>
    [HideInInspector]
    public int blockPUCounter;
    [HideInInspector]
    public bool executeBlockPU;
    [HideInInspector]
    public int rowPUCounter;
    [HideInInspector]
    public bool executeRowPU;

    
    
    [HideInInspector]
    public int colPUCounter;
    [HideInInspector]
    public bool executeColPU;
    [HideInInspector]
    public int areaPUCounter;
    [HideInInspector]
    public bool executeAreaPU;
    [HideInInspector]
    public int colorPUCounter;
    [HideInInspector]
    public bool executeColorPU;
    [HideInInspector]
    public int initialPU1;
    [HideInInspector]
    public int initialPU2;
    [HideInInspector]
    public int initialPU3;
    /// <summary>
    /// boosterAvailable is true when any of these three flags is set.
    /// </summary>
    [HideInInspector] //Boosters used
    public bool initialBooster1;
    [HideInInspector] //Boosters used
    public bool initialBooster2;
    [HideInInspector] //Boosters used
    public bool initialBooster3;
    
    [HideInInspector]
    public int numChars;
    [HideInInspector]
    public int waves;
    [HideInInspector]
    public int ironclad;   
    [HideInInspector]
    public int winChars;  
    [HideInInspector]
    public int towerHealt;
    /// <summary>
    /// calcStars only raises this during a play, except when points fall below star1, which resets
    /// it to 0.
    /// </summary>
    [HideInInspector]
    public int stars;
    /// <summary>
    /// Stars saved for this level before the current play. calcStarsBonus credits achievements only
    /// for stars above this and never lets stars end below it.
    /// </summary>
    [HideInInspector]
    public int lastPlayStars;
    [HideInInspector]
    public int actualPoints;
    /// <summary>
    /// Filled by loadDataBase with the saved score for the level from the special event, DLC or
    /// main table.
    /// </summary>
    [HideInInspector]
    public int lastActualPoints;
    [HideInInspector]
    public int facebookActualPoints;
    [HideInInspector]
    public int actualCoins;
    /// <summary>
    /// Coins gathered in the current level. The load methods zero it, and calcStarsBonus multiplies
    /// it by the star bonus.
    /// </summary>
    public int coinsCount;
    /// <summary>
    /// runTime is measured from this value. startTimer does not write it, so it has to be set
    /// before the timer starts for runTime to count from the start of play.
    /// </summary>
    public float initTime;
    /// <summary>
    /// Seconds of play rounded to a tenth. GA_reportStats sends it as SecondsPlayed and also as
    /// whole minutes, capped at 8, in the KPI event.
    /// </summary>
    public float runTime;
    [HideInInspector]
    public int numCombo;
    [HideInInspector]
    public int totalCombo;
    [HideInInspector]
    public int maxCombo;   
    [HideInInspector]
    public int midCombo;
    /// <summary>
    /// Handle of the most recent loadAsync call. activeAsyncLoadedScene and disableAsyncLoadedScene
    /// dereference it, so one of the loadAsync-based methods has to have run first.
    /// </summary>
    [HideInInspector]
    public AsyncOperation operation;
    /// <summary>
    /// The enum overload of loadLevelAsync resets this. loadAsync sets it once the scene has loaded
    /// as far as it can without activation.
    /// </summary>
    [HideInInspector]
    public bool sceneReady;
    /// <summary>
    /// Set by initCoroutine after delayStartGame has passed, at the same moment the condition
    /// polling loop starts.
    /// </summary>
    [HideInInspector]
    public bool gameStarted;
    public AudioSource musicAudioSource;
    [HideInInspector]
    public bool winSecuenceFire;
    [HideInInspector]
    SystemLanguage osLang;
    [HideInInspector]
    public bool loadSQLDataBase;

    //Stamina
    public float maxStamina = 50;
    public float staminaConsumByDeciSecond = 1;
    public float staminaRegenByDeciSecond = 0.1f;

    //Player powers
    public int actualScene = 1;
    public int level = 1;
    public int freezeCount = 9;
    public int freezeCoolDown = 5;
    public int inverseCount = 9;
    public int oneTileCount = 6;
    public int slowmoCounter = 6;
    public int slowmoCoolDown = 5;
    public int allTilesCount = 3;
    public int chainSelectionCounter = 3;
    public int maxChainCounter = 4;
	[HideInInspector]
	public int leftChars = 1;
	/// <summary>
	/// Both loadDataBase and updateWaves set this equal to waves.
	/// </summary>
	[HideInInspector]
	public int leftWaves = 1;
	/// <summary>
	/// Fraction of coinsCount added per star in calcStarsBonus. At 0.25, three stars turn 40 coins
	/// into 70.
	/// </summary>
	[HideInInspector]
	public float starBonus = 0.25f;
	public float timeLimit = 180; //TIME WITH EXTRA MOVES
    /// <summary>
    /// startTimer sets this and stopTimer clears it. Both also manage the single running timer
    /// loop.
    /// </summary>
    [HideInInspector]
    public bool timerOn = true;    
    public int changeEnvironmentEach = 25; //FOR CONQUER GAMEPLAY
    public int recicleEnvironmentEach = 401; //IN DEFEND GAMEPLAY
	public int coinMultiplier = 10;

    [HideInInspector]
    public float delayStartGame = 2f; //The delay  between the loading scene and the actual first  level sequence.
    [HideInInspector]
    public float delayIntroGame = 3f; //The delay  between the loading scene and the actual first  level sequence.
    [HideInInspector]
    public bool gameSound = true;
    [HideInInspector]
    public float timeForBlockFall = 0.1f; //The delay between a power down and the next is fired.
    [HideInInspector]
    public bool firstIntroLoad = true;
	[HideInInspector]
	public int availableLeaderboards = 493;
    [HideInInspector]
    public int numberPlayableLevelsInGame = 1050;

    //data for the system of level powers temporally lock
    private int TutorialWandOnLevel = 11;
    /// <summary>
    /// The five tutorial levels, 11, 13, 17, 23 and 27 unless changed, are read by
    /// tutorialPUAvailable to tell whether the current level is one of them.
    /// </summary>
    public int tutorialWandOnLevel { get { return TutorialWandOnLevel; } set { TutorialWandOnLevel = value; } }
    private int TutorialPlaneOnLevel = 13;
    public int tutorialPlaneOnLevel { get { return TutorialPlaneOnLevel; } set { TutorialPlaneOnLevel = value; } }
    private int TutorialHammerOnLevel = 17;
    public int tutorialHammerOnLevel { get { return TutorialHammerOnLevel; } set { TutorialHammerOnLevel = value; } }
    private int TutorialTNTOnLevel = 23;
    public int tutorialTNTOnLevel { get { return TutorialTNTOnLevel; } set { TutorialTNTOnLevel = value; } }
    private int TutorialUnicornOnLevel = 27;
    public int tutorialUnicornOnLevel { get { return TutorialUnicornOnLevel; } set { TutorialUnicornOnLevel = value; } }

    /// <summary>
    /// When any of these five flags is set, infinitePUAvailable returns true.
    /// </summary>
    private bool InfiniteWandOnLevel = false;
    public bool infiniteWandOnLevel { get { return InfiniteWandOnLevel; } set { InfiniteWandOnLevel = value; } }
    private bool InfinitePlaneOnLevel = false;
    public bool infinitePlaneOnLevel { get { return InfinitePlaneOnLevel; } set { InfinitePlaneOnLevel = value; } }
    private bool InfiniteHammerOnLevel = false;
    public bool infiniteHammerOnLevel { get { return InfiniteHammerOnLevel; } set { InfiniteHammerOnLevel = value; } }
    private bool InfiniteTNTOnLevel = false;
    public bool infiniteTNTOnLevel { get { return InfiniteTNTOnLevel; } set { InfiniteTNTOnLevel = value; } }
    private bool InfiniteUnicornOnLevel = false;
    public bool infiniteUnicornOnLevel { get { return InfiniteUnicornOnLevel; } set { InfiniteUnicornOnLevel = value; } }
    [HideInInspector]
    public bool allowStackManager = false;
    
    /// <summary>
    /// Number of 25-level blocks that GetWorldNumber scans, so levels past 42 * 25 = 1050 match
    /// none of them.
    /// </summary>
    private int NumerOfWorldsParts = 42;
    [HideInInspector]
    public int totalStars;

    [HideInInspector]
    public float pack1cost;
    [HideInInspector]
    public float pack2cost;
    [HideInInspector]
    public float pack3cost;
    [HideInInspector]
    public float pack4cost;
    [HideInInspector]
    public float pack5cost;

    [HideInInspector]
    public float pack6cost;
    [HideInInspector]
    public float pack7cost;
    [HideInInspector]
    public float pack8cost;
    [HideInInspector]
    public float pack9cost;
    [HideInInspector]
    public float pack10cost;

    [HideInInspector]
    public float pack11cost;
    [HideInInspector]
    public float pack12cost;
    [HideInInspector]
    public float pack13cost;
    [HideInInspector]
    public float pack14cost;
    [HideInInspector]
    public float pack15cost;

    [HideInInspector]
    public float pack16cost;
    [HideInInspector]
    public float pack17cost;
    [HideInInspector]
    public float pack18cost;

    [HideInInspector]
    public string coin;

    /// <summary>
    /// purchaseCoolDownCoroutine holds this false for one second after fiksuCost reports a
    /// purchase. While it is false, fiksuCost and GA_moneyPurchase report nothing, so repeated
    /// purchase calls within that second are counted once.
    /// </summary>
    private bool purchaseCoolDown = true;

    [HideInInspector]
    public bool shareFlag;

    [HideInInspector]
    public bool specialEvent;

    [HideInInspector]
    public bool dlcMap;

    [HideInInspector]
    public bool extraLargeDevice;

    [HideInInspector]
    public float extraLargeDeviceSafeMargin;

    [HideInInspector]
    public bool fbLogIn;

    [HideInInspector]
    public bool autoFireLogin = false;

    [HideInInspector]
    public int friendCount = 0;

    /// <summary>
    /// A value above zero makes GA_levelFinished also send an EndlessMode event carrying the HUD
    /// reward counter.
    /// </summary>
    [HideInInspector]
    public int arcadeMode = 0;

    [SerializeField]
    ExitScript exitScript;
    /// <summary>
    /// Read-only access to the exit script. updateActualReferences replaces it whenever one is
    /// found in the loaded scene and keeps the old one otherwise.
    /// </summary>
    public ExitScript ExitScript
    {
        get { return exitScript; }
    }

    #region Run Challenge
    /// <summary>
    /// challengeCounter raises this only for conditions that match typeOfChallenge.
    /// </summary>
    [HideInInspector]
    public int actualRunChallengeCounter;
    [HideInInspector]
    public WinCondition.conditionType typeOfChallenge;
    #endregion


    public bool infinitePUAvailable()
    {
        return  infiniteHammerOnLevel || infinitePlaneOnLevel || infiniteWandOnLevel || infiniteTNTOnLevel || infiniteUnicornOnLevel ;
    }

    /// <summary>
    /// True only when the level being played is the furthest unlocked one and it is one of the five
    /// tutorial levels. Replaying level 13 after reaching 14 gives false, because level no longer
    /// equals maxLevel.
    /// </summary>
    public bool tutorialPUAvailable()
    {
        return maxLevel == level && ( maxLevel == tutorialWandOnLevel || maxLevel == tutorialPlaneOnLevel
                || maxLevel == tutorialHammerOnLevel || maxLevel == tutorialTNTOnLevel || maxLevel == tutorialUnicornOnLevel);
    }

    public bool boosterAvailable()
    {
        return initialBooster1 || initialBooster2 || initialBooster3;
    }

    /// <summary>
    /// Registers the five power-up keys with ItemsByTime at 120. returnNextNonAvailableInfinitePOW
    /// checks the same keys, and the ContextMenu attribute also lets this run from the component
    /// menu in the editor.
    /// </summary>
    [ContextMenu("registerInfinitePowerUps")]
    public void registerInfinitePowerUps()
    {
        ItemsByTime.registerTimeForItem("BlockPowerUp", 120);
        ItemsByTime.registerTimeForItem("RowPowerUp", 120);
        ItemsByTime.registerTimeForItem("ColPowerUp", 120);
        ItemsByTime.registerTimeForItem("AreaPowerUp", 120);
        ItemsByTime.registerTimeForItem("ColorPowerUp", 120);
    }

    /// <summary>
    /// Registers the three booster keys in the same way, which are the other keys
    /// returnNextNonAvailableInfinitePOW checks.
    /// </summary>
    [ContextMenu("registerInfiniteBoosters")]
    public void registerInfiniteBoosters()
    { 
        ItemsByTime.registerTimeForItem("NumberBombsPowers", 120);
        ItemsByTime.registerTimeForItem("NumberBoxesPowers", 120);
        ItemsByTime.registerTimeForItem("NumberArrowPowers", 120);
    }

    /// <summary>
    /// Walks a fixed priority order and returns the present tied to the first key that ItemsByTime
    /// reports as not available. If only ColPowerUp and AreaPowerUp are unavailable, Taladro is
    /// returned because its check comes first. When all eight keys are available, VidasInfinitas is
    /// returned.
    /// </summary>
    public GiftsManager.TypeOfPresent returnNextNonAvailableInfinitePOW()
    {
        if (!ItemsByTime.isItemAvailable("BlockPowerUp"))
            return GiftsManager.TypeOfPresent.Varita;
        if (!ItemsByTime.isItemAvailable("NumberBombsPowers"))
            return GiftsManager.TypeOfPresent.FlechasBombas;
        if (!ItemsByTime.isItemAvailable("ColPowerUp"))
            return GiftsManager.TypeOfPresent.Taladro;
        if (!ItemsByTime.isItemAvailable("RowPowerUp"))
            return GiftsManager.TypeOfPresent.Avion;
        if (!ItemsByTime.isItemAvailable("NumberBoxesPowers"))
            return GiftsManager.TypeOfPresent.CincoMovimientos;
        if (!ItemsByTime.isItemAvailable("AreaPowerUp"))
            return GiftsManager.TypeOfPresent.TNT;
        if (!ItemsByTime.isItemAvailable("NumberArrowPowers"))
            return GiftsManager.TypeOfPresent.Escudo;
        if (!ItemsByTime.isItemAvailable("ColorPowerUp"))
            return GiftsManager.TypeOfPresent.Unicornio;

        return GiftsManager.TypeOfPresent.VidasInfinitas;
    }

    /// <summary>
    /// Starts at a random slot from 0 to 7, since the int overload of Range excludes its upper
    /// bound, and walks all eight slots cyclically. It returns the first present not already in
    /// actualgifts. With pow 6 the order is Escudo, Unicornio, Varita, CincoMovimientos,
    /// FlechasBombas and on. If all eight are already listed, VidasInfinitas is returned.
    /// </summary>
    public GiftsManager.TypeOfPresent returnRandNonAvailableInfinitePOW(ArrayList actualgifts)
    {

        int pow = UnityEngine.Random.Range(0, 8);
        for (int i = 0; i < 8; i++)
        {
                
            switch ((pow+ i) %  8)
            {
                case 0:
                    if (!actualgifts.Contains(GiftsManager.TypeOfPresent.Varita))
                        return GiftsManager.TypeOfPresent.Varita;
                    break;
                case 2:
                    if (!actualgifts.Contains(GiftsManager.TypeOfPresent.FlechasBombas))
                        return GiftsManager.TypeOfPresent.FlechasBombas;
                    break;
                case 3:
                    if (!actualgifts.Contains(GiftsManager.TypeOfPresent.Taladro))
                        return GiftsManager.TypeOfPresent.Taladro;
                    break;
                case 4:
                    if (!actualgifts.Contains(GiftsManager.TypeOfPresent.Avion))
                        return GiftsManager.TypeOfPresent.Avion;
                    break;
                case 5:
                    if (!actualgifts.Contains(GiftsManager.TypeOfPresent.TNT))
                        return GiftsManager.TypeOfPresent.TNT;
                    break;
                case 6:
                    if (!actualgifts.Contains(GiftsManager.TypeOfPresent.Escudo))
                        return GiftsManager.TypeOfPresent.Escudo;
                    break;
                case 7:
                    if (!actualgifts.Contains(GiftsManager.TypeOfPresent.Unicornio))
                        return GiftsManager.TypeOfPresent.Unicornio;
                    break;
                case 1:
                    if (!actualgifts.Contains(GiftsManager.TypeOfPresent.CincoMovimientos))
                        return GiftsManager.TypeOfPresent.CincoMovimientos;
                    break;
            }
               
        }

        return GiftsManager.TypeOfPresent.VidasInfinitas;
    }

    //Awake is called when the script instance is being loaded.
    void Awake()
    {
        // The device check and the music settings run on every copy, including a duplicate that is
        // destroyed below. checkMusic pauses or resumes the shared AudioListener, so its effect
        // outlasts the duplicate.
        isExtraLargeDevice();
        fbLogIn = false;
        checkMusic();
        // These counters are written on this object, so on a duplicate they are discarded with it
        // and the surviving instance keeps its own values.
        blockPUCounter = 3;
        rowPUCounter = 3;
        colPUCounter = 3;
        areaPUCounter = 3;
        colorPUCounter = 3;

        //Check if instance already exists
        if( instance == null)
        {
            //if not, set instance to this
            instance = this;  
            // Only the first copy spawns the callback object and starts DeltaDNA. spawnAF comes
            // first because initDNA passes the user ID to AppsFlyer only when AFinstance is set.
            instance.updateActualReferences();
            instance.spawnAF();
            instance.initDNA();
        }   
        
        //If instance already exists and it's not this:
        else if( instance != this){
            //Then destroy this. This enforces our singleton pattern, meaning
            //there can only ever be one instance of a GameControll.
            instance.musicAudioSource = musicAudioSource;
            // A later copy comes with a newly loaded scene. After taking this copy's music source,
            // the surviving instance rebinds to that scene's objects, and this duplicate is then
            // destroyed.
            instance.updateActualReferences();
            Destroy (gameObject);
        }

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad( gameObject );

        osLang = Application.systemLanguage;
        
    }

    /// <summary>
    /// Recomputed on every call. The result is stored in extraLargeDevice and
    /// extraLargeDeviceSafeMargin as well as returned.
    /// </summary>
    public bool isExtraLargeDevice()
    {
        int largerScreenSize = Screen.width > Screen.height ? Screen.width : Screen.height;
        int shorterScreenSize = Screen.width < Screen.height ? Screen.width : Screen.height;
        // Both sides are ints, so the ratio is a whole-number quotient. A 2160 by 1080 screen
        // gives 2 and a margin of 2160 * 0.09 = 194.4, while 1920 by 1080 gives 1 and a margin of
        // 0.
        float result = largerScreenSize / shorterScreenSize;
        if (result >= 2f)
        {
            extraLargeDeviceSafeMargin = largerScreenSize * 0.09f;
            extraLargeDevice = true;
        }
        else
        {
            extraLargeDeviceSafeMargin = 0;
            extraLargeDevice = false;
        }

        return extraLargeDevice;
    }
	
	/// <summary>
	/// Starts the delayed init coroutine, then sets up the IronSource agent, which goes on to
	/// initialize AppLovin.
	/// </summary>
	void Start ()
    {
        StartCoroutine (initCoroutine ());
        InitIronSource();
    }

    /// <summary>
    /// Forwards each pause and resume of the application to the IronSource agent.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }

    /// <summary>
    /// afInit is cleared first and set only after the prefab has been instantiated, named and kept
    /// across scene loads. With no prefab assigned, every AppsFlyer report in this class is
    /// skipped.
    /// </summary>
    public void spawnAF()
    {
        afInit = false;
        if (AFprefab != null)
        {
            GameObject tempGO = Instantiate(AFprefab).gameObject;
            tempGO.name = "AppsFlyerTrackerCallbacks";
            DontDestroyOnLoad(tempGO);

            AFinstance = tempGO.GetComponent<AppsFlyerTrackerCallbacks>();
            afInit = true;
        }
    }

    /// <summary>
    /// The first call sets the logging level, registers push notification handlers and starts the
    /// SDK. Every later call only calls Upload.
    /// </summary>
    public void initDNA()
    {
        if(!dnaInit)
        {
            DDNA.Instance.SetLoggingLevel(DeltaDNA.Logger.Level.DEBUG);
            DDNA.Instance.ClientVersion = "1.0.0";
            DDNA.Instance.AndroidNotifications.RegisterForPushNotifications(false);
            Debug.Log("DDNA REGISTRATION ID"+DDNA.Instance.AndroidRegistrationID);
            // Both the launch handler and the receive handler pass the notification text to
            // ProcessNotification, which looks for a promotion in it.
            DDNA.Instance.AndroidNotifications.OnDidRegisterForPushNotifications += n =>
            {
                Debug.Log("Got an Android registration token: " + n);
            };
            DDNA.Instance.AndroidNotifications.OnDidFailToRegisterForPushNotifications += n =>
            {
                Debug.Log("Failed getting an Android registration token: " + n);
            };
            DDNA.Instance.AndroidNotifications.OnDidLaunchWithPushNotification += n =>
            {
                Debug.Log("Launched with an iOS push notification: " + n);
                ProcessNotification(n);
            };
            DDNA.Instance.AndroidNotifications.OnDidReceivePushNotification += n =>
            {
                Debug.Log("Got an Android push notification! " + n);
                ProcessNotification(n);
            };

            DDNA.Instance.StartSDK();
            if (AFinstance != null)
            {
                // The DeltaDNA user ID is read after StartSDK and becomes the AppsFlyer customer
                // user ID.
                AppsFlyer.setCustomerUserID(DDNA.Instance.UserID);
            }

            dnaInit = true;
        }
        else if (dnaInit)
        {
            DDNA.Instance.Upload();
        }
    }

    /// <summary>
    /// Parses the notification as JSON. A deeplink engagement is started only when both the promoID
    /// key and the promoChannel key are present.
    /// </summary>
    void ProcessNotification(string notification)
    {
        Debug.Log("Notifcation String Received " + notification);
        Dictionary<string, object> dict = DeltaDNA.MiniJSON.Json.Deserialize(notification) as Dictionary<string, object>;
        if (dict.ContainsKey("promoID") && dict.ContainsKey("promoChannel"))
        {
            DeeplinkCampaignCheck(dict["promoID"].ToString(), dict["promoChannel"].ToString());
        }
    }

    /// <summary>
    /// The reply arrives in a callback, so any reward is applied later than this call. When the
    /// reply's parameters hold promoType, a promoReceived event is recorded. For COINS a positive
    /// coinRewardAmount is added to the saved coins, and for DEEPLINK only the destination is added
    /// to the event.
    /// </summary>
    void DeeplinkCampaignCheck(string promoID, string promoChannel)
    {
        Engagement engagement = new Engagement("deeplink").AddParam("promoID", promoID).AddParam("promoChannel", promoChannel);
        DDNA.Instance.RequestEngagement(engagement,
        (response) =>
        {
            if (response != null && response.ContainsKey("parameters"))
            {
                object parameters;
                response.TryGetValue("parameters", out parameters);
                Dictionary<string, object> promoParameters = parameters as Dictionary<string, object>;

                if (promoParameters.ContainsKey("promoType"))
                {
                    string promoType = promoParameters["promoType"].ToString();

                    GameEvent promoReceived = new GameEvent("promoReceived")
                    .AddParam("promoID", promoID)
                    .AddParam("promoChannel", promoChannel)
                    .AddParam("promoType", promoType);

                    int coinRewardAmount = 0;
                    string deeplinkDestination = null;

                    if (promoParameters.ContainsKey("coinRewardAmount"))
                    {
                        coinRewardAmount = System.Convert.ToInt32(promoParameters["coinRewardAmount"]);
                    }

                    if (promoParameters.ContainsKey("deeplinkDestination"))
                    {
                        deeplinkDestination = promoParameters["deeplinkDestination"].ToString();
                    }

                    switch (promoType)
                    {
                        case "COINS":
                            if (coinRewardAmount > 0)
                            {
                                // The saved coin total is raised first. The on-screen counter,
                                // found by its CoinsTxt tag, then receives the new total if that
                                // object exists in the current scene.
                                int coins = PlayerPrefs.GetInt("coins");
                                coins += coinRewardAmount;
                                PlayerPrefs.SetInt("coins", coins);
                                if (GameObject.FindGameObjectWithTag("CoinsTxt") != null)
                                {
                                    UnityEngine.UI.Text coinsText = GameObject.FindGameObjectWithTag("CoinsTxt").GetComponent<UnityEngine.UI.Text>();
                                    coinsText.GetComponent<GetCoins>().addCoins(coins);
                                }
                                promoReceived.AddParam("coinRewardAmount", coinRewardAmount);
                            }
                            break;
                        case "DEEPLINK":
                            if (deeplinkDestination != null)
                            {
                                promoReceived.AddParam("deeplinkDestination", deeplinkDestination);
                            }
                            break;
                    }

                    DDNA.Instance.RecordEvent(promoReceived);
                }
            }
        });
    }

    /// <summary>
    /// A MusicOff value of 1 pauses the music source. Any other value resumes it and, in a level
    /// with a tower, has the crown's win box play its music. A SoundOff value of 1 pauses the
    /// listener and 2 resumes it, while 0, what GetInt returns for a key never saved, leaves the
    /// listener as it is.
    /// </summary>
    public void checkMusic()
    {
        if (PlayerPrefs.GetInt("MusicOff") == 1) {
            if (musicAudioSource) {
                musicAudioSource.Pause();
            }
        } else {
            if (musicAudioSource) {
                musicAudioSource.UnPause();
				//WIN BOX MUSIC
				if (towerControll != null)
				{
					towerControll.crownInstance.GetComponent<CrownControll>().winBox.GetComponent<WinBox>().playMusic();
				}
            }
        }

        if (PlayerPrefs.GetInt("SoundOff") == 1) {
            AudioListener.pause = true;
        } else  if (PlayerPrefs.GetInt("SoundOff") == 2) {
            AudioListener.pause = false;
        }
    }

    public void disableMusic() {
        PlayerPrefs.SetInt("MusicOff", 1);
        checkMusic();
    }
    
    public void enableMusic() {
        PlayerPrefs.SetInt("MusicOff", 0);
        checkMusic();
    }

    public void disableSound() {
        PlayerPrefs.SetInt("SoundOff", 1);
        checkMusic();
    }
    
    /// <summary>
    /// Writes 2 rather than 0, since checkMusic only unpauses the listener when it reads 2.
    /// </summary>
    public void enableSound() {
        PlayerPrefs.SetInt("SoundOff", 2);
        checkMusic();
    }

    /// <summary>
    /// Mutes through the volume, separately from the pause flag that checkMusic controls, so
    /// restoring after a video leaves the player's sound setting as it was.
    /// </summary>
    public void pauseAudioOnVideo()
    {
        AudioListener.volume = 0.0f;
    }

    public void restoreAudioAfterVideo()
    {
        AudioListener.volume = 1.0f;
    }

    //Coroutine that is called before the load of the first level sequence    
    IEnumerator initCoroutine() {
            
            // Waits delayStartGame, 2 seconds unless changed, before gameStarted is set and the
            // polling loop begins.
            yield return new WaitForSeconds( instance.delayStartGame);
            gameStarted = true; //the game is ready to make gameplay calls   
            StartCoroutine(statusGameCoroutine());
    }

    /// <summary>
    /// Turns on client-side callbacks, validates the integration, then initializes the rewarded
    /// video and interstitial units before moving on to AppLovin.
    /// </summary>
    public void InitIronSource() {
        IronSourceConfig.Instance.setClientSideCallbacks(true);

        string advertisingId = IronSource.Agent.getAdvertiserId();

        // SDK init
        IronSource.Agent.validateIntegration();
        IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY", IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);

        InitAppLovin();
    }

    public void InitAppLovin()
    {
        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
    }



    private Coroutine timerCoroutine;

    /// <summary>
    /// Stops any running timer loop before starting a new one, so only one loop updates runTime.
    /// initTime is not set here.
    /// </summary>
    public void startTimer() {
        
        timerOn = true;
        if (timerCoroutine != null) StopCoroutine(timerCoroutine);
        timerCoroutine = StartCoroutine(timeCheckCoroutine());
    }
    
    public void stopTimer() {
        
        timerOn = false;
        if (timerCoroutine != null) StopCoroutine(timerCoroutine);
    }

    /// <summary>
    /// Escape is polled with GetKey, so it is seen on every frame it is held. In a level it opens
    /// the pause HUD only while the HUD is not already paused. With no camera controller, it acts
    /// only in the LoadingGame scene, by loading IntroGame.
    /// </summary>
    void Update() {

        if (Input.GetKey(KeyCode.Escape)) {
            
            if (GameControll.instance.cameraControll != null) {
                if (!GameControll.instance.cameraControll.gameHuds.paused) {
                    GameControll.instance.cameraControll.gameHuds.onPause();
                }
            } else {
                if (SceneManager.GetActiveScene().name == "LoadingGame") {
                    SceneManager.LoadScene("IntroGame");
                }
            }
        }
    }

	/// <summary>
	/// Every half second, in a level with a tower, conditions are checked. When no moves remain, it
	/// first waits in one-second steps until getTouchCoolDown returns true, then half a second
	/// more. It then starts a fresh copy of itself, so the loop keeps running for as long as the
	/// controller exists.
	/// </summary>
	IEnumerator statusGameCoroutine() {
        yield return new WaitForSeconds(0.5f);
        if (instance.towerControll != null)
        {
            if ((int)instance.dataBase.looseConditions["moves"] == 0)
            {
                while (!instance.towerControll.getTouchCoolDown())
                {
                    yield return new WaitForSeconds(1f);
                }
                yield return new WaitForSeconds(0.5f);
            }
            
            checkConditions();
        }

        StartCoroutine(statusGameCoroutine());
	}

    /// <summary>
    /// Runs the same wait-then-check sequence as one pass of the polling loop, once, without the
    /// initial half-second delay.
    /// </summary>
    public void checkConditionsDelayed()
    {
        StartCoroutine(checkConditionsCoroutine());
    }

    IEnumerator checkConditionsCoroutine()
    {
        if (instance.towerControll != null)
        {
            if ((int)instance.dataBase.looseConditions["moves"] == 0)
            {
                while (!instance.towerControll.getTouchCoolDown())
                {
                    yield return new WaitForSeconds(1f);
                }
                yield return new WaitForSeconds(0.5f);
            }
            checkConditions();
        }
    }

    /// <summary>
    /// When moves reach 0 with prisoners still left and extraMovePrisonerPatch set, one move is
    /// granted and the patch is cleared, so this happens once until the tower sets it again. A win
    /// or loss then scores stars only the first time, because stop blocks repeats. With exactly 5
    /// moves left, the last-moves animation is requested on each check made at that count.
    /// </summary>
    public void checkConditions()
    {
        if (instance.towerControll != null)
        {
            if ((int)instance.dataBase.looseConditions["moves"] == 0 && towerControll.extraMovePrisonerPatch && (int)instance.dataBase.winConditions["prisoners"] > 0)
            {
                instance.dataBase.looseConditions["moves"] = 1;
                towerControll.extraMovePrisonerPatch = false;
            }

            if (instance.dataBase.winConditionsAchived() || instance.dataBase.looseConditionsAchived())
            {
                if(!stop)
                {
                    calcStars();

                    stop = true;
                }
            }

            if ((int)instance.dataBase.looseConditions["moves"] == 5)
            {
                instance.cameraControll.gameHuds.tigerControl.playLastMoves();
            }
        }
    }
	
	/// <summary>
	/// Every 0.1 seconds, unless stop is set, runTime is updated and rounded to a tenth: 12.347
	/// becomes 123.47, rounds to 123, then becomes 12.3. Restarting itself and storing the new
	/// handle lets stopTimer stop the newest link of the chain.
	/// </summary>
	IEnumerator timeCheckCoroutine() {
        yield return new WaitForSeconds(0.1f);
        if (!instance.stop) {
            runTime = Time.time - initTime;
            runTime = Mathf.RoundToInt(runTime * 10) / 10f;
        }
        timerCoroutine = StartCoroutine(timeCheckCoroutine());
	}

    /// <summary>
    /// With thresholds 1000, 2000 and 3000, moving from 1 star to 2500 points plays star 2 and sets
    /// stars to 2. A jump from 0 straight to 3500 plays only star 3. The HUD slider always takes
    /// the points. Three stars also fill the HUD stars, and from maxLevel 10 up they enable the
    /// share bonus while isValidShareReward allows it.
    /// </summary>
    public void calcStars() {
        if (instance.actualPoints >= instance.dataBase.star3) {
            if (stars < 3) {
                instance.cameraControll.gameHuds.tigerControl.playStar(3);
                instance.towerControll.playStar();
                stars = 3;
            }
           
        } else if (instance.actualPoints >= instance.dataBase.star2) {
            if (stars < 2) {
                instance.cameraControll.gameHuds.tigerControl.playStar(2);
                instance.towerControll.playStar();
                stars = 2;
            } 
            
        } else if (instance.actualPoints >= instance.dataBase.star1) {
            if (stars < 1) {
                instance.cameraControll.gameHuds.tigerControl.playStar(1);
                instance.towerControll.playStar();
                stars = 1;
            }
            
        } else {
            stars = 0;
        }

        if (stars >= 3)
        {
            instance.cameraControll.gameHuds.fillStars();
        }
        if (stars >= 3 && instance.isValidShareReward() && maxLevel >= 10 ) {
            instance.cameraControll.gameHuds.enableSharePlus();
        }
        instance.cameraControll.gameHuds.starSliderBar.value = instance.actualPoints;
    }

    /// <summary>
    /// Uses the same thresholds and the same only-rising rule as calcStars, but touches no HUD or
    /// tower objects.
    /// </summary>
    public void simpleCalcStars()
    {
        if (instance.actualPoints >= instance.dataBase.star3)
        {
            if (stars < 3)
            {
                stars = 3;
            }

        }
        else if (instance.actualPoints >= instance.dataBase.star2)
        {
            if (stars < 2)
            {
                stars = 2;
            }

        }
        else if (instance.actualPoints >= instance.dataBase.star1)
        {
            if (stars < 1)
            {
                stars = 1;
            }

        }
        else
        {
            stars = 0;
        }
    }


    /// <summary>
    /// Rebinds the controller to objects in the current scene by name. A reference whose object is
    /// not found keeps its previous value rather than being cleared. The DataBase is always taken
    /// from this controller's own GameObject, and the tower template is read before loadDataBase
    /// runs.
    /// </summary>
    public void updateActualReferences() {

        GameObject tempGO = GameObject.Find("CameraControll");
        if (tempGO != null)
        {
            cameraControll = GameObject.Find("CameraControll").GetComponent<CameraControll>();
        }

        tempGO = GameObject.Find("TowerControll");
        if (tempGO != null)
        {
            towerControll = GameObject.Find("TowerControll").GetComponent<TowerControll>();
        }

        tempGO = GameObject.Find("SoundControll");
        if (tempGO != null)
        {
            soundControll = GameObject.Find("SoundControll").GetComponent<SoundControl>();
        }

        tempGO = GameObject.Find("VFXControll");
        if (tempGO != null)
        {
            vfxControll = GameObject.Find("VFXControll").GetComponent<VFXControll>();
        }

        ExitScript tempEx = null;
        tempEx = FindObjectOfType<ExitScript>();
        if (tempEx != null)
        {
            
            exitScript = tempEx;
        }

        tempGO = GameObject.Find("IronSourceEvents");
        if (tempGO == null && ironSourceEventsPrefab != null)
        {
            tempGO = Instantiate(ironSourceEventsPrefab).gameObject;
            tempGO.name = "IronSourceEvents";
        }

        dataBase = this.gameObject.GetComponent<DataBase>();

        // Whether an object named TutorialControll exists decides if the GameTutorial component is
        // fetched and the language text refreshed.
        tempGO = GameObject.Find("TutorialControll");
        if (tempGO != null)
        {
            gameTutorial = GameObject.Find("GameTutorial").GetComponent<GameTutorial>();
            dataBase.updateLang();
        }

        tempGO = GameObject.Find("LifesDirector");
        if (tempGO != null)
        {
            lifesDirector = GameObject.Find("LifesDirector").GetComponent<TakeTime>();
        }

        if (towerControll != null)
        {
            instance.dataBase.readTowerTemplate(); 
        }
		

        if (dataBase != null) {
            loadDataBase();
        }

        //Disable winSecuence
        winSecuenceFire = false;
        //Disable comb
        numCombo = 0;
    }

    /// <summary>
    /// Conquer levels read only the character count and waves from the conquer data. Other modes
    /// prepare achievements, then read the previous score, stars, total stars and max level from
    /// the special event, DLC or main tables in that priority. The level's defend data then fill
    /// the counters. leftWaves starts equal to waves, and stop is cleared in both paths.
    /// </summary>
    void loadDataBase()
    {

        if (instance.typeGameplay == gamplayType.Conquer)
        {
            numChars = (int)instance.dataBase.getDataForLevelConquer("numChars");
            waves = (int)instance.dataBase.getDataForLevelConquer("waves");
            leftWaves = waves;

            stop = false;
        }
        else
        {
            instance.dataBase.initAchivements();

            if (instance.specialEvent)
            {
                lastActualPoints = SqlQuery.getScoreSE(instance.level);
                lastPlayStars = SqlQuery.getStarsSE(instance.level);
                totalStars = SqlQuery.getAllStarsSE();
                instance.dataBase.achivementSincStars(totalStars);
                maxLevel = SqlQuery.getMaxLevelSE();
            }
            else if (instance.dlcMap )
            {
                lastActualPoints = SqlQuery.getScoreDLC(instance.level);
                lastPlayStars = SqlQuery.getStarsDLC(instance.level);
                totalStars = SqlQuery.getAllStarsDLC();
                instance.dataBase.achivementSincStars(totalStars);
                maxLevel = SqlQuery.getMaxLevelDLC();
            } else
            {
                lastActualPoints = SqlQuery.getScore(instance.level);
                lastPlayStars = SqlQuery.getStars(instance.level);
                totalStars = SqlQuery.getAllStars();
                instance.dataBase.achivementSincStars(totalStars);
                maxLevel = SqlQuery.getMaxLevel();
            }
            
            // The queried maximum is raised by one, so a query result of 7 makes maxLevel 8, the
            // value tutorialPUAvailable and the milestone reports compare level with.
            maxLevel += 1;
            numChars = (int)instance.dataBase.getDataForLevelDefend("numChars");
            waves = (int)instance.dataBase.getDataForLevelDefend("waves");
            ironclad = (int)instance.dataBase.getDataForLevelDefend("ironclad");
            leftWaves = waves;
            towerHealt = (int)instance.dataBase.getDataForLevelDefend("towerHealt");
            stop = false;
            

        }
    }

    /// <summary>
    /// Integer division drops the remainder, so 23 characters over 4 spawn points give 5 waves. A
    /// spawnPoints of 0 throws DivideByZeroException.
    /// </summary>
    public void updateWaves(int spawnPoints)
    {
        waves = numChars / spawnPoints;
        leftWaves = waves;
    }


    //Aux functions

    public bool powerUps() {
        // True while any of the seven execute flags is set. allowOnePush is not part of this
        // check.
        return executeAllTiles || executeOneTile || executeBlockPU || executeRowPU || executeColPU || executeAreaPU || executeColorPU;
    }

    /// <summary>
    /// Clears only the two tile flags, and refunds nothing, unlike recoverNotSpendedPowerUps.
    /// </summary>
    public void resetPowerUps()
    {
        executeAllTiles = false;
        executeOneTile = false;
    }

    /// <summary>
    /// Resets the per-level counters, refunds unspent powers, then loads the scene synchronously. A
    /// special event takes priority over the DLC map, and both force Defend. Outside them, any type
    /// string other than "Conquer" also means Defend. Every branch except the special event loads
    /// Conquer1.
    /// </summary>
    public void loadLevel(int levelNum, string type) {

        stop = false;
        winChars = 0;
        runTime = 0;
        coinsCount = 0;
        maxCombo = 0;
        stars = 0;

        instance.recoverNotSpendedPowerUps();

        if (specialEvent)
        {
            instance.typeGameplay = gamplayType.Defend;
            instance.level = levelNum;
            SceneManager.LoadScene("ConquerSpecialEvent");
        }
        else if (dlcMap)
        {
            instance.typeGameplay = gamplayType.Defend;
            instance.level = levelNum;
            SceneManager.LoadScene("Conquer1");
        }
        else
        {
            if (type == "Conquer")
            {
                instance.typeGameplay = gamplayType.Conquer;
                instance.level = levelNum;
                SceneManager.LoadScene("Conquer1");
            }
            else
            {
                instance.typeGameplay = gamplayType.Defend;
                instance.level = levelNum;
                SceneManager.LoadScene("Conquer1");
            }
        }
    }
	
	/// <summary>
	/// Uses the same mode rules as loadLevel, but every branch loads the LoadingGame scene
	/// synchronously. sceneReady is not touched here.
	/// </summary>
	public void loadLevelAsync(int levelNum, string type)
	{
		stop = false;
		winChars = 0;
		runTime = 0;
		coinsCount = 0;
		maxCombo = 0;
		stars = 0;
        instance.recoverNotSpendedPowerUps();
        if (specialEvent)
        {
            instance.typeGameplay = gamplayType.Defend;
            instance.level = levelNum;
            SceneManager.LoadScene("LoadingGame");
        }
        else if (dlcMap)
        {
            instance.typeGameplay = gamplayType.Defend;
            instance.level = levelNum;
            SceneManager.LoadScene("LoadingGame");
        }
        else {
			if (type == "Conquer") 
			{
				instance.typeGameplay = gamplayType.Conquer;
				instance.level = levelNum;
				SceneManager.LoadScene("LoadingGame"); 
			} 
			else 
			{
				instance.typeGameplay = gamplayType.Defend;
				instance.level = levelNum;
				SceneManager.LoadScene("LoadingGame");
			}
		}
	}
	
	/// <summary>
	/// Starts a background load that stops short of activation. sceneReady turns true when the load
	/// has gone as far as it can, and activeAsyncLoadedScene then completes it. A non-Conquer type
	/// passes through unchanged here, while special events and the DLC map still force Defend.
	/// </summary>
	public void loadLevelAsync(int levelNum, gamplayType type) {

        stop = false;
		winChars = 0;
		runTime = 0;
		coinsCount = 0;
		maxCombo = 0;
		stars = 0;
		sceneReady = false;
        instance.recoverNotSpendedPowerUps();

        if (specialEvent)
        {
            instance.typeGameplay = gamplayType.Defend;
            instance.level = levelNum;
            StartCoroutine(loadAsync("ConquerSpecialEvent"));
        }
        else if (dlcMap)
        {
            instance.typeGameplay = gamplayType.Defend;
            instance.level = levelNum;
            StartCoroutine(loadAsync("Conquer1"));
        }
        else 
        {
            if (type == gamplayType.Conquer) {
                instance.typeGameplay = gamplayType.Conquer;
                instance.level = levelNum;
                StartCoroutine (loadAsync ("Conquer1"));
            } else {
                instance.typeGameplay = type;
                instance.level = levelNum;
                StartCoroutine (loadAsync ("Conquer1"));
            }
        }
	}

    /// <summary>
    /// Endless play is loaded as level 10000 in Defend mode through the LoadingGame scene.
    /// </summary>
    public void loadEndlessMode()
    {
        loadLevelAsync(10000, "Defend");
    }

    /// <summary>
    /// Picks the map scene with the same special event over DLC priority and loads it in the
    /// background. The scene appears only after activeAsyncLoadedScene is called.
    /// </summary>
    public void loadMap()
    {
        if (specialEvent)
        {
            StartCoroutine(loadAsync("MapSpecialEvent"));
        }
        else if (dlcMap)
        {
            StartCoroutine(loadAsync("Map_SpecialLevels"));
        }
        else
        {
            StartCoroutine(loadAsync("Map"));
        }
    }

    /// <summary>
    /// Runs before each level load. Each set flag is cleared and its stock raised by one.
    /// executeOneTile and allowOnePush both refund oneTileCount, so with both set the count rises
    /// by 2. A positive actualChainCounter returns a single chainSelectionCounter, whatever its
    /// value.
    /// </summary>
    public void recoverNotSpendedPowerUps()
    {
        if (instance.executeOneTile)
        {
            instance.executeOneTile = false;
            instance.oneTileCount = instance.oneTileCount + 1;
        }
        if (instance.allowOnePush)
        {
            instance.allowOnePush = false;
            instance.oneTileCount = instance.oneTileCount + 1;
        }

        if (instance.executeAllTiles)
        {
            instance.executeAllTiles = false;
            instance.allTilesCount = instance.allTilesCount + 1;
        }

        if (instance.actualChainCounter > 0)
        {
            instance.actualChainCounter = 0;
            instance.chainSelectionCounter = instance.chainSelectionCounter + 1;
        }
    }

    /// <summary>
    /// With activation off, the load stops at progress 0.9, so the loop waits until that point
    /// before setting sceneReady. Each pass yields a bool, which Unity treats as a wait of one
    /// frame.
    /// </summary>
    IEnumerator loadAsync (string levelName) {
        operation = SceneManager.LoadSceneAsync (levelName);
		operation.allowSceneActivation = false;
        while (!operation.isDone && operation.progress < 0.9f) {
            yield return operation.isDone;
        }
		sceneReady = true;
	}
	
	/// <summary>
	/// Lets the load started by loadAsync finish and switch scenes. disableAsyncLoadedScene holds
	/// it at 0.9 again.
	/// </summary>
	public void activeAsyncLoadedScene() {
		operation.allowSceneActivation = true;
	}
	
	public void disableAsyncLoadedScene() {
		operation.allowSceneActivation = false;
	}

    /// <summary>
    /// Each star adds starBonus of the coins: 3 stars and 40 coins give (3 * 0.25 + 1) * 40 = 70,
    /// and the int cast truncates any fraction. Stars above the previous best are added to
    /// achievements. If the play does not beat the previous best, the bonus is dropped and stars
    /// goes back up to lastPlayStars, so 1 star after a best of 2 keeps 40 coins and reports 2.
    /// </summary>
    public void calcStarsBonus() {
        float tempCoinsBonus;
        tempCoinsBonus = (((stars * starBonus) + 1) * instance.coinsCount);

        if ((stars - lastPlayStars) > 0)
        {
            instance.dataBase.achivementAddStar((stars - lastPlayStars));
        }

        if (stars <= lastPlayStars)
        {
            tempCoinsBonus = instance.coinsCount;
            stars = lastPlayStars;
        }
        instance.coinsCount = (int)tempCoinsBonus;
    }

    public void releaseNewCNPCs()
    {
    }

    /// <summary>
    /// Levels up to and including 15 count as tutorial in the DeltaDNA mission events.
    /// </summary>
    public bool isTutorial(int lvl)
    {
        if(lvl <= 15)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unity Analytics always receives the start event. DeltaDNA receives it only after initDNA has
    /// run.
    /// </summary>
    public void GA_levelPlayed() {
        Analytics.CustomEvent("LevelPlayed", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel }
        });

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent missionStarted = new GameEvent("missionStarted")
            .AddParam("isTutorial", isTutorial(level))
            .AddParam("missionName", "leverl_" + level)
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(missionStarted);
        }
    }

    /// <summary>
    /// Achievement progress is updated before the events are sent. The EndlessMode event reads the
    /// HUD reward counter, so it needs cameraControll to be set.
    /// </summary>
    public void GA_levelFinished() {
        dataBase.achivementReachLevel(maxLevel);

        Analytics.CustomEvent("LevelFinished", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel }
        });

        if (arcadeMode > 0)
        {
            Analytics.CustomEvent("EndlessMode", new Dictionary<string, object>
            {
              { "Mode", arcadeMode },
              { "MaxLevel", maxLevel },
              { "Reward",cameraControll.gameHuds.rewardCounter }
            });
        }
    }

    /// <summary>
    /// Power-ups and boosters are reported in the same way and differ only in the event name and
    /// the itemType.
    /// </summary>
    public void GA_powerUpUsed(string puName) {
        Analytics.CustomEvent("PowerUpUsed", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel },
          { "PowerUp", puName }
        });

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemActioned = new GameEvent("itemActioned")
            .AddParam("action", "used")
            .AddParam("itemID", puName)
            .AddParam("itemName", puName)
            .AddParam("itemType", "powerUp")
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemActioned);
        }
    }

    public void GA_Comment(string sceneFrom)
    {
        Analytics.CustomEvent("Comment", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel },
          { "Scene", sceneFrom }
        });
    }

    public void GA_boosterUsed(string boostName) {
        Analytics.CustomEvent("BoosterUsed", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel },
          { "Booster", boostName }
        });

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemActioned = new GameEvent("itemActioned")
            .AddParam("action", "used")
            .AddParam("itemID", boostName)
            .AddParam("itemName", boostName)
            .AddParam("itemType", "booster")
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemActioned);
        }
    }

    /// <summary>
    /// Counts the level toward today's total, then appends _SE or _DLC to the status. Because of
    /// that suffix, the AppsFlyer milestones, which compare status with WIN, fire only on the main
    /// map. DeltaDNA receives mission events only for WIN, LOSE, WIN_SE and LOSE_SE, so DLC results
    /// reach Unity Analytics alone. Last, the win roulette flag is cleared.
    /// </summary>
    public void GA_reportStats(string status) {
        increaseLevelsPlayedToday();

        if (instance.specialEvent)
        {
               status = status + "_SE";
        }
        else if (instance.dlcMap)
        {
            status = status + "_DLC";
        }

        Analytics.CustomEvent("LevelStats", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel },
          { "Stars", stars },
          { "Points", actualPoints },
          { "MaxCombo", maxCombo },
          { "MidCombo", midCombo },
          { "NumCombos", numCombo },
          { "SecondsPlayed", runTime },
          { "Status", status }
        });

        // Minutes are rounded and capped: 290 seconds give 4.83, which rounds to 5, and anything
        // from 8.5 minutes up reports as 8.
        int intRunTime = Mathf.RoundToInt(runTime / 60);
        if (intRunTime > 8)
        {
            intRunTime = 8;
        }
        // KPI stats go out only when the furthest unlocked level is played, and only for the
        // listed levels.
        if (level == maxLevel)
        {
            if (level == 1 || level == 2 || level == 5 || level == 15 || level == 25
                || level == 50 || level == 75 || level == 100 || level == 125)
            {
                Analytics.CustomEvent("KPILevelStats", new Dictionary<string, object>
                {
                  { "Level", level },
                  { "MaxLevel", maxLevel },
                  { "Stars", stars },
                  { "Points", actualPoints },
                  { "MinutesPlayed", intRunTime },
                  { "Status", status }
                });

            }
        }

        // Each block here needs a win on the furthest unlocked level. Levels 1, 3, 5 and 10 match
        // their own blocks and level 25 matches only the multiple-of-25 block below. Levels 15 and
        // 53 send tutorial and registration events instead of a level event.
        if (instance.afInit && status == "WIN" && level == maxLevel && maxLevel == 1)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_level", "" + maxLevel);
            eventValues.Add("af_score", "" + actualPoints);
            AFinstance.addEventAF("af_level_achieved", eventValues);
        }

        if (instance.afInit && status == "WIN" && level == maxLevel && maxLevel == 3)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_level", "" + maxLevel);
            eventValues.Add("af_score", "" + actualPoints);
            AFinstance.addEventAF("af_level_achieved", eventValues);
        }

        if (instance.afInit && status == "WIN" && level == maxLevel && maxLevel == 5)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_level", "" + maxLevel);
            eventValues.Add("af_score", "" + actualPoints);
            AFinstance.addEventAF("af_level_achieved", eventValues);
        }

        if (instance.afInit && status == "WIN" && level == maxLevel && maxLevel == 10)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_level", "" + maxLevel);
            eventValues.Add("af_score", "" + actualPoints);
            AFinstance.addEventAF("af_level_achieved", eventValues);
        }

        if (instance.afInit && status == "WIN" && level == maxLevel && maxLevel == 15)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_success", "1");
            eventValues.Add("af_content_id", "15");
            AFinstance.addEventAF("af_tutorial_completion", eventValues);
        }

        if (instance.afInit && status == "WIN" && level == maxLevel && maxLevel == 53)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_registration_method", "sign_up");
            AFinstance.addEventAF("af_complete_registration", eventValues);
        }

        if (instance.afInit && status == "WIN" && level == maxLevel && maxLevel % 25 == 0)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_level", "" + maxLevel);
            eventValues.Add("af_score", "" + actualPoints);
            AFinstance.addEventAF("af_level_achieved", eventValues);
        }

        if (dnaInit && DDNA.Instance != null && status=="WIN")
        {
            GameEvent missionStarted = new GameEvent("missionCompleted")
            .AddParam("isTutorial", isTutorial(level))
            .AddParam("missionName", "leverl_" + level)
            .AddParam("userLevel", maxLevel)
            .AddParam("userScore", actualPoints);

            DDNA.Instance.RecordEvent(missionStarted);
        }
        else if (dnaInit && DDNA.Instance != null && status == "LOSE")
        {
            GameEvent missionStarted = new GameEvent("missionFailed")
            .AddParam("isTutorial", isTutorial(level))
            .AddParam("missionName", "leverl_" + level)
            .AddParam("userLevel", maxLevel)
            .AddParam("userScore", actualPoints);

            DDNA.Instance.RecordEvent(missionStarted);
        }
        else if (dnaInit && DDNA.Instance != null && status == "WIN_SE")
        {
            GameEvent missionStarted = new GameEvent("missionCompleted")
            .AddParam("isTutorial", isTutorial(level))
            .AddParam("missionName", "leverl_se_" + level)
            .AddParam("userLevel", maxLevel)
            .AddParam("userScore", actualPoints);

            DDNA.Instance.RecordEvent(missionStarted);
        }
        else if (dnaInit && DDNA.Instance != null && status == "LOSE_SE")
        {
            GameEvent missionStarted = new GameEvent("missionFailed")
            .AddParam("isTutorial", isTutorial(level))
            .AddParam("missionName", "leverl_se_" + level)
            .AddParam("userLevel", maxLevel)
            .AddParam("userScore", actualPoints);

            DDNA.Instance.RecordEvent(missionStarted);
        }

        RouletteEvent.showWinRoulette = false;

    }

    /// <summary>
    /// Reports the cost to all three services. DeltaDNA records it as that much premium gold spent
    /// for 5 moves.
    /// </summary>
    public void GA_extraMoves(int cost) {
        Analytics.CustomEvent("ExtraMoves", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel },
          { "Cost", cost }
        });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_price", "" + cost);
            eventValues.Add("af_content_type", "moves");
            eventValues.Add("af_content_id", "2");
            AFinstance.addEventAF("af_spent_credits", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemCollected = new GameEvent("itemCollected")
            .AddParam("reward", new Params()
            .AddParam("rewardName", "moves")
            .AddParam("rewardProducts", new Product()
                .AddVirtualCurrency("GOLD", "PREMIUM", cost)
                .AddItem("moves", "moves", 5)))
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemCollected);
        }
    }

    /// <summary>
    /// Same pattern as GA_extraMoves, with DeltaDNA recording 3 units of the named power-up.
    /// </summary>
    public void GA_extraPowerUp(int cost, string puName) {
        Analytics.CustomEvent("BuyPowerUp", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel },
          { "Cost", cost },
          { "PowerUp", puName }
        });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_price", "" + (cost));
            eventValues.Add("af_content_type", "powers");
            eventValues.Add("af_content_id", "3");
            
            AFinstance.addEventAF("af_spent_credits", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemCollected = new GameEvent("itemCollected")
            .AddParam("reward", new Params()
            .AddParam("rewardName", "powerUp")
            .AddParam("rewardProducts", new Product()
            .AddVirtualCurrency("GOLD", "PREMIUM", cost)
            .AddItem("powerUp", puName, 3)))
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemCollected);
        }
    }

    /// <summary>
    /// Same pattern again, with DeltaDNA recording 3 units of the named booster.
    /// </summary>
    public void GA_extraBooster(int cost, string boostName) {
        Analytics.CustomEvent("BuyBooster", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel },
          { "Cost", cost },
          { "Booster", boostName }
        });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_price", "" + cost);
            eventValues.Add("af_content_type", "boosters");
            eventValues.Add("af_content_id", "4");
            AFinstance.addEventAF("af_spent_credits", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemCollected = new GameEvent("itemCollected")
            .AddParam("reward", new Params()
            .AddParam("rewardName", "booster")
            .AddParam("rewardProducts", new Product()
            .AddVirtualCurrency("GOLD", "PREMIUM", cost)
            .AddItem("booster", boostName, 3)))
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemCollected);
        }
    }

    /// <summary>
    /// Entering the special event counts as a reengagement for AppsFlyer and as a mission start,
    /// under a special event mission name, for DeltaDNA.
    /// </summary>
    public void GA_enterSpecialEvent()
    {
        Analytics.CustomEvent("SpecialEvent", new Dictionary<string, object>
      {
        { "Level", level },
        { "MaxLevel", maxLevel }
      });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_description", "SE");
            AFinstance.addEventAF("af_reengage", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent missionStarted = new GameEvent("missionStarted")
            .AddParam("isTutorial", isTutorial(level))
            .AddParam("missionName", "leverl_se_" + level)
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(missionStarted);
        }
    }

    /// <summary>
    /// Same as GA_enterSpecialEvent, with DLC in place of the special event description and mission
    /// name.
    /// </summary>
    public void GA_enterDLC()
    {
        Analytics.CustomEvent("DLC", new Dictionary<string, object>
        {
            { "Level", level },
            { "MaxLevel", maxLevel }
        });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_description", "DLC");
            AFinstance.addEventAF("af_reengage", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent missionStarted = new GameEvent("missionStarted")
            .AddParam("isTutorial", isTutorial(level))
            .AddParam("missionName", "leverl_dlc_" + level)
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(missionStarted);
        }
    }

    /// <summary>
    /// Reports only while purchaseCoolDown is true, and does not start the cooldown itself. If
    /// fiksuCost has reported within the last second, this event is skipped.
    /// </summary>
    public void GA_moneyPurchase(int cost, int package, int actualMaxLevel) {
        if (purchaseCoolDown)
        {
            Analytics.CustomEvent("StoreBuy", new Dictionary<string, object>
        {
          { "MaxLevel", actualMaxLevel },
          { "Cost", cost },
          { "Package", package }
        });

        }
    }

    /// <summary>
    /// The first call in any one-second window counts the purchase, starts the cooldown and sends
    /// revenue to AppsFlyer. Later calls in that window do nothing. DeltaDNA gets a transaction
    /// only when coin is not empty, with the package number as gold received and cost in that
    /// currency as spent.
    /// </summary>
    public void fiksuCost(float cost, int package, string coin)
    {
        
        if (purchaseCoolDown)
        {
            increasePurchasesCount();
            StartCoroutine(purchaseCoolDownCoroutine());
            if (instance.afInit)
            {
                var eventValues = new Dictionary<string, string>();
                eventValues.Add("af_revenue", "" + cost);
                eventValues.Add("af_content_type", "" + package);
                eventValues.Add("af_content_id", "" + package);
                eventValues.Add("af_currency", "" + coin);
                AFinstance.addEventAF("af_purchase",eventValues);
            }

            if (dnaInit && DDNA.Instance != null && coin!=string.Empty)
            {
                GameEvent transaction = new GameEvent("transaction")
                .AddParam("productID", "Package_" + package)
                .AddParam("productsReceived", new Product().AddVirtualCurrency("GOLD", "COIN", package))
                .AddParam("productsSpent", new Product().SetRealCurrency(coin, Product.ConvertCurrency(coin, (decimal)cost)))
                .AddParam("transactionName", "purchase")
                .AddParam("transactionType", "PURCHASE")
                .AddParam("userLevel", maxLevel);

                DDNA.Instance.RecordEvent(transaction);
            }


        }
        
    }

    /// <summary>
    /// Sends the amount, the currency and the Google Play receipt data and signature to AppLovin as
    /// an iap event.
    /// </summary>
    public void appLovinCost(string cost, string coin, string StoreKitTransactionIDfromyourIAPplugin, string GooglePlayINAPP_PURCHASE_DATAfromyourIAPPlugin, string GooglePlayINAPP_DATA_SIGNATUREfromyourIAPPlugin)
    {
        var iapParameters = new Dictionary<string, string>();
        iapParameters.Add("amount", cost);
        iapParameters.Add("currency", coin);
        iapParameters.Add("receipt_data", GooglePlayINAPP_PURCHASE_DATAfromyourIAPPlugin);
        iapParameters.Add("receipt_data_signature", GooglePlayINAPP_DATA_SIGNATUREfromyourIAPPlugin);

        AppLovin.TrackEvent("iap", iapParameters);
    }

    /// <summary>
    /// The friend count is capped at 8 for reporting, so 12 friends report as 8. AppsFlyer gets a
    /// login only when firstTime is true, while DeltaDNA gets one on every call.
    /// </summary>
    public void fiksuLogin(bool firstTime) {
        int tempStars = friendCount;
        if (tempStars > 8) {
            tempStars = 8;
        }

        Analytics.CustomEvent("FBLogIn", new Dictionary<string, object>
        {
          { "logInFirstTime", firstTime },
            { "ActualFriends", tempStars }
        });

        if (firstTime && instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            AFinstance.addEventAF("af_login", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemActioned = new GameEvent("social")
            .AddParam("socialType", "logIn")            
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemActioned);
        }
    }

    /// <summary>
    /// Clears the flag at once and sets it back one second later. fiksuCost starts this only while
    /// the flag is true, so two runs never overlap through that path.
    /// </summary>
    IEnumerator purchaseCoolDownCoroutine()
    {
        purchaseCoolDown = false;
        yield return new WaitForSeconds(1f);
        purchaseCoolDown = true;
    }

    /// <summary>
    /// Reports a share to all three services, with the scene name going to Unity Analytics only.
    /// </summary>
    public void afShare(string sceneInvocation) {
        Analytics.CustomEvent("FBShare", new Dictionary<string, object>
        {
          { "Level", level },
          { "MaxLevel", maxLevel },
          { "Scene", sceneInvocation }
        });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_description", "Share 5 post");
            AFinstance.addEventAF("af_share", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemActioned = new GameEvent("social")
            .AddParam("socialType", "share")
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemActioned);
        }
    }

    /// <summary>
    /// Uses the same cap of 8 on the friend count as fiksuLogin.
    /// </summary>
    public void GA_FBInvite() {

        int tempStars = friendCount;
        if (tempStars > 8) {
            tempStars = 8;
        }

        Analytics.CustomEvent("FBInvite", new Dictionary<string, object>
        {
          { "MaxLevel", maxLevel },
          { "ActualFriends", tempStars }
        });

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemActioned = new GameEvent("social")
            .AddParam("socialType", "invite")
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemActioned);
        }
    }

    public void afInvite() {
        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_description", "Invite 5 friends");
            AFinstance.addEventAF("af_invite", eventValues);
        }
    }

    /// <summary>
    /// Counts the video toward today's total unless increaseCounter is false, then reports it to
    /// all three services with fixed ad details.
    /// </summary>
    public void afView(string adLocation, bool increaseCounter = true ) {

        if (increaseCounter)
        { 
            increaseVideosPlayedToday();
        }

        Analytics.CustomEvent("ViewAd", new Dictionary<string, object>
        {
          { "MaxLevel", maxLevel },
          { "Location", adLocation }
        });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_price", "0");
            eventValues.Add("af_content_type", "video");
            eventValues.Add("af_content_id", "2");
            eventValues.Add("af_currency", "USD");
            AFinstance.addEventAF("af_content_view", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemActioned = new GameEvent("adShow")
            .AddParam("adPoint", adLocation)
            .AddParam("adProvider", "IronSource")
            .AddParam("adProviderVersion", "IronSource")
            .AddParam("adSdkVersion", "3.1.7")
            .AddParam("adStatus", "viwed")
            .AddParam("adType", "rewardedVideo")
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemActioned);
        }
    }

    /// <summary>
    /// The AppsFlyer event carries the same fixed values for free and paid lives. DeltaDNA records
    /// a paid purchase as 5 lives for 25 premium gold and a free one as 1 life for 0.
    /// </summary>
    public void GA_lifesPurchase(bool isFree, int actualMaxLevel) {
        Analytics.CustomEvent("LifesBuy", new Dictionary<string, object>
        {
          { "MaxLevel", actualMaxLevel },
          { "IsFree", isFree }
        });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_price", "25");
            eventValues.Add("af_content_type", "life");
            eventValues.Add("af_content_id", "1");
            AFinstance.addEventAF("af_spent_credits",eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            if (!isFree)
            {
                GameEvent itemCollected = new GameEvent("itemCollected")
                .AddParam("reward", new Params()
                .AddParam("rewardName", "lives")
                .AddParam("rewardProducts", new Product()
                    .AddVirtualCurrency("GOLD", "PREMIUM", 25)
                    .AddItem("lives", "lives", 5)))
                .AddParam("userLevel", maxLevel);

                DDNA.Instance.RecordEvent(itemCollected);
            }
            else
            {
                GameEvent itemCollected = new GameEvent("itemCollected")
                .AddParam("reward", new Params()
                .AddParam("rewardName", "lives")
                .AddParam("rewardProducts", new Product()
                    .AddVirtualCurrency("GOLD", "PREMIUM", 0)
                    .AddItem("lives", "lives", 1)))
                .AddParam("userLevel", maxLevel);

                DDNA.Instance.RecordEvent(itemCollected);
            }
        }
    }

    /// <summary>
    /// The ID joins level and index with no separator, so level 3, step 2 gives "32" and the name
    /// Tutorial_3_2.
    /// </summary>
    public void GA_tutorial(int level, int index)
    {
        Analytics.CustomEvent("Tutorial", new Dictionary<string, object>
        {
          { "tutorialID", level+""+index },
          { "tutorialName", "Tutorial_"+level+"_"+index }
        });

        if (instance.afInit)
        {
            var eventValues = new Dictionary<string, string>();
            eventValues.Add("af_description", "Tutorial_" + level + "_" + index);
            AFinstance.addEventAF("af_achievement_unlocked", eventValues);
        }

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemActioned = new GameEvent("achievement")            
            .AddParam("achievementID", level + "" + index)
            .AddParam("achievementName", "Tutorial_" + level + "_" + index);

            DDNA.Instance.RecordEvent(itemActioned);
        }
    }

    /// <summary>
    /// DeltaDNA records each spin with fixed bet fields and the won item as a single product.
    /// </summary>
    public void GA_roulette(bool isFree, int itemWon)
    {
        Analytics.CustomEvent("Roulette", new Dictionary<string, object>
        {
            { "Item", itemWon },
          { "IsFree", isFree }
        });

        if (dnaInit && DDNA.Instance != null)
        {
            GameEvent itemCollected = new GameEvent("spinSummary")
            .AddParam("betPerLine", 1)
            .AddParam("isFreeSpin", isFree )
            .AddParam("linesBet", 8)
            .AddParam("numberWinningLines", 1)
            .AddParam("productsReceived", new Product().AddItem("roulette", "roulete_" + itemWon, 1))
            .AddParam("userLevel", maxLevel);

            DDNA.Instance.RecordEvent(itemCollected);
        }
    }

    public void GA_orientation(int actualMaxLevel) {
        Analytics.CustomEvent("Orientation", new Dictionary<string, object>
        {
          { "Orientation", Screen.orientation },
          { "MaxLevel", actualMaxLevel }
        });
    }

    
    public void didReceiveConversionData(string conversionData) {
    }
    public void didReceiveConversionDataWithError(string error) {
    }
    
    /// <summary>
    /// Reads a reward from the attribution result and stores the outcome in the recompensaLink
    /// preference. It stores "none" when the text is too short, cannot be decrypted or lacks the
    /// "mon" marker, and "expired" when its date range excludes today. Otherwise it stores the
    /// first field, with the coin count in recompensaLinkCoins.
    /// </summary>
    public void onAppOpenAttribution(string validateResult) {

        string[] splitValidateRsult = validateResult != null ? validateResult.Split('&') : new string[0];
        if (splitValidateRsult.Length < 2 || splitValidateRsult[1].Length < 8)
        {
            PlayerPrefs.SetString("recompensaLink", "none");
            return;
        }

        // The second '&' part loses its first 8 characters and every backslash before decryption.
        // Any exception from Crypto.Decrypt is handled the same way as a null result.
        string splitValidateRsult2 = splitValidateRsult[1].Substring(8);
        splitValidateRsult2 = splitValidateRsult2.Replace("\\", string.Empty);

        string targetString;
        try
        {
            targetString = Crypto.Decrypt(splitValidateRsult2,"YOUR_ENCRYPTION_KEY");
        }
        catch (Exception)
        {
            targetString = null;
        }

        if (targetString == null)
        {
            PlayerPrefs.SetString("recompensaLink", "none");
            return;
        }
        
        // Fields are split on '|'. With more than three fields, field 1 is the coin count and
        // fields 2 and 3 bound the valid dates. With exactly two fields there is no date check. A
        // target with three fields or one field leaves the previous recompensaLink value in place.
        string[] splitTargetString = targetString.Split('|');
        if (targetString.Contains("mon"))
        {
            int rewardCoins;
            if (splitTargetString.Length > 3)
            {
                if (!int.TryParse(splitTargetString[1], out rewardCoins))
                {
                    PlayerPrefs.SetString("recompensaLink", "none");
                }
                else if (checkDate(splitTargetString[2], splitTargetString[3]))
                {
                    PlayerPrefs.SetString("recompensaLink", splitTargetString[0]);
                    PlayerPrefs.SetInt("recompensaLinkCoins", rewardCoins);
                }
                else
                {
                    PlayerPrefs.SetString("recompensaLink", "expired");
                }
                
                    
            }
            else if (splitTargetString.Length == 2)
            {
                if (int.TryParse(splitTargetString[1], out rewardCoins))
                {
                    PlayerPrefs.SetString("recompensaLink", splitTargetString[0]);
                    PlayerPrefs.SetInt("recompensaLinkCoins", rewardCoins);
                }
                else
                {
                    PlayerPrefs.SetString("recompensaLink", "none");
                }
            }
                
        }
        else
        {
            PlayerPrefs.SetString("recompensaLink", "none");
        }

    }

    /// <summary>
    /// Both bounds are packed as year * 10000 + month * 100 + day with a two-digit year, matching
    /// how today is packed, so the check is a plain integer range with both ends inclusive. A bound
    /// that does not parse returns false, which the caller stores as expired.
    /// </summary>
    public bool checkDate(string initDate, string endDate)
    {
        List<string> splitInitDate = splitByParts(initDate, 2);
        List<string> splitEndDate = splitByParts(endDate, 2);

        int today = (DateTime.Now.Year - 2000) * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
        int startDay;
        int endDay;
        if (!tryParseDateParts(splitInitDate, out startDay) || !tryParseDateParts(splitEndDate, out endDay))
        {
            return false;
        }

        return today >= startDay && today <= endDay;
    }

    /// <summary>
    /// Expects two-character chunks in the order year, day, month, so a bound written YYDDMM packs
    /// to YYMMDD. Fewer than three chunks, or any chunk that is not a number, fails.
    /// </summary>
    private bool tryParseDateParts(List<string> parts, out int date)
    {
        date = 0;
        int year, month, day;
        if (parts.Count < 3 || !int.TryParse(parts[0], out year) || !int.TryParse(parts[2], out month) || !int.TryParse(parts[1], out day))
        {
            return false;
        }
        date = year * 10000 + month * 100 + day;
        return true;
    }

    /// <summary>
    /// Cuts str into consecutive chunks of numberParts characters, the last one possibly shorter:
    /// "abcde" with 2 gives "ab", "cd" and "e". An empty string gives one empty chunk. A
    /// numberParts of 0 throws on the modulo once str is longer than one character.
    /// </summary>
    public List<string> splitByParts(string str, int numberParts)
    {
        string tempString = string.Empty;
        List<string> result = new List<string>();
        for (int i = 0; i < str.Length; i++)
        {
            if (i == 0)
            {
                tempString = tempString + str[i];
                continue;
            }
            if (i % numberParts != 0)
            {
                tempString = tempString + str[i];
            }
            else
            {
                result.Add(tempString);
                tempString = string.Empty + str[i];
            }
        }
        result.Add(tempString);
        return result;
    }

    public void onAppOpenAttributionFailure(string error) {
    
    }

    /// <summary>
    /// The share is reported and the achievement counted right away. The screenshot is taken after
    /// delay and shared one second after that.
    /// </summary>
    public void ScreenShootShareProcess(float delay)
    {
        StartCoroutine(ScreenShootShareProcessCoroutine(delay));
        instance.afShare("" + SceneManager.GetActiveScene().name);

        instance.dataBase.achivementShareScore();

    }

    IEnumerator ScreenShootShareProcessCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        TakeScreenshot();
        yield return new WaitForSeconds(1f);
        ShareScreenshot();
    }

    public void TakeScreenshot()
    {
        cameraControll.mainScreenShoot.TakeScreenshot();
    }

    public void ShareScreenshot()
    {
        cameraControll.mainScreenShoot.ShareScreenshot();
    }

    /// <summary>
    /// Allows five share rewards per day. It returns true on a new day of the year, and on the same
    /// day only while saveShareReward has recorded fewer than 5.
    /// </summary>
    public bool isValidShareReward()
    {
        int shareDay = PlayerPrefs.GetInt("ShareDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (shareDay != currentDay)
        {
            return true;
        }

        int shareCount = PlayerPrefs.GetInt("ShareNumber");
        if (shareCount < 5)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Starts the count at 1 on a new day and adds one otherwise. Days are compared by day of the
    /// year only.
    /// </summary>
    public void saveShareReward()
    {
        int shareDay = PlayerPrefs.GetInt("ShareDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (shareDay != currentDay)
        {
            PlayerPrefs.SetInt("ShareDay", currentDay);
            PlayerPrefs.SetInt("ShareNumber", 1);
        }
        else
        {
            int shareCount = PlayerPrefs.GetInt("ShareNumber");
            PlayerPrefs.SetInt("ShareNumber", shareCount + 1);
        }
    }

    /// <summary>
    /// True until saveExtraMove records today, so the extra move is offered once per day.
    /// </summary>
    public bool isValidExtraMove()
    {
        int shareDay = PlayerPrefs.GetInt("ExtraMoveDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (shareDay != currentDay)
        {
            return true;
        }

        return false;

    }

    public void saveExtraMove()
    {
        int currentDay = DateTime.Today.DayOfYear;
        PlayerPrefs.SetInt("ExtraMoveDay", currentDay);
    }

    /// <summary>
    /// Offered at most once per day, and only while the saved coins are below 25. saveFlashSale
    /// marks the day.
    /// </summary>
    public bool isValidFlashSale()
    {
        int shareDay = PlayerPrefs.GetInt("FlashSaleDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (shareDay != currentDay && PlayerPrefs.GetInt("coins")<25)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Allows the second roulette video once per day until saveSecondVideoDay records today.
    /// </summary>
    public bool isValidSecondVideoRoulette()
    {
        int shareDay = PlayerPrefs.GetInt("RouletteSecondVideoDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (shareDay != currentDay)
        {
            return true;
        }

        return false;

    }

    public void saveSecondVideoDay()
    {
        int currentDay = DateTime.Today.DayOfYear;
        PlayerPrefs.SetInt("RouletteSecondVideoDay", currentDay);
    }

    public void saveFlashSale()
    {
        int currentDay = DateTime.Today.DayOfYear;
        PlayerPrefs.SetInt("FlashSaleDay", currentDay);
    }

    /// <summary>
    /// Lifetime purchase count, never reset by day. fiksuCost raises it once per cooldown window.
    /// </summary>
    public void increasePurchasesCount()
    {
        int purchaseCount = PlayerPrefs.GetInt("KPI_purchases");
        PlayerPrefs.SetInt("KPI_purchases", purchaseCount + 1);
    }

    public int getPurchasesCount()
    {
        int purchaseCount = PlayerPrefs.GetInt("KPI_purchases");
        return purchaseCount;
    }

    /// <summary>
    /// Returns 0 when the stored day is not today, without resetting anything.
    /// increaseLevelsPlayedToday restarts the count at 1 on the first level of a new day.
    /// </summary>
    public int getLevelsPlayedToday()
    {
        int levelDay = PlayerPrefs.GetInt("LevelDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (levelDay != currentDay)
        {
            return 0;
        }

        int levelCount = PlayerPrefs.GetInt("LevelsPlayedToday");
        return levelCount;

    }

    public void increaseLevelsPlayedToday()
    {
        int levelDay = PlayerPrefs.GetInt("LevelDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (levelDay != currentDay)
        {
            PlayerPrefs.SetInt("LevelDay", currentDay);
            PlayerPrefs.SetInt("LevelsPlayedToday", 1);
        }
        else
        {
            int levelCount = PlayerPrefs.GetInt("LevelsPlayedToday");
            PlayerPrefs.SetInt("LevelsPlayedToday", levelCount + 1);
        }
    }

    /// <summary>
    /// Works like getLevelsPlayedToday, using the video keys that afView raises through
    /// increaseVideosPlayedToday.
    /// </summary>
    public int getVideosPlayedToday()
    {
        int levelDay = PlayerPrefs.GetInt("VideosDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (levelDay != currentDay)
        {
            return 0;
        }

        int levelCount = PlayerPrefs.GetInt("VideosPlayedToday");
        return levelCount;

    }

    public void increaseVideosPlayedToday()
    {
        int levelDay = PlayerPrefs.GetInt("VideosDay");
        int currentDay = DateTime.Today.DayOfYear;

        if (levelDay != currentDay)
        {
            PlayerPrefs.SetInt("VideosDay", currentDay);
            PlayerPrefs.SetInt("VideosPlayedToday", 1);
        }
        else
        {
            int levelCount = PlayerPrefs.GetInt("VideosPlayedToday");
            PlayerPrefs.SetInt("VideosPlayedToday", levelCount + 1);
        }
    }

    /// <summary>
    /// Each world spans 25 levels: pass i covers levels 25 * i + 1 to 25 * i + 25, so level 60
    /// falls in pass 2 (50 &lt; 60 &lt; 76) and returns 2. Level 0, negative levels and levels past
    /// 1050 match no pass and also return 0, the same as levels 1 to 25.
    /// </summary>
    public int GetWorldNumber(int currentLvl)
    {
        int worldNumber = 0;
        int count = 26;
        int count2 = 0;
        for (int i = 0; i < NumerOfWorldsParts; i++)
        {
            if (currentLvl > count2 && currentLvl < count)
            {
                worldNumber = i;
                break;
            }
            count2 += 25;
            count += 25;
        }
        return worldNumber;        
    }

    /// <summary>
    /// Deletes every file and, recursively, every folder under the temporary cache path, leaving
    /// the cache folder itself in place.
    /// </summary>
    public void ClearCache()
    {
        string path = UnityEngine.Application.temporaryCachePath;
        System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(path);

        // Delete the files
        foreach (System.IO.FileInfo file in directory.GetFiles())
        {
            file.Delete();
        }

        // Delete the directories
        foreach (System.IO.DirectoryInfo dir in directory.GetDirectories())
        {
            dir.Delete(true);
        }
    }

    #region Run Challenge Methods
    /// <summary>
    /// Only conditions that match typeOfChallenge raise the counter, but every call is logged.
    /// </summary>
    public void challengeCounter(WinCondition.conditionType conditionMark)
    {
        if(typeOfChallenge == conditionMark)
        {
            actualRunChallengeCounter++;
        }

        Debug.Log(" Add challenge " + conditionMark);
    }
    #endregion

}
