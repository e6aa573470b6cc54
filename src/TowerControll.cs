/*
 * Sets up and runs one level of a block-matching tower game. Start resets score and combo state,
 * loads power-ups and level settings through loadDataBase, and then splits the tower's child
 * blocks by colour against avalibleMaterials. That split depends on loadDataBase having already
 * replaced the default of avalibleMaterials. After spawning characters and starting the timer,
 * Start hands off to initCoroutine, which plays the intro and then starts the help system. Touch
 * input is gated by touchCoolDown, which the two cooldown coroutines clear and then restore. Once
 * GameControll.stop is set, Update chooses among win, shield rescue, extra moves and loss on every
 * frame.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This class controll all the block and the comport acording to the level
/// </summary>
public partial class TowerControll : MonoBehaviour
{
    /// <summary>
    /// True while the player may touch blocks. Both cooldown coroutines set it false for the length
    /// of their waits and back to true at the end, and getTouchCoolDown exposes it to callers.
    /// </summary>
    private bool touchCoolDown = true;

    //block math
    private int minimunNumBlockSelection = 3;
    private int fireSuggestionCounter = 1;

    /// <summary>
    /// Extra fall steps charged on top of a cooldown. Each cooldown coroutine waits this many
    /// timeForBlockFall intervals after its main wait and then resets it to zero, so whichever
    /// cooldown reaches that check first consumes the count.
    /// </summary>
    private int emptyBlocksCoolDownCounter = 0;

    public Transform[] NpcCharsPrefabs;
    public Transform[] NpcChars;
    /// <summary>
    /// Start replaces this with a fresh array with one slot per character in GameControll.numChars.
    /// </summary>
    public Transform[] NpcWinners;
    private int actualWinner = 0;

    [HideInInspector]
    public Transform npcChar;
    public Transform crownInstance;

    public Transform[] gajos;

    private int ornamentFrecuency;

    private System.Collections.ArrayList selectedBlocks;
    private System.Collections.ArrayList blinkingBlocks;
    private GameObject lastSelectedBlock;

    public GameObject[,] blockGrid;

    //sound
    private int audioScaleIndex = 0;
    private int audioScaleIncrement = 1;

    //particles
    public Transform selectParticle;
    public Transform unSelectParticle;
    public Transform chainParticle;
    public Transform swapParticle;

    /// <summary>
    /// Loaded from the level's towerHealt value, in defend levels only.
    /// </summary>
    [HideInInspector]
    public int actualTowerHealt;

    public Material[] materials;

    //this material is used for auto blocks, all avalible materials in this level will be modified to this
    //in real time adn will not support static blocks
    public Material staticMaterial;

    /// <summary>
    /// This is only a default: loadDataBase overwrites it from level data. Start uses it as the
    /// colour cutoff between initialBlockList and remanentBlockList, and in wall levels it is also
    /// the number of per-colour win conditions read. Example: with 4, colours 0 to 3 go to the
    /// first list and 4 upward to the second.
    /// </summary>
    public int avalibleMaterials = 4;

    [HideInInspector]
    public bool endSecuence;

    public float colHeight = 0.21f;

    public bool avoidUndone = true;
    public bool allowChains = true;

    //list of block to verify game conditions
    public List<Transform> initialBlockList;

    //list of block to auto replace col decals by stolen blocks
    public List<Transform> remanentBlockList;

    //label out of the game pannel
    public VanishingLabel comboLabel;

    //selection decal prefab
    public Transform selectionPrefab;

    //direction when getting down
    private char dir;

    //permit acces to select last block
    private int lastSelectionHigerColumn;
    private int lastSelectionHigerRenglon;

    //counter for total blocks destruyed per level
    [HideInInspector]
    public int totalBlocksDestroyed;

    public Transform reel;

    //lock empty this blocks after getDonw method, because particles created in ice down bloc process making it blink
    public Transform[] emptyBlocks;

    //conditions list, not relative to initial fields
    private System.Collections.ArrayList conditionList;

    //bubbles
    public Transform bubblePrefab;
    /// <summary>
    /// Created only in the defend branch of loadDataBase, together with curtainList and the flying
    /// voodie lists; the wall branch does not assign it.
    /// </summary>
    private System.Collections.ArrayList bubbleList;
    private int bubbleCounter;

    //balls
    public Transform ballPrefab;
    private int ballCounter;

    //ices
    public Transform icePrefab;
    private int iceCounter;
    private System.Collections.ArrayList iceList;

    //generation spawning
    public Transform iceGeneratorPrefab;

    //jails
    public Transform jailPrefab;
    private int jailCounter;

    //legos
    public Transform legoPrefab;
    private int legoCounter;

    //color legos
    public Transform colorLegoPrefab;
    private int colorLegoCounter;

    //prisoners
    public Transform prisonerPrefab;
    private int prisonerCounter;

    //moneyBoxes
    public Transform moneyBoxPrefab;
    private int moneyBoxCounter;

    //bbombs
    public Transform bbombPrefab;
    private int bbombCounter;

    //bchameleons
    public Transform bchameleonPrefab;
    private int bchameleonCounter;

    //rand blocks
    public Transform randBlockPrefab;
    private int randBlockCounter;

    //rand objects
    public Transform randObjectPrefab;
    private int randObjectCounter;

    //toasters
    public Transform toasterPrefab;
    private int toasterCounter;

    //voodieJails
    public Transform voodieJailPrefab;
    private int voodieJailCounter;

    //sewing machines
    public Transform sewingMachinePrefab;
    private int sewingMachineCounter;

    //sandClocks
    public Transform sandClockPrefab;
    private int sandClockCounter;

    //secuencers
    public Transform secuencerPrefab;
    private System.Collections.ArrayList secuencerList;
    private int secuencerCounter;

    //random secuencers
    public Transform randomSecuencerPrefab;
    private System.Collections.ArrayList randomSecuencerList;
    private int randomSecuencerCounter;

    //magnets
    public Transform magnetPrefab;
    private int magnetCounter;

    //matchers
    public Transform matcherPrefab;
    private System.Collections.ArrayList matcherList;
    private int matcherCounter;

    //poolColors
    public Transform poolColorPrefab;
    private int poolColorCounter;

    //pool8s
    public Transform pool8Prefab;
    private int pool8Counter;

    //ballons
    public Transform ballonPrefab;
    private int ballonCounter;

    //ballonGenerator
    public Transform ballonGeneratorPrefab;
    private System.Collections.ArrayList ballonGeneratorList;

    //voodieBallons
    public Transform voodieBallonPrefab;
    private int voodieBallonCounter;

    //voodie ballonGenerator
    public Transform voodieBallonGeneratorPrefab;
    private System.Collections.ArrayList voodieBallonGeneratorList;

    //laserAutos
    public Transform laserAutoPrefab;
    public Transform laserAutoPrefabV;

    /// <summary>
    /// Start sets this back to 3 on every level start, and does the same for laserManualTimeLimit,
    /// so a level always begins with both limits at 3.
    /// </summary>
    private int laserAutoTimeLimit = 3;
    private System.Collections.ArrayList laserAutoList;

    //laserManualCounter
    public Transform laserManualPrefab;
    public Transform laserManualPrefabV;
    private int laserManualCounter;
    private int laserManualTimeLimit = 3;
    private System.Collections.ArrayList laserManualList;

    //randBObjectCounter
    public Transform randBObjectPrefab;
    private int randBObjectCounter;

    //flyingVoodieCounter
    public Transform flyingVoodiePrefab;
    private System.Collections.ArrayList flyingVoodieList;
    private int flyingVoodieCounter;

    //flyingVoodieSpawnConditionList
    public System.Collections.ArrayList flyingVoodieSpawnCondition;

    /// <summary>
    /// Read from template meta data in loadDataBase, in defend levels only.
    /// </summary>
    private int flyingVoodieSpawnRate;

    //ring swapperLeft
    public Transform ringSwapperLeftPrefab;
    //ring swapperRight
    public Transform ringSwapperRightPrefab;
    private System.Collections.ArrayList ringSwapperList;

    //power ups
    private int pup1Counter;
    private int pup2Counter;
    private int pup3Counter;

    //rewards
    public Transform rewardPrefab;
    private int rewardCounter;

    //Shorthand
    private int achivementPUCounter = 0;

    //Block generator
    public Transform blockGeneratorPrefab;

    //Block Eater
    public Transform blockEaterPrefab;
    public Transform blockEaterPrefabBodyA;
    public Transform blockEaterPrefabBodyB;
    public Transform blockEaterPrefabBodyC;
    public Transform blockEaterPrefabBodyD;

    private System.Collections.ArrayList blockEaterList;
    private System.Collections.ArrayList blockEaterBodyList;

    //Mole
    public Transform molePrefab;
    private System.Collections.ArrayList moleList;
    private int moleCounter;

    //Clams
    public Transform clamPrefab;
    private System.Collections.ArrayList clamList;
    private int clamCounter;

    //Targets
    public Transform targetPrefab;
    private System.Collections.ArrayList targetList;
    private int targetCounter;

    //Jellys
    public Transform jellyPrefab;
    private int jellyCounter;
    private System.Collections.ArrayList jellyList;

    //Ufos
    public Transform ufoPrefab;
    private int ufoCounter;

    //Curtains
    public Transform curtainPrefab;
    private System.Collections.ArrayList curtainList;
    private int curtainCounter;

    //HoneyCombs
    public Transform honeyCombPrefab;
    private int honeyCombCounter;

    //lightSeries
    public Transform lightSeriePrefab;
    private int lightSerieCounter;

    //power Ups
    public Transform[] blockPowerUps;

    //selection size
    [HideInInspector]
    public int hSelectSize;

    [HideInInspector]
    public int vSelectSize;

    //min select size based on number of blocks selected
    [HideInInspector]
    public int minSelectSize;

    [HideInInspector]
    public int maxSelectSize;

    //minimun and maximun cols nums affected by up-down-up shift
    [HideInInspector]
    public int minSelectCol;

    [HideInInspector]
    public int maxSelectCol;

    //counter to replace blocks in empty blocks find column
    private int findColumnCounter;

    //chceck if the auto replace decal is on the go
    private bool decalReplasementOnTheGo;

    private int targetColor;
    private bool danger;

    //voodie spawn point
    public Transform voodieSpawnPoint;
    private System.Collections.ArrayList voodiesSpawnPointsList;

    //permit move prisoner to an empty row
    [HideInInspector]
    public bool extraMovePrisonerPatch;

    public Transform estraPowPoint1;
    public Transform estraPowPoint2;

    //silence all the game
    [HideInInspector]
    public bool silence;

    //no more chars happens on the middle of the game, set the last selection block to null
    private bool isLaserReady;
    private bool comeFromAutoLaserTurn = false;

    //counter to calculate middle turn
    private int charCounter = 0;

    //force matcher detection when make a new selection
    private bool forceMatcher = false;
    private bool forceMatcher2 = false;

    /// <summary>
    /// returns the minimun combination for arrows
    /// </summary>
    /// <returns></returns>
    public int getMinCombinationForArrows()
    {
        // The defaults are 5 for arrows, 8 for bombs and 11 for fireworks, so the three thresholds
        // rise in that order; each getter returns its field as it currently stands.
        return minCombinationForArrows;
    }

    /// <summary>
    /// returns the minimun combination for bombs
    /// </summary>
    /// <returns></returns>
    public int getMinCombinationForBombs()
    {
        return minCombinationForBombs;
    }

    /// <summary>
    /// returns the minimunCombinatio for fireWorks
    /// </summary>
    /// <returns></returns>
    public int getMinCombinationForFireworks()
    {
        return minCombinationForFireworks;
    }

    //used to show combo
    [HideInInspector]
    public int lastMatch = 0;

    //time scale applied on start
    private float baseTimeValue;

    //determines the state of the machine
    private int matchState;

    //stack of program order of matches
    private GameObject firstMatch = null;

    /// <summary>
    /// Initializes the tower and the level data
    /// </summary>
    void Start()
    {
        // Restores both laser time limits at the start of each level, whatever value they held
        // before.
        laserAutoTimeLimit = 3;
        laserManualTimeLimit = 3;

        achivementPUCounter = 0;
        // Zeroes the score and the three combo totals on the shared GameControll so nothing
        // carries over into this level.
        GameControll.instance.actualPoints = 0; //reinicio de puntos
        GameControll.instance.maxCombo = 0;
        GameControll.instance.midCombo = 0;
        GameControll.instance.totalCombo = 0;
        forceMatcher = false;
        forceMatcher2 = false;
        // Clears lastMatch, which feeds the combo display, and the two forceMatcher flags, so the
        // first selection starts without a forced matcher check.
        lastMatch = 0;
        extraMovePrisonerPatch = false;

        //create a coordinate map for voodie's spawn
        voodiesSpawnPointsList = new System.Collections.ArrayList();

        //inicializacion de power ups
        loadInitialPowerUps();

        //power-ups buyable
        loadInitialBuyPowerUps();

        //load Infinite power ups
        loadInfinitePowerUps();

        //load data base
        loadDataBase();

        //Block count number for conditions
        totalBlocksDestroyed = 0;

        //get a list of blocks only with alloved colors to check win condition
        this.initialBlockList = (from c in this.transform.Cast<Transform>()
                                 where (c.gameObject.tag == "Block")
                                 && (c.gameObject.GetComponent<Block>().color < avalibleMaterials)
                                 select c).ToList<Transform>();

        //get a list of blocks only with NO allow colors to check win condition
        this.remanentBlockList = (from c in this.transform.Cast<Transform>()
                                  where (c.gameObject.tag == "Block")
                                  && ((c.gameObject.GetComponent<Block>().color >= avalibleMaterials))
                                  select c).ToList<Transform>();

        //creating clinder
        CreateCilinder();

        //select decals
        selectDecals();

        //set conditions
        GameControll.instance.dataBase.loadSpawners();

        // Waves are updated only when spawners were loaded. A null or empty charSpawners array
        // leaves the wave count as it was.
        if (GameControll.instance.dataBase.charSpawners != null && GameControll.instance.dataBase.charSpawners.Length > 0)
        {
            GameControll.instance.updateWaves(GameControll.instance.dataBase.charSpawners.Length);
        }

        //decidir que hacer con los personajes si estamos defensa
        if (GameControll.instance.typeGameplay == GameControll.GameplayType.WALL)
        {
            // The spawn style follows the same gameplay type that chose the conquer or defend
            // branch in loadDataBase.
            spawnCharsWall();
        }
        else
        {
            spawnCharsFloor();
        }

        // initTime is taken just before startTimer, so elapsed time counts from the moment the
        // timer begins.
        GameControll.instance.initTime = Time.time;
        GameControll.instance.startTimer();

        // All characters count as remaining at the start, so leftChars begins equal to numChars.
        GameControll.instance.leftChars = GameControll.instance.numChars;

        // Sized after the characters are spawned, with one winner slot per character. Any contents
        // assigned in the Inspector are discarded.
        NpcWinners = new Transform[GameControll.instance.numChars];

        // StartCoroutine runs initCoroutine at once up to its first yield, so the HUD window and
        // the tower spin start before the time scale below is set. The waits that follow run at
        // that scale.
        StartCoroutine(initCoroutine());

        //slow effect on start... ¡touch it on the game aliasing (Antialisig) configuration)
        if (PlayerPrefs.GetInt("slow") == 0)
        {
            // When slow is 0 the game runs at normal speed.
            baseTimeValue = 1f;
        }
        else
        {
            // Any nonzero slow reads slowValue, and a stored value of zero or less falls back to
            // 0.5. Example: slow 1 with slowValue 0 gives 0.5, while slowValue 0.8 stays 0.8.
            float bt = PlayerPrefs.GetFloat("slowValue");
            if (bt <= 0)
            {
                bt = 0.5f;
            }
            baseTimeValue = bt;
        }

        // WaitForSeconds counts scaled time, so at 0.5 every wait in these coroutines takes twice
        // as long in real time; the 2-second power-up pause then lasts 4 seconds.
        Time.timeScale = baseTimeValue;

        // The run challenge counter is reset last, after all other level setup.
        GameControll.instance.actualRunChallengeCounter = 0;
    }

    /// <summary>
    /// Initializes the game
    /// </summary>
    /// <returns></returns>
    private IEnumerator initCoroutine()
    {

        // The dark background stays on through the whole intro and is turned off only after the
        // tutorial call below.
        GameControll.instance.cameraControll.gameHuds.alphaBackground.gameObject.SetActive(true);

        GameControll.instance.cameraControll.gameHuds.windowConditionEnter();

        // The tower spins 360 degrees over delayIntroGame, and the wait that follows uses the same
        // length, so the condition window is removed only after that time has passed.
        GameControll.instance.cameraControll.autoRotateTower(360f, GameControll.instance.delayIntroGame, 1);
        yield return new WaitForSeconds(GameControll.instance.delayIntroGame);

        //se elimina la preview de las condiciones
        GameControll.instance.cameraControll.gameHuds.windowConditionOut();
        //se espera el tiempo determinado en el GameHuds de windowConditionOut
        yield return new WaitForSeconds(GameControll.instance.cameraControll.gameHuds.introConditionTime);

        //si algun PU infinito esta produciendose, se muestra el globo
        if (GameControll.instance.infinitePUAvailable() || GameControll.instance.tutorialPUAvailable() || GameControll.instance.boosterAvailable())
        {
            // The balloon shows only when an infinite power-up, a tutorial power-up or a booster
            // is available, and only then does the coroutine wait 2 more seconds.
            GameControll.instance.cameraControll.gameHuds.showInfinitePUs();
            yield return new WaitForSeconds(2f);
        }

        //display tutorial if apply
        GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();

        GameControll.instance.cameraControll.gameHuds.alphaBackground.gameObject.SetActive(false);

        // Cheers play only when the tutorial is disabled.
        if (GameControll.instance.gameTutorial.disableTutorial)
        {
            GameControll.instance.cameraControll.gameHuds.tigerControl.playCheers();

        }

        // The combo count restarts from zero just before play begins.
        GameControll.instance.numCombo = 0;

        if (GameControll.instance.typeGameplay == GameControll.GameplayType.WALL)
        {
            // Only wall gameplay starts the NPC next-move coroutine here; floor play does not.
            StartCoroutine(findNpcsNextMoveCoroutine());

            //si el nivel es el maximo, conmemorar victoria
            if (GameControll.instance.level == GameControll.instance.maxLevel)
            {
                // On the last level of wall play, the level status is written as 6 through
                // SQLiteQueriesClass.
                SQLiteQueriesClass.setStatusLevel(6, GameControll.instance.level);
            }
        }

        // The level-played event is sent once per level start, after the intro has finished.
        GameControll.instance.GA_levelPlayed();

        //iniciamos el sistema de ayuda
        yield return new WaitForSeconds(.5f);
        // helpSystem starts half a second after the rest of the intro and is the last step of this
        // coroutine.
        StartCoroutine(helpSystem());
    }

    /// <summary>
    /// Touch cooldown during secuence
    /// </summary>
    /// <param name="numBlocks">Cool down time</param>
    /// <returns>num blocks est. cool down time</returns>
    private IEnumerator touchCoolDownCoroutine(int numBlocks)
    {
        // Input is blocked at once, before the first wait.
        touchCoolDown = false;

        // The wait grows with the number of falling blocks. Example: 4 blocks with
        // timeForBlockFall 0.1 wait 0.4 seconds.
        yield return new WaitForSeconds(numBlocks * GameControll.instance.timeForBlockFall);

        //esclare el efectivo des tiempo utilizado donde hay holvos
        if (emptyBlocksCoolDownCounter != 0)
        {
            // The counter is read after the first wait, so empty blocks counted during that wait
            // still lengthen this cooldown. Example: a count of 2 adds 0.2 seconds to the example
            // above, and then the counter resets.
            yield return new WaitForSeconds(emptyBlocksCoolDownCounter * GameControll.instance.timeForBlockFall);
            emptyBlocksCoolDownCounter = 0;
        }

        // Input is restored first. The decal replacement, the middle-turn coroutine and the trap
        // balloon release follow in that order.
        touchCoolDown = true;
        startDecalReplasement();

        StartCoroutine(middleTurnProcess());

        releaseTrapBallons();
    }


    /// <summary>
    /// Touch cooldown during secuence by seconds
    /// </summary>
    /// <param name="timeInSeconds">cooldonw time in seconds</param>
    /// <returns></returns>
    private IEnumerator touchCoolDownBySecondsCoroutine(float timeInSeconds)
    {
        // Runs the same sequence as touchCoolDownCoroutine, except that the main wait is a fixed
        // number of seconds instead of blocks times fall time.
        touchCoolDown = false;

        yield return new WaitForSeconds(timeInSeconds);
        //esclare el efectivo des tiempo utilizado donde hay holvos
        if (emptyBlocksCoolDownCounter != 0)
        {
            // Any pending empty-block steps are added here too and then reset, exactly as in the
            // block-count version.
            yield return new WaitForSeconds(emptyBlocksCoolDownCounter * GameControll.instance.timeForBlockFall);
            emptyBlocksCoolDownCounter = 0;
        }

        touchCoolDown = true;
        startDecalReplasement();

        StartCoroutine(middleTurnProcess());

        releaseTrapBallons();
    }

    /// <summary>
    /// Getter method for touch cd
    /// </summary>
    /// <returns>true/if descending blocks is finished</returns>
    public bool getTouchCoolDown()
    {
        // Returns true once the cooldown has ended and touches are accepted again, and false while
        // a cooldown is still waiting.
        return touchCoolDown;
    }

    /// <summary>
    /// Update, handles game status
    /// </summary>
    private void Update()
    {
        // Nothing happens until GameControll.stop is set. From then on this check repeats every
        // frame for as long as stop stays true, so the chosen sequence method is called again on
        // each of those frames.
        if (GameControll.instance.stop)
        {
            // This branch and the next both call winSecuence whenever the win conditions hold, so
            // a win is chosen ahead of the shield, extra moves and loss, whatever the loose
            // conditions say.
            if (!GameControll.instance.dataBase.looseConditionsAchived() && GameControll.instance.dataBase.winConditionsAchived())
            {
                winSecuence();
            }
            else if (GameControll.instance.dataBase.winConditionsAchived())
            {
                winSecuence();
            }
            else if (GameControll.instance.cameraControll.gameHuds.shield.gameObject.activeSelf)
            {
                // Hiding the shield makes this branch false on the next frame, so the rescue runs
                // once per active shield. It also clears the stored PU3 count and enables
                // ShieldBehaviour on the main camera.
                GameControll.instance.initialPU3 = 0;
                GameControll.instance.cameraControll.gameHuds.shield.gameObject.SetActive(false);
                Camera.main.gameObject.GetComponent<ShieldBehaviour>().enabled = true;

                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.shield, GameControll.instance.soundControll.transform.position);

                // The rescue effects are applied in this order: extra moves, normalizeBombsBy(5),
                // the pool-8 and voodie-balloon chances, then getDownNpcsBy(5).
                GameControll.instance.towerControll.addExtraMoves();

                GameControll.instance.towerControll.normalizeBombsBy(5);

                GameControll.instance.towerControll.addPool8Chance();
                GameControll.instance.towerControll.addVoodieBallonChance();

                GameControll.instance.towerControll.getDownNpcsBy(5);



            }
            else if (GameControll.instance.dataBase.canGetExtraMoves())
            {
                // With no shield, extra moves are offered when the database allows them. The loss
                // sequence runs only when it does not.
                requestExtraMoves();
            }
            else
            {
                looseSecuence();
            }
        }
    }

    /// <summary>
    /// Loads the data base
    /// </summary>
    private void loadDataBase()
    {
        //load setings

        if (GameControll.instance.typeGameplay == GameControll.GameplayType.WALL)
        {

            // Wall levels read every setting from getDataForLevelConquer. The values for ren and
            // col replace their field defaults of 20 and 30.
            avalibleMaterials = (int)GameControll.instance.dataBase.getDataForLevelConquer("avalibleMaterials");
            minimunNumBlockSelection = (int)GameControll.instance.dataBase.getDataForLevelConquer("minimunNumBlockSelection");
            ornamentFrecuency = (int)GameControll.instance.dataBase.getDataForLevelConquer("ornamentFrecuency");
            ren = (int)GameControll.instance.dataBase.getDataForLevelConquer("ren");
            col = (int)GameControll.instance.dataBase.getDataForLevelConquer("col");

            // Reads one win condition per available colour: level keys c1 to cN become win
            // conditions color1 to colorN. Example: with avalibleMaterials 3 the loop reads c1, c2
            // and c3.
            for (int i = 0; i < avalibleMaterials; i++)
            {
                int tc = (int)GameControll.instance.dataBase.getDataForLevelConquer("c" + (i + 1));
                GameControll.instance.dataBase.setWinCondition("color" + (i + 1), tc);
            }
            // Bubbles are the only wall win condition set here apart from the colours.
            int tb = (int)GameControll.instance.dataBase.getDataForLevelConquer("bubbles");
            GameControll.instance.dataBase.setWinCondition("bubbles", tb);
        }
        else
        {
            // Defend levels read the same five settings from getDataForLevelDefend, plus the tower
            // health.
            avalibleMaterials = (int)GameControll.instance.dataBase.getDataForLevelDefend("avalibleMaterials");
            minimunNumBlockSelection = (int)GameControll.instance.dataBase.getDataForLevelDefend("minimunNumBlockSelection");
            ornamentFrecuency = (int)GameControll.instance.dataBase.getDataForLevelDefend("ornamentFrecuency");
            ren = (int)GameControll.instance.dataBase.getDataForLevelDefend("ren");
            col = (int)GameControll.instance.dataBase.getDataForLevelDefend("col");

            actualTowerHealt = (int)GameControll.instance.dataBase.getDataForLevelDefend("towerHealt");

            //arcade mode
            GameControll.instance.arcadeMode = (int)GameControll.instance.dataBase.getTemplateData("arcade");
            // Arcade values above 2 become 0, while 0, 1 and 2 pass through unchanged.
            if (GameControll.instance.arcadeMode > 2)
            {
                GameControll.instance.arcadeMode = 0;
            }

            // Mode 0 loads the level's normal win conditions. Any other mode clears the conditions
            // and loads arcade frequencies instead.
            if (GameControll.instance.arcadeMode == 0)
            {
                GameControll.instance.dataBase.loadWinConditions();
            }
            else
            {
                GameControll.instance.dataBase.resetConditions();
                GameControll.instance.dataBase.loadArcadeFrecuency();
            }

            //bubbles
            //auto replace colors to the empty bubble slots
            bubbleList = new System.Collections.ArrayList();

            // Each object type below follows one pattern: an optional frequency condition taken
            // from level data, then a starting counter read from the level's initial conditions.
            bubbleCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("bubbles");

            //curtains
            //auto replace colors to the empty curtain slots
            curtainList = new System.Collections.ArrayList();
            curtainCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("curtains");

            //colocacion de las bolas en torno a la evolucion del nivel
            GameControll.instance.dataBase.setFrecuencyCondition("balls", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("balls"));
            ballCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("balls");

            //moles
            moleCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("moles");

            //clams
            GameControll.instance.dataBase.setFrecuencyCondition("clams", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("clams"));
            clamCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("clams");

            //targets
            GameControll.instance.dataBase.setFrecuencyCondition("targets", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("targets"));
            targetCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("targets");

            //jellys
            jellyCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("jellys");

            //ufos
            GameControll.instance.dataBase.setFrecuencyCondition("ufos", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("ufos"));
            ufoCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("ufos");

            //honeyCombs
            honeyCombCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("honeyCombs");

            //lightSeries
            lightSerieCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("lightSeries");

            //ices
            iceCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("ices");

            //jails
            jailCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("jails");

            //legos
            legoCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("legos");

            //colorlegos
            colorLegoCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("colorLegos");

            //ballons
            ballonCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("ballons");

            //voodieballons
            voodieBallonCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("voodieBallons");

            //laserManuals
            laserManualCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("laserManuals");

            //prisoners
            GameControll.instance.dataBase.setFrecuencyCondition("prisoners", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("prisoners"));
            prisonerCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("prisoners");

            //moneyBoxs
            GameControll.instance.dataBase.setFrecuencyCondition("moneyBoxs", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("moneyBoxs"));
            moneyBoxCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("moneyBoxs");

            //bbombs
            GameControll.instance.dataBase.setFrecuencyCondition("bbombs", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("bbombs"));
            bbombCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("bbombs");
            // bbombs is also set as a loose condition with value 1, and pool8s and voodieBallons
            // get the same below.
            GameControll.instance.dataBase.setLooseCondition("bbombs", 1);

            //bchameleons
            GameControll.instance.dataBase.setFrecuencyCondition("bchameleons", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("bchameleons"));
            bchameleonCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("bchameleons");

            //randBlocks
            GameControll.instance.dataBase.setFrecuencyCondition("randBlocks", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("randBlocks"));
            randBlockCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("randBlocks");

            //randObjects
            GameControll.instance.dataBase.setFrecuencyCondition("randObjects", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("randObjects"));
            randObjectCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("randObjects");

            //toasters
            toasterCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("toasters");

            //voodieJails
            GameControll.instance.dataBase.setFrecuencyCondition("voodieJails", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("voodieJails"));
            voodieJailCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("voodieJails");

            //sewingMachines
            GameControll.instance.dataBase.setFrecuencyCondition("sewingMachines", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("sewingMachines"));
            sewingMachineCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("sewingMachines");

            //sandClocks
            GameControll.instance.dataBase.setFrecuencyCondition("sandClocks", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("sandClocks"));
            sandClockCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("sandClocks");

            //secuencers
            GameControll.instance.dataBase.setFrecuencyCondition("secuencers", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("secuencers"));
            secuencerCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("secuencers");

            //random secuencers
            GameControll.instance.dataBase.setFrecuencyCondition("randomSecuencers", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("randomSecuencers"));
            randomSecuencerCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("randomSecuencers");

            //magnets
            GameControll.instance.dataBase.setFrecuencyCondition("magnets", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("magnets"));
            magnetCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("magnets");

            //matchers
            GameControll.instance.dataBase.setFrecuencyCondition("matchers", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("matchers"));
            matcherCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("matchers");

            //poolColors
            GameControll.instance.dataBase.setFrecuencyCondition("poolColors", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("poolColors"));
            poolColorCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("poolColors");

            //pool8s
            GameControll.instance.dataBase.setFrecuencyCondition("pool8s", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("pool8s"));
            pool8Counter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("pool8s");
            GameControll.instance.dataBase.setLooseCondition("pool8s", 1);

            //seteo del movimiento del jugador infinito o limitado
            if (GameControll.instance.arcadeMode != 1)
            {
                // Moves are limited only outside arcade mode 1, and only when maxLevel is above 3,
                // specialEvent is set or dlcMap is true. Every other case gets int.MaxValue - 100
                // and hides the moves label.
                if (GameControll.instance.maxLevel > 3 || GameControll.instance.specialEvent || GameControll.instance.dlcMap)
                {
                    GameControll.instance.dataBase.setLooseCondition("moves", (int)GameControll.instance.dataBase.getDataForLevelDefend("moves"));
                }
                else
                {
                    // int.MaxValue - 100 leaves room for the 5-move booster below, which raises it
                    // to int.MaxValue - 95 and stays within int range.
                    GameControll.instance.dataBase.setLooseCondition("moves", int.MaxValue - 100); // si quicieramos borrar el campo de date solo hacemos el seteo del metodo
                    GameControll.instance.cameraControll.gameHuds.disableMovesLabel();
                }
            }
            else
            {
                GameControll.instance.dataBase.setLooseCondition("moves", int.MaxValue - 100);
                GameControll.instance.cameraControll.gameHuds.disableMovesLabel();
            }
            GameControll.instance.cameraControll.gameHuds.setConditions();

            // baseMoves is taken before the PU2 bonus, so it leaves out the 5 extra moves.
            // Example: with 20 level moves the HUD base is 20 while the moves condition becomes
            // 25.
            GameControll.instance.cameraControll.gameHuds.baseMoves = (int)GameControll.instance.dataBase.looseConditions["moves"];

            if (GameControll.instance.initialPU2 > 0)
            {
                GameControll.instance.dataBase.looseConditions["moves"] = (int)GameControll.instance.dataBase.looseConditions["moves"] + 5;
                GameControll.instance.initialBooster2 = true;
            }
            // PU2 is cleared whether or not it was positive, so it applies to this level only.
            GameControll.instance.initialPU2 = 0;

            //Voodie Ballons

            //definicion de como la condicion de voodieBallons siempre estara lista para completar

            GameControll.instance.dataBase.setLooseCondition("voodieBallons", 1);

            //random block objects

            //definicion del randBObject
            GameControll.instance.dataBase.setFrecuencyCondition("randBObjects", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("randBObjects"));
            randBObjectCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("randBObjects");

            //Flying voodies

            //definicion de los voodies voladores
            flyingVoodieList = new System.Collections.ArrayList();
            // The spawn condition list holds zero to three entries, because each of the three
            // template values is added only if it is positive. Example: values 5, 0 and 12 give a
            // list of 5 and 12.
            flyingVoodieSpawnCondition = new System.Collections.ArrayList();
            flyingVoodieCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("flyingVoodies");

            int fvsc = (int)GameControll.instance.dataBase.getTemplateData("flyingVoodieSpawnCondition1");
            if (fvsc > 0)
            {
                flyingVoodieSpawnCondition.Add(fvsc);
            }
            fvsc = (int)GameControll.instance.dataBase.getTemplateData("flyingVoodieSpawnCondition2");
            if (fvsc > 0)
            {
                flyingVoodieSpawnCondition.Add(fvsc);
            }
            fvsc = (int)GameControll.instance.dataBase.getTemplateData("flyingVoodieSpawnCondition3");
            if (fvsc > 0)
            {
                flyingVoodieSpawnCondition.Add(fvsc);
            }

            flyingVoodieSpawnRate = (int)GameControll.instance.dataBase.getTemplateMetaData("flyingVoodieSpawnRate");

            //power-ups
            if (GameControll.instance.initialPU1 > 0)
            {
                // A pending PU1 marks booster 1 as used; its count is added to the pup1 and pup2
                // counters below.
                GameControll.instance.initialBooster1 = true;
            }

            GameControll.instance.dataBase.setFrecuencyCondition("pup1", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("pup1"));
            // The starting count is PU1 plus the level's initial pup1, and a sum of zero or less
            // falls back to PU1 alone. Example: PU1 of 2 and a level value of -5 give -3, so the
            // counter becomes 2.
            pup1Counter = GameControll.instance.initialPU1 + (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("pup1");
            if (pup1Counter <= 0)
            {
                pup1Counter = GameControll.instance.initialPU1;
            }

            GameControll.instance.dataBase.setFrecuencyCondition("pup2", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("pup2"));
            // pup2 also starts from initialPU1, with the same fallback. initialPU1 is cleared only
            // after both reads, so moving that reset above this line would drop the PU1 bonus from
            // pup2.
            pup2Counter = GameControll.instance.initialPU1 + (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("pup2");
            if (pup2Counter <= 0)
            {
                pup2Counter = GameControll.instance.initialPU1;
            }

            GameControll.instance.initialPU1 = 0;

            GameControll.instance.dataBase.setFrecuencyCondition("pup3", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("pup3"));
            // pup3 uses the same sum and fallback, this time with initialPU3.
            pup3Counter = GameControll.instance.initialPU3 + (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("pup3");
            if (pup3Counter <= 0)
            {
                pup3Counter = GameControll.instance.initialPU3;
            }

            // A pending PU3 turns on the shield object that Update later checks for its one-time
            // rescue.
            if (GameControll.instance.initialPU3 > 0)
            {
                GameControll.instance.cameraControll.gameHuds.shield.gameObject.SetActive(true);
                GameControll.instance.initialBooster3 = true;
            }

            // Cleared after use so the count does not carry into another level; Update also sets
            // it to 0 when the shield triggers.
            GameControll.instance.initialPU3 = 0;

            //rewards
            GameControll.instance.dataBase.setFrecuencyCondition("rewards", (int)GameControll.instance.dataBase.getFrecuencyConditionForLevelDefend("rewards"));
            rewardCounter = (int)GameControll.instance.dataBase.getInitialConditionForLevelDefend("rewards");
        }
    }

    //fire suggestion
    private int ren = 20;
    /// <summary>
    /// Default column count; loadDataBase overwrites both ren and col from level data.
    /// </summary>
    private int col = 30;
    private float suggestionFrecuency = 10f;
    private int noPlayCounter = 0;
    private int noPlayCounterLimit = 2;
    private bool allowIceExpansion = true;
    private bool allowJellyExpansion = true;
    private int blockGeneratorSpawnMin = 4;
    private int blockGeneratorSpawnMax = 6;
    private int blockGeneratorRadious = 3;

    //power-up end secuence speed
    private float endPUpFireRate = 1.5f;
    private float endPUpSpawnRate = .3f;

    //number of combinations for bombs
    private int minCombinationForArrows = 5;
    /// <summary>
    /// These are the values the three getters return: 5, 8 and 11.
    /// </summary>
    private int minCombinationForBombs = 8;
    private int minCombinationForFireworks = 11;

    private int colorCoolDown = -1;

    private int tryBlocks;
    [HideInInspector]
    public bool skipEndingSecuenceFlag;

    private int hammerAcumulator;
    private int nextMoveRadious = 4;
    private int tryBlocksNM;
    private int helpRequestIn = 20;

    private System.Collections.ArrayList nextMoveBlocks;
    private System.Collections.ArrayList trapBalloons;
    /// <summary>
    /// Static, so this dictionary is shared by every TowerControll and keeps its contents across
    /// scene loads within a run, unlike the instance fields that Start resets.
    /// </summary>
    private static Dictionary<string, int> acb = new Dictionary<string, int>();
}
