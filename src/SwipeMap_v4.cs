/*
 * Runs a level-select map that is moved with a vertical scrollbar. The scrollbar value becomes an
 * x rotation of the parent `world` object. Two part prefabs loaded from Resources sit under that
 * object and are swapped as the rotation passes set bands. A ring of 25 button children is
 * relabelled with level numbers and given locked, unlocked or next-level meshes and star displays.
 * Start reads saved progress from SqlQuery and PlayerPrefs, spawns the first two parts, then calls
 * SaveStars, centerLevel, fillNumbers and changeIconStatus in that order. Each drag calls movingY,
 * which updates labels, parts, background, particles, gift, banner, screenshot and difficulty
 * markers and records the scroll state for the next call; taps go through ClickDown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// NextWorldBaner reads a ScrollRect from this same GameObject, so the object must carry one; the
/// button ring is the `botones` transform and must have at least 25 children, each with a TextMesh
/// label as child 0 and a star holder as child 1.
/// </summary>
public class SwipeMap_v4 : MonoBehaviour
{

    /// <summary>
    /// Only used in Start to build the first prefab names: 1 gives "World01", and the next number
    /// gives "World02".
    /// </summary>
    int currentWorld = 1;
    /// <summary>
    /// Scales the vertical mouse drag, measured from the press height in yPos, into `rot` inside
    /// movingY.
    /// </summary>
    public float factor = 0.1f;
    private float xPos, yPos;
    int contEgg = 0;
    float rot;
    private double auxDato = 1;
    float speed;
    Vector3 storePos;

    /// <summary>
    /// movingY only swaps parts on an upward scroll while worldNumber is below this count.
    /// </summary>
    int maxWorlds = 42;
    public int currentLevel = 1;
    /// <summary>
    /// Scroll value and level convert through this count: centerLevel sets the scrollbar to level /
    /// 1050, and movingY reads the level back as (int)(value * 1050).
    /// </summary>
    int maxLevel = 1050;
    /// <summary>
    /// Scroll value times this size gives the rotation in movingY. 15120 / 1050 = 14.4, so each
    /// level of scroll turns the map by 14.4, the same step returnLevelGrade and centerLevel use.
    /// </summary>
    float maxSizeMap = 15120f;
    public bool move = true;
    public Scrollbar scrollVert;
    /// <summary>
    /// Used with maxLevel when converting between level and scroll position; for example, scroll
    /// 0.1 reads back as level 105.
    /// </summary>
    int numLevels = 1050;
    public GameObject world;
    public GameObject pos1;
    public GameObject botones;
    /// <summary>
    /// world1 holds the odd-numbered part and world2 the even-numbered part, judging by the names
    /// WorldCheck builds. Both are only ever replaced by destroying and re-instantiating them at
    /// the same local pose.
    /// </summary>
    GameObject world1, world2, Tope1, Tope2;

    public GameObject canvasTab;
    public GameObject SoundManager;
    public GameObject closeTab;

    int inicialPotition = 55;
    public Camera cam;
    float rotAnterior, rotActual;
    int initialLevel;
    int previousWorld;
    bool band;
    bool bandLoadLvl = true, bandLoadLvl2 = true, bandLoadLvl3 = true, bandLoadLvl4 = true;
    int pos;
    int grade;
    int cont = 0;
    private bool moveUp = true;
    List<string> niveles = new List<string>();
    Dictionary<int, int> levels = new Dictionary<int, int>();
    bool rotationWorld;
    /// <summary>
    /// Set by every movingY call so that a drag does not also count as a tap. ClickDown clears it
    /// instead of raycasting when it is set, and ClickDown2 clears it directly.
    /// </summary>
    bool clickLock;
    int numLevel;
    Transform levelsFromWorld;
    bool moveDown;
    int worldNumber;
    public Text tittleLevelReq;
    public GameObject lvlReqWin;
    public GameObject btnLvlReq;

    /// <summary>
    /// Next to this field, desbloqueado goes on levels up to levelMaxPlayed and siguiente on
    /// exactly levelMaxPlayed + 1; this mesh goes on every higher level.
    /// </summary>
    public Mesh bloqueado;
    public Mesh desbloqueado;
    public Mesh siguiente;
    public Mesh bonus;
    int ValueFactor = 36;
    public GameObject star;
    /// <summary>
    /// Highest completed level from SqlQuery. It is 0 with no progress, which makes level 1 the
    /// "next" level. loadLevel refreshes it before checking whether a tapped level is reachable.
    /// </summary>
    int levelMaxPlayed;
    /// <summary>
    /// Last level computed by movingY. A drag that lands on the same level skips relabelling, and
    /// fillNumbers uses this value to restore currentLevel after its counting loops.
    /// </summary>
    int previousLevel;

    public GameObject portrait;
    int portraitPos;
    /// <summary>
    /// Set while changeIconStatus handles the next-level slot, so later slots in the same pass do
    /// not hide the portrait. It is cleared at the end so the next pass starts from hidden.
    /// </summary>
    bool portraitBand = false;

    private Vector3 initialRotation;
    /// <summary>
    /// Start clears this, so the first movingY call only arms it and moves nothing; rotation begins
    /// with the second call.
    /// </summary>
    private bool bandRotateScroll = false;
    /// <summary>
    /// Scroll value at the end of the previous movingY call. A larger current value takes the
    /// upward branch; an equal or smaller one takes the downward branch.
    /// </summary>
    private float lastScrollPos;


    int lastLevelPlayed;

    bool IsItTheNextWorldTop = false;
    int WorldBackgroundTop;

    bool IsItTheNextWorldBottom = false;
    int WorldBackgroundBottom;

    /// <summary>
    /// Added per second while rotationWorld is set. One level is 1/1050 ≈ 0.000952 of the
    /// scrollbar, so 0.0085 per second moves about 8.9 levels per second.
    /// </summary>
    float scrollFactor = 0.0085f;
    float DecendingGrades;

    /// <summary>
    /// Indexed by world number folded into 0..15 by TurnParticules, so it needs at least 16 entries
    /// for that indexing to stay in range.
    /// </summary>
    public List<GameObject> WorldParticules = new List<GameObject>();

    public Image backgroundRenderer;
    bool AlreadyPlayEntryAnimation = false;

    Sprite backImage;


    // 1   2  3  4  5  6   7   8   9  10  11  12  13  14 15 16
    int[] BackGroundOder = { 0, 0, 1, 0, 0, 2, 3, 4, 5, 6, 7, 8, 9, 0, 10, 11};

    /// <summary>
    /// World whose background was last requested; FixBackground compares against it so the sprite
    /// is only reloaded when the world changes.
    /// </summary>
    int lastVisitedWorld;
    /// <summary>
    /// Scratch copies of a part's local pose, taken just before it is destroyed and applied to its
    /// replacement.
    /// </summary>
    Vector3 WorldPos1;
    Quaternion WorldRot1;

    /// <summary>
    /// Latch for fixFirstWorldNumbers. It is set after the ring is relabelled 1..25 and cleared
    /// once the level passes 21, so the relabel happens once per return to the first levels.
    /// </summary>
    bool numbersChecked = false;
    Vector3 WorldPos2;
    Quaternion WorldRot2;


    //Gifts
    public GameObject GiftMarker;

    public GameObject WorldBannerSignal;
    MapSignController BannerController;
    public BeeController bcSingLeft;
    public BeeController bcSingRigth;

    public GameObject FirstGiftInMap;

    public ScreenShotButton SceenshotButton;

    /// <summary>
    /// One-based level numbers whose row has a non-empty difficulty cell, filled by
    /// GetdificultyLevels.
    /// </summary>
    public List<int> DificultLevels = new List<int>();
    /// <summary>
    /// Once changeIconStatus has placed the difficulty sign, this stays true and no later pass
    /// moves it.
    /// </summary>
    bool alreadySelectedAHardLevel = false;
    public GameObject dificultySign;
    /// <summary>
    /// Level number carrying the difficulty sign. It stays 0 until one is chosen, and then
    /// DificultySingCheck shows the sign for levels up to 10.
    /// </summary>
    int difSingIndex = 0;

    public GameObject BottomBarObject;
    public GameObject BottomBarImage;
    public GameObject BottomPanelIphone;

    //Boosters
    public ButtonController endlessWindowController;
    public PowerUpActivation endlessPowerUpController;

    //DLC
    public LoadSE dlcWindowController;


    /// <summary>
    /// World numbers wrap by this count for banner skins, backgrounds, particles and part names;
    /// for example, world 20 is treated like world 4.
    /// </summary>
    int NumerOfPlayableWorlds = 16;
    /// <summary>
    /// Number of 25-level bands the band loops walk through; worldNumberReturn checks one more band
    /// than this.
    /// </summary>
    int NumerOfWorldsParts = 42;
    /// <summary>
    /// Builds "World20", which WorldCheck loads into world2 when world1 is WorldEnd on the last
    /// band.
    /// </summary>
    string lastWorldPart = "20";

    /// <summary>
    /// WorldCheck skips reloading world1 as part 1 when radiousPart equals 42 - 10 = 32.
    /// </summary>
    int worldRepeatControl = 10;

    /// <summary>
    /// Scroll direction from the latest movingY call; true when the scroll value rose.
    /// </summary>
    bool paraArriba = true;

    //Buttons Unlockable
    int screenshotUnlockLevel = 13;

    //readStaring
    int dicicultyColumnNumber = 4;

    /// <summary>
    /// Star counts in level order, so entry level - 1 belongs to that level; fillStars reads it
    /// directly.
    /// </summary>
    List<int> stars = new List<int>();

    // Use this for initialization
    void Start()
    {
        speed = 1.0f;
        // Only y and z of this stored rotation are reused; centerLevel replaces x with the level's
        // rotation.
        storePos = world.transform.eulerAngles;

        alreadySelectedAHardLevel = false;

        // With no saved progress the query gives 0. currentLevel is then set to 1, but
        // levelMaxPlayed stays 0.
        currentLevel = SqlQuery.getMaxLevel();
        levelMaxPlayed = currentLevel;

        if (currentLevel == 0)
        {
            currentLevel = 1;
        }


        // Start always loads parts 1 and 2 first; centerLevel then replaces both with the pair for
        // the focused level, reusing their pose.
        int ConctructWorldNumber = currentWorld + 1;
      
        world1 = Instantiate(Resources.Load("World0" + currentWorld)) as GameObject;
        world2 = Instantiate(Resources.Load("World0" + ConctructWorldNumber)) as GameObject;

        world1.transform.SetParent(world.transform);
        world2.transform.SetParent(world.transform);

        world1.transform.localScale = new Vector3(1f, 1f, 1f);
        world2.transform.localScale = new Vector3(1f, 1f, 1f);

        // Both parts share one local position and differ only by rotation.
        world1.transform.localPosition = pos1.transform.localPosition;
        world2.transform.localPosition = pos1.transform.localPosition;

        world2.transform.Rotate(new Vector3((int)world2.transform.localRotation.x, world2.transform.localRotation.y, world2.transform.localRotation.z));

        previousLevel = currentLevel;
        initialLevel = currentLevel;
        // worldNumber is a zero-based band of 25 levels, so level 30 gives 1.
        worldNumber = worldNumberReturn(currentLevel);
        previousWorld = worldNumber;

        int lastWorldPlayed = worldNumberReturn(levelMaxPlayed);
        // LastWorldGift only grows: it is written when missing or when the furthest world reached
        // is higher.
        if (!PlayerPrefs.HasKey("LastWorldGift"))
        {
            PlayerPrefs.SetInt("LastWorldGift", lastWorldPlayed);
        }
        else if(PlayerPrefs.GetInt("LastWorldGift") < lastWorldPlayed)
        {
            PlayerPrefs.SetInt("LastWorldGift", lastWorldPlayed);
        }

        // The gift shows when progress is within the last few levels of its band and beyond the
        // last completed level stored in PlayerPrefs. Example: levelMaxPlayed 46 is in world 1,
        // and (1 + 1) * 25 - 4 = 46, so levels 46 to 50 qualify.
        if (levelMaxPlayed > 0 && GiftMarker != null && levelMaxPlayed >= ((lastWorldPlayed + 1) * 25) - 4 && levelMaxPlayed> PlayerPrefs.GetInt("LastCompletedLevel"))
        {
            GiftMarker.GetComponent<GiftBoxController>().showGift();
        }
        else if (GiftMarker != null)
        {
            GiftMarker.GetComponent<GiftBoxController>().hideGift();
        }

        if (WorldBannerSignal != null)
        {
            BannerController = WorldBannerSignal.GetComponent<MapSignController>();
        }

        // The next-world banner plays when progress is in the last seven levels of its band but
        // not on the band's last level; for world 1 that is levels 43 to 49.
        if (BannerController != null && levelMaxPlayed % 25 != 0 && levelMaxPlayed >= ((lastWorldPlayed + 1) * 25) - 7)
        {

            // Folds the world into 0..15; for example, 17 becomes 17 - 16 * 1 = 1.
            if (lastWorldPlayed >= NumerOfPlayableWorlds)
            {
                lastWorldPlayed -= NumerOfPlayableWorlds * (lastWorldPlayed / NumerOfPlayableWorlds);
            }


            // The last playable world (15) plays the banner for world 0 and wraps around; any
            // other world plays it for the next one. Skins change only when the banner can play
            // in.
            if (lastWorldPlayed == NumerOfPlayableWorlds - 1)
            {
                if (lastWorldPlayed == NumerOfPlayableWorlds - 1)
                {
                    if (BannerController.canPlayIn)
                    {
                        bcSingRigth.SetSkin(lastWorldPlayed);
                        bcSingLeft.SetSkin(lastWorldPlayed);
                    }
                }
                else
                {
                    if (BannerController.canPlayIn)
                    {
                        bcSingRigth.SetSkin(0);
                        bcSingLeft.SetSkin(0);
                    }
                }
                BannerController.PlayIn(0);
            }
            else
            {
                if (BannerController.canPlayIn)
                {
                    bcSingRigth.SetSkin(lastWorldPlayed);
                    bcSingLeft.SetSkin(lastWorldPlayed);
                }
                BannerController.PlayIn(lastWorldPlayed + 1);
            }
        }

        // The first map gift stays visible only until the FirstWorldReward flag is set and only
        // while progress is at most 12.
        if (PlayerPrefs.GetInt("FirstWorldReward") == 0 && levelMaxPlayed <= 12)
        {
            FirstGiftInMap.SetActive(true);
        }
        else
        {
            FirstGiftInMap.SetActive(false);
        }

        // World of the level last opened, compared with the furthest world reached to lock the
        // screenshot button on worlds not yet reached.
        int selectedLevelWorldNumber = worldNumberReturn(PlayerPrefs.GetInt("levelPlayed"));

        SceenshotButton.unlockLvl = screenshotUnlockLevel;

        // The four checks run in order and a later match overrides an earlier one. Example:
        // levelMaxPlayed 30 (world 1) with levelPlayed 60 (world 2) matches only the LockButton
        // case.
        if (levelMaxPlayed < screenshotUnlockLevel)
        {
            SceenshotButton.StartLockButton();
        }
        if (levelMaxPlayed < screenshotUnlockLevel && lastWorldPlayed < selectedLevelWorldNumber)
        {
            SceenshotButton.StartLockButton();
        }
        if (levelMaxPlayed >= screenshotUnlockLevel && lastWorldPlayed < selectedLevelWorldNumber)
        {
            SceenshotButton.LockButton();
        }

        if (levelMaxPlayed >= screenshotUnlockLevel && lastWorldPlayed >= selectedLevelWorldNumber)
        {
            SceenshotButton.UnlockButton();
        }


        initialRotation = world.transform.eulerAngles;

        // Order matters: fillStars indexes the list SaveStars builds, fillNumbers reads the
        // currentLevel that centerLevel settles, and changeIconStatus parses the labels
        // fillNumbers writes.
        SaveStars();
        lastScrollPos = scrollVert.value;
        bandRotateScroll = false;
        centerLevel();
        fillNumbers();
        changeIconStatus(false);

    }

    /// <summary>
    /// Loads the stars table from Resources, parses it with CSVReader into a [column, row] grid,
    /// and collects its difficulty levels.
    /// </summary>
    public void readDificulty()
    {
        TextAsset data = Resources.Load<TextAsset>("TowerTemplates/stars");
        GetdificultyLevels(CSVReader.readCSV(data.text));
    }

    /// <summary>
    /// rows is the highest row index of the grid, and the loop runs i from 0 below it, mapping row
    /// i to level i + 1, so each level is added at most once.
    /// </summary>
    public void GetdificultyLevels(string[,] gridStr)
    {
        //Total number of elements
        int rows = gridStr.GetUpperBound(1);

        //read the lvel columns and cache Type and difficulty
        for (int i = 0; i < rows; i++)
        {
            if (gridStr[dicicultyColumnNumber, i] != null && gridStr[dicicultyColumnNumber, i] != string.Empty)
            {

                DificultLevels.Add(i + 1);
            }
        }

    }

    public int getWorld(int lvl)
    {
        if (lvl >= 1 && lvl <= 13)
            return 1;
        else
            return 2;

    }

    public void reloadMap()
    {
    }

    /// <summary>
    /// Chooses the level to focus. With a saved levelPlayed and existing progress, levelPlayed is
    /// used unless it equals the max. Without progress, a goLevel value of 2 uses levelPlayed once
    /// and sets goLevel back to 1; otherwise the focus resets to level 1 and levelPlayed is stored
    /// as 1. After that it sets the scrollbar and rotation and picks the matching part prefabs.
    /// </summary>
    public void centerLevel()
    {

        if (PlayerPrefs.GetInt("levelPlayed") != 0)
        {
            int val = SqlQuery.getMaxLevel();
            if (val != 0)
            {
                if (SqlQuery.getMaxLevel() != PlayerPrefs.GetInt("levelPlayed"))
                {
                    currentLevel = PlayerPrefs.GetInt("levelPlayed");
                }
            }
            else
            {

                if (PlayerPrefs.GetInt("goLevel") == 2)
                {

                    currentLevel = PlayerPrefs.GetInt("levelPlayed");
                    PlayerPrefs.SetInt("goLevel", 1);
                }
                else
                {
                    currentLevel = 1;

                    PlayerPrefs.SetInt("levelPlayed", 1);
                }
            }
        }

        // Both expressions reduce to currentLevel / 1050. Level 105 gives scroll 0.1 and
        // fixRotation 1512.
        float divNumbers = currentLevel / (float)numLevels;
        float multNumbers = currentLevel * maxSizeMap / maxLevel;
        scrollVert.value = multNumbers / maxSizeMap;

        float scrollBarValue = scrollVert.value * 1;


        float fixRotation = 0;
        fixRotation = divNumbers * maxSizeMap;

        // Position of the level inside its 25-level band; level 30 with worldNumber 1 gives 30 - 1
        // - 25 = 4.
        int aux2 = currentLevel - 1 - (25 * worldNumber);

        if (aux2 >= 25)
        {
            aux2 = Math.Abs(aux2 - (25 * (worldNumber + 1)));
        }

        // With aux2 = 4 this gives (5 * 14.4) - 50.4 = 21.6, stored as 21.
        inicialPotition = (int)((aux2 + 1) * 14.4 - 50.4); //-36-14.4-0.4 = -50.4;
        previousLevel = currentLevel;
        Vector3 worldRotation = world.transform.eulerAngles;
        int levelWorld = worldNumberReturn(currentLevel);

        // Runs as a coroutine: the background dims, the sprite is swapped, and it fades back in
        // while the rest of this method continues.
        StartCoroutine(changeBG(levelWorld, false));

        // Level 105 gives x = 1512 - 50.4 = 1461.6, with y and z kept from storePos.
        world.transform.eulerAngles = new Vector3((float)(fixRotation - 50.4f), storePos.y, storePos.z);
        rotAnterior = fixRotation;
        storePos = world.transform.eulerAngles;

        // The loop below walks bands of 25 levels, advancing the odd part number (parte) and even
        // part number (limit) each band until the band holding currentLevel is found. It ends only
        // through the break in that band.
        int potition = (worldNumber * 25) + 14;
        int parte = 1;
        int limit = 2;
        int cont = 25;
        int i = 1;
        int par = 1;
        string path = "", path2 = "";
        bool worldPassedTo3 = false;

        bool wasLastWorld = false;

        while (2 > 1)
        {
            // In the first band only, levels 15 to 25 use part 3 for world1 instead of part 1.
            if (currentLevel >= i && currentLevel <= cont)
            {
                if (par == 1)
                {
                    if (currentLevel >= (cont - 10) && currentLevel <= cont)
                    {
                        limit = 2;
                        parte = 3;
                    }
                }

                if (parte < 10)
                    path = "World0" + parte;
                else
                    path = "World" + parte;

                if (limit < 10)
                    path2 = "World0" + limit;
                else
                    path2 = "World" + limit;

                // Pose is saved before Destroy so the new instance takes the old one's place under
                // the same parent.
                WorldPos1 = world1.transform.localPosition;
                WorldRot1 = world1.transform.localRotation;

                GameObject.Destroy(world1);

                // wasLastWorld is set while advancing when currentLevel is within the last 11
                // levels (1040 to 1050), so world1 then becomes WorldEnd.
                if (wasLastWorld)
                {
                    world1 = Instantiate(Resources.Load("WorldEnd")) as GameObject;
                    wasLastWorld = false;
                }
                else
                {
                    world1 = Instantiate(Resources.Load(path)) as GameObject;
                }

                world1.transform.SetParent(world.transform);

                world1.transform.localPosition = WorldPos1;
                world1.transform.localRotation = WorldRot1;

                bandLoadLvl = false;


                WorldPos2 = world2.transform.localPosition;
                WorldRot2 = world2.transform.localRotation;

                GameObject.Destroy(world2);

                // worldPassedTo3 is only set for level 401, the first level after 16 bands, and
                // then world2 loads "World32".
                if (worldPassedTo3)
                {
                    world2 = Instantiate(Resources.Load("World" + NumerOfPlayableWorlds * 2)) as GameObject;
                    worldPassedTo3 = false;
                }
                else
                {
                    world2 = Instantiate(Resources.Load(path2)) as GameObject;
                }

                world2.transform.SetParent(world.transform);

                world2.transform.localPosition = WorldPos2;
                world2.transform.localRotation = WorldRot2;


                bandLoadLvl2 = false;

                break;
            }

            i = i + 25;
            cont = cont + 25;

            // Near the end of a band (its last seven levels) the odd part jumps to limit + 3.
            // Otherwise it advances by 2. Example: level 30 leaves band 1 with parte 3 and limit 4
            // and loads World03 and World04.
            if (currentLevel >= (cont - 6) && currentLevel <= cont)
            {
                parte = limit + 3;
            }
            else
            {
                parte = parte + 2;
            }

            // In the first four levels of a band the even part stays one below the odd part.
            // Example: level 27 gets parte 3 and limit 2, loading World03 and World02.
            if (currentLevel >= i && currentLevel <= (i + 3))
            {
                limit = parte - 1;
            }
            else
            {
                limit = limit + 2;
            }

            // After 16 bands the part numbering restarts at 1 and 2, so the part prefabs repeat
            // every 400 levels.
            if (par == NumerOfPlayableWorlds)
            {
                if (currentLevel == (25 * NumerOfPlayableWorlds) + 1)
                {
                    worldPassedTo3 = true;
                }
                par = 0;
                limit = 2;
                parte = 1;
            }
            if (currentLevel <= numLevels && currentLevel >= (numLevels - 10))
            {
                wasLastWorld = true;
            }
            par++;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Once clickRot has set rotationWorld, each frame adds deltaTime * scrollFactor to the
        // scrollbar.
        if (rotationWorld == true)
        {
            scrollVert.value = scrollVert.value + (Time.deltaTime * scrollFactor);
        }
    }

    public void clickRot()
    {
        rotationWorld = true;
    }

    /// <summary>
    /// Writes level numbers onto the 25 ring slots around currentLevel, with each level in slot
    /// (level - 1) mod 25. It changes currentLevel while counting and restores it from
    /// previousLevel, so previousLevel must equal the focused level.
    /// </summary>
    public void fillNumbers()
    {
        // Applies the same levelPlayed override as centerLevel, without its goLevel handling, and
        // recomputes worldNumber to match.
        if (PlayerPrefs.GetInt("levelPlayed") != 0)
        {
            if (SqlQuery.getMaxLevel() != PlayerPrefs.GetInt("levelPlayed"))
            {
                currentLevel = PlayerPrefs.GetInt("levelPlayed");
                previousLevel = currentLevel;
                worldNumber = worldNumberReturn(currentLevel);
            }
        }

        // Slot index of the focused level; level 30 in world 1 gives slot 4.
        int aux = currentLevel - 1 - (25 * worldNumber);

        if (aux >= 25)
        {
            aux = Math.Abs(aux - (25 * (worldNumber + 1)));
        }

        levelsFromWorld = botones.transform;

        int i = 0;


        // For low levels the ring is filled straight. Example: level 5 at slot 4 gives slots 4..24
        // the labels 5..25 and slots 3..0 the labels 4..1.
        if (currentLevel < 20)
        {
            for (i = aux; i < 25; i++)
            {
                Transform child = levelsFromWorld.GetChild(i);
                string txt = "" + currentLevel;
                child.GetChild(0).GetComponent<TextMesh>().text = txt;
                currentLevel++;
            }

            currentLevel = previousLevel;
            if (currentLevel >= 2)
            {
                for (int j = aux - 1; j >= 0; j--)
                {
                    Transform child = levelsFromWorld.GetChild(j);
                    currentLevel = currentLevel - 1;
                    child.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel);
                }
            }

        }
        else
        {
            // For level 20 and above, 13 slots are labelled upward from the focus and 13 downward,
            // both wrapping between 24 and 0. Example level 30: slots 4..16 get 30..42, then slots
            // 3..0 and 24..16 get 29..17. Slot 16 ends as 17, so the ring shows 17 to 41.
            currentLevel = previousLevel;
            int limit = aux + 12;
            for (i = 0; i <= 12; i++)
            {
                Transform child = levelsFromWorld.GetChild(aux);
                string txt = "" + currentLevel;
                child.GetChild(0).GetComponent<TextMesh>().text = txt;
                currentLevel++;
                if ((aux + 1) == 25)
                {
                    aux = 0;
                }
                else
                {
                    aux++;
                }
            }

            currentLevel = previousLevel;

            aux = currentLevel - 1 - (25 * worldNumber);

            if (aux >= 25)
            {
                aux = Math.Abs(aux - (25 * (worldNumber + 1)));
            }

            limit = aux + 12;

            for (i = 0; i <= 12; i++)
            {
                if ((aux - 1) == -1)
                {
                    aux = 24;
                }
                else
                {
                    aux--;
                }
                Transform child = levelsFromWorld.GetChild(aux);
                currentLevel = currentLevel - 1;
                child.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel);
            }

        }
    }

    /// <summary>
    /// Sets each slot's mesh, stars and portrait from its label, so labels must already parse as
    /// integers or int.Parse throws. The type flag is true for drag refreshes, which blocks the
    /// portrait move animation.
    /// </summary>
    public void changeIconStatus(bool type)
    {
        for (int i = 0; i <= 24; i++)
        {

            Transform child = levelsFromWorld.GetChild(i);

            int childCurrentLevel = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);

            // Places the difficulty sign on the first slot, in slot order 0..24, whose level is
            // above progress and is listed in DificultLevels. After that placement the flag stops
            // any later placement.
            if (childCurrentLevel > levelMaxPlayed  && alreadySelectedAHardLevel == false)
            {
                for (int j = 0; j < DificultLevels.Count; j++)
                {
                    if (childCurrentLevel == DificultLevels[j])
                    {
                        alreadySelectedAHardLevel = true;
                        difSingIndex = childCurrentLevel;

                        if (dificultySign != null)
                        {
                            dificultySign.transform.position = levelsFromWorld.GetChild(i).transform.position;
                        }
                     }


                }

            }
            

            // The next playable level gets the next mesh and the portrait; the portrait is only
            // shown when that level is within maxLevel.
            if (childCurrentLevel == (levelMaxPlayed + 1))
            {
                child.GetComponent<MeshFilter>().mesh = siguiente;
                int worldNumber = worldNumberReturn(currentLevel);
                int aux = currentLevel - 1 - (25 * worldNumber);
                portrait.GetComponent<MoveOnPath>().child = child;
                portrait.GetComponent<MoveOnPath>().setLevel(child.GetChild(0).GetComponent<TextMesh>().text);
                portrait.GetComponent<MoveOnPath>().setCurrent(i);
                if (childCurrentLevel <= maxLevel)
                {
                    portraitBand = true;
                }
                else
                {
                    portraitBand = false;
                }
                cleanStars(child);
                if (!portraitBand)
                {
                    portrait.SetActive(false);
                }
                else
                {
                    portrait.SetActive(true);
                }
                // The portrait only animates on the Start call, and only when the backflvl flag is
                // 1.
                if (PlayerPrefs.GetInt("backflvl") == 1 && !type)
                {
                    portrait.GetComponent<MoveOnPath>().movePortrait();
                }
                portraitPos = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);
            }
            else if (childCurrentLevel <= levelMaxPlayed)
            {


                child.GetComponent<MeshFilter>().mesh = desbloqueado;
                if (!portraitBand)
                {
                    portrait.SetActive(false);
                }
                fillStars(child);

            }
            else
            {
                if (!portraitBand)
                {
                    portrait.SetActive(false);
                }
                child.GetComponent<MeshFilter>().mesh = bloqueado;
                cleanStars(child);

            }
        }
        portraitBand = false;
    }

    IEnumerator waitAsecond()
    {
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Reads star counts for levels 1 up to the saved max in order, so list index k holds level k +
    /// 1.
    /// </summary>
    public void SaveStars()
    {

        for (int i = 1; i <= SqlQuery.getMaxLevel(); i++)
        {
            stars.Add(SqlQuery.getStars(i));
        }

    }

    /// <summary>
    /// Shows the saved star count for a completed slot; the slot's level must have an entry in the
    /// stars list.
    /// </summary>
    public void fillStars(Transform child)
    {

        int level = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);

        Transform c_stars = child.GetChild(1);

        int star = 0;

        // A label of 0 or below shows no stars instead of indexing the list.
        if (level > 0)
        {
            star = stars[level - 1];
        }
        else
        {
            star = 0;
        }



        Transform starlvl1 = c_stars.GetChild(0);
        Transform lvl1 = starlvl1.GetChild(0);

        Transform starlvl2 = c_stars.GetChild(1);
        Transform lvl2 = starlvl2.GetChild(0);


        Transform starlvl3 = c_stars.GetChild(2);
        Transform lvl3 = starlvl3.GetChild(0);

        // Three stars turn on all three fill objects. Two turn on the second and third, and one
        // turns on only the third. Values outside 0 to 3 leave the display unchanged. Each branch
        // calls SetActive only when the current state differs.
        if (star == 3)
        {
            if (!lvl1.gameObject.activeSelf || !lvl2.gameObject.activeSelf || !lvl3.gameObject.activeSelf)
            {
                lvl1.gameObject.SetActive(true);
                lvl2.gameObject.SetActive(true);
                lvl3.gameObject.SetActive(true);
            }
        }
        if (star == 2)
        {
            if (lvl1.gameObject.activeSelf || !lvl2.gameObject.activeSelf || !lvl3.gameObject.activeSelf)
            {
                lvl1.gameObject.SetActive(false);
                lvl2.gameObject.SetActive(true);
                lvl3.gameObject.SetActive(true);
            }
        }
        if (star == 1)
        {
            if (lvl1.gameObject.activeSelf || lvl2.gameObject.activeSelf || !lvl3.gameObject.activeSelf)
            {
                lvl1.gameObject.SetActive(false);
                lvl2.gameObject.SetActive(false);
                lvl3.gameObject.SetActive(true);
            }
        }
        if (star == 0)
        {
            if (lvl1.gameObject.activeSelf || lvl2.gameObject.activeSelf || lvl3.gameObject.activeSelf)
            {
                lvl1.gameObject.SetActive(false);
                lvl2.gameObject.SetActive(false);
                lvl3.gameObject.SetActive(false);
            }
        }


    }

    /// <summary>
    /// Turns off the fill object of all three star holders, as used for locked and next-level
    /// slots.
    /// </summary>
    public void cleanStars(Transform child)
    {
        Transform c_stars = child.GetChild(1);

        Transform star1 = c_stars.GetChild(0);
        Transform lvl1 = star1.GetChild(0);
        if (lvl1.gameObject.activeSelf)
        {
            lvl1.gameObject.SetActive(false);
        }

        star1 = c_stars.GetChild(1);
        lvl1 = star1.GetChild(0);
        if (lvl1.gameObject.activeSelf)
        {
            lvl1.gameObject.SetActive(false);
        }

        star1 = c_stars.GetChild(2);
        lvl1 = star1.GetChild(0);
        if (lvl1.gameObject.activeSelf)
        {
            lvl1.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Labels the slots from index currentLevel - 1 up to 24 with index + 1. The loop leaves i at
    /// 25, so slots 0 to currentLevel - 2 then get 26 upward. Example: currentLevel 5 gives slots
    /// 4..24 the labels 5..25 and slots 0..3 the labels 26..29. Indices stay in range only for
    /// currentLevel from 1 to 25.
    /// </summary>
    public void fillNumbers2()
    {
        levelsFromWorld = botones.transform;

        int i = 0;


        i = currentLevel - 1;

        for (i = currentLevel - 1; i < 25; i++)
        {
            Transform child = levelsFromWorld.GetChild(i);
            string txt = "" + (i + 1);
            child.GetChild(0).GetComponent<TextMesh>().text = txt;
        }
        if (currentLevel > 2)
        {
            for (int j = 0; j < currentLevel - 1; j++)
            {
                Transform child = levelsFromWorld.GetChild(j);
                child.GetChild(0).GetComponent<TextMesh>().text = "" + (i + j + 1);
            }
        }
    }

    /// <summary>
    /// Maps a level to its zero-based 25-level band: 1..25 gives 0, 26..50 gives 1, and 1050 gives
    /// 41. Only 43 bands are checked, so 0, negative levels and levels above 1075 all give 0.
    /// </summary>
    int worldNumberReturn(int currentLvl)
    {
        int value = 0;

        int limiteF = 26;

        int limiteI = 0;

        for (int i = 0; i < (NumerOfWorldsParts + 1); i++)
        {
            if (currentLvl > limiteI && currentLvl < limiteF)
            {
                value = i;
                break;
            }
            else
            {
                limiteI = limiteI + 25;
                limiteF = limiteF + 25;
            }
        }

        return value;
    }

    /// <summary>
    /// Splits (0, 360] into 25 steps of 14.4 and numbers them 4, 5, ... 25, then 1, 2, 3. Grade 20
    /// falls in the second step and gives 5. Zero, negative values and values above 360 give 3.
    /// limInf stays 0, so the first upper limit at or above the grade decides.
    /// </summary>
    public int returnLevelGrade(float grade)
    {

        int value = 4;

        float limSup = 14.4f;

        int limInf = 0;


        for (int i = 0; i < 25; i++)
        {
            if (grade > limInf && grade <= limSup)
            {

                return value;

            }
            else
            {
                limSup = limSup + 14.4f;
                if (value == 25)
                {
                    value = 0;
                }
                value = value + 1;
            }
        }

        return 3;
    }


    /// <summary>
    /// Offsets the parent's x rotation by the part's y rotation: y 0 gives 0, and y 180 gives -180
    /// when the part's x is between 0 and 90, otherwise -540. Any other y keeps the previous value
    /// of the grade field. Example: y 180, part x 30, world x 100 gives |-180 + 100| = 80.
    /// </summary>
    public float gradesFromEuler(GameObject worldEuler)
    {
        if (worldEuler.transform.localEulerAngles.y == 0)
        {
            grade = 0;
        }
        if (worldEuler.transform.localEulerAngles.y == 180)
        {
            if (worldEuler.transform.localEulerAngles.x > 0 && worldEuler.transform.localEulerAngles.x<90)
            {
                grade = -180;
            }
            else
            {
                grade = -540;
            }
        }

        return Math.Abs(grade + world.transform.localEulerAngles.x);
    }

    /// <summary>
    /// Steps the background alpha once per frame by that frame's deltaTime.
    /// </summary>
    IEnumerator FadeImage(bool fadeAway)
    {
        // fade from opaque to transparent
        if (fadeAway && backgroundRenderer != null)
        {
            // loop over 1 second backwards
            for (float i = 1; i >= .8; i -= Time.deltaTime)
            {
                backgroundRenderer.color = new Color(1, 1, 1, i);
                yield return null;
            }

        }
        // fade from transparent to opaque
        else if (backgroundRenderer != null)
        {
            // loop over 1 second
            for (float i = 0; i <= 1; i += Time.deltaTime)
            {
                backgroundRenderer.color = new Color(1, 1, 1, i);
                yield return null;

            }
        }
    }

    /// <summary>
    /// When acendente is true the next world's background is used. The fade-out is awaited before
    /// the sprite swap, but the fade-in is started without waiting.
    /// </summary>
    IEnumerator changeBG(int wordl, bool acendente)
    {

        int count = 0;
        if (acendente)
        {
            wordl++;
        }
        lastVisitedWorld = wordl;

        yield return StartCoroutine(FadeImage(true));

        // Only worlds 0 to 42 find a sprite; any other value leaves backImage as the previously
        // loaded sprite.
        while (count < NumerOfWorldsParts + 1)
        {
            if (count == wordl)
            {
                if (wordl < NumerOfPlayableWorlds)
                {
                    backImage = Resources.Load<Sprite>("Backgrounds/WB_" + BackGroundOder[wordl]);
                }
                else
                {
                    // For worlds 16 and above, count equals wordl, so the index is wordl mod 16;
                    // world 20 reads entry 4.
                    backImage = Resources.Load<Sprite>("Backgrounds/WB_" + BackGroundOder[wordl - (NumerOfPlayableWorlds * (count / NumerOfPlayableWorlds))]);
                }

                break;
            }
            count++;
        }

        if (backgroundRenderer != null)
        {
            backgroundRenderer.sprite = backImage;
            
            StartCoroutine(FadeImage(false));
        }

        TurnParticules(wordl);

        yield return null;
    }

    /// <summary>
    /// Drag handler. The scroll value sets the x rotation as value * 15120 - 36, with y and z
    /// zeroed. The level is value * 1050 rounded down. For example, scroll 0.1 gives rotation 1476
    /// and level 105. The scroll direction then picks relabelling and part swapping, and every
    /// tracker below runs on each call.
    /// </summary>
    public void movingY()
    {
        clickLock = true;

        if (bandRotateScroll)
        {
            Vector3 mouseScreenPosition = Input.mousePosition;

            float diference = mouseScreenPosition.y - (yPos);

            rot = diference * factor;

            float scrollBarValue = scrollVert.value;

            float fixRotation = scrollBarValue * maxSizeMap - 36;

            world.transform.eulerAngles = new Vector3(fixRotation, 0, 0);

            var dectectLevel = scrollBarValue * numLevels;

            int savelevel = (int)dectectLevel;

            // Upward scroll. Work is only done when the level changed and is below maxLevel.
            if (lastScrollPos < scrollVert.value)
            {
                bandLoadLvl = true;
                bandLoadLvl2 = true;
                currentLevel = savelevel;
                paraArriba = true;

                if (savelevel != previousLevel)
                {
                    if (savelevel < maxLevel)
                    {

                        int level = int.Parse(levelsFromWorld.GetChild(24).GetChild(0).GetComponent<TextMesh>().text);


                        worldNumber = worldNumberReturn(currentLevel);

                        int aux = currentLevel - 1 - (25 * worldNumber);

                        // Relabels four slots ahead with currentLevel + 3 to + 6, wrapping past
                        // slot 24. Example: level 30 (slot 4) writes 33..36 into slots 7..10. From
                        // slot 22, the first write goes to slot 22 + 3 - 25 = 0.
                        if (currentLevel > 2)
                        {
                            int limit = 4, cont = 3;
                            for (int i = 0; i < limit; i++)
                            {
                                if ((aux + cont) < 25)
                                {
                                    Transform child = levelsFromWorld.GetChild(aux + cont);
                                    child.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel + cont);
                                }
                                else
                                {
                                    aux = aux + cont - 25;
                                    Transform child = levelsFromWorld.GetChild(aux);
                                    child.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel + cont);
                                }

                                aux = currentLevel - 1 - (25 * worldNumber);
                                cont++;

                            }
                            changeIconStatus(true);
                        }

                        int grade = (int)gradesFromEuler(world);

                        int potition = (worldNumber * 25) + 15;

                        // Guard: three levels of headroom below 1050 and a world below 42 before
                        // any part is swapped.
                        if ((currentLevel + 3) <= maxLevel && worldNumber < maxWorlds)
                        {
                            int times = (int)fixRotation / 360;

                            int part2 = times * 360;
                            float step = fixRotation - part2;
                            int w1Limit1 = 240, w1Limit2 = 190;
                            int w2Limit1 = 390, w2Limit2 = 340;
                            string path = "", path2 = "";
                            int i = 1;
                            bool worldPassedTo1 = false;
                            int parte = 3;
                            int limit = 4;

                            // Walks rotation windows 362 apart: world1 windows start at (140, 190)
                            // and world2 windows at (340, 390). A hit swaps that part and stops.
                            // Parts start at 3 and 4 and rise by 2 per window. For example,
                            // rotation 160 loads World03 into world1, 360 loads World04 into
                            // world2, and 520 loads World05. Rotations between windows swap
                            // nothing here, and WorldCheck corrects the parts afterwards.
                            while (i <= NumerOfWorldsParts + 1)
                            {


                                if (fixRotation > (w1Limit2 - 50)  && fixRotation < (w1Limit1 - 50))
                                {
                                    if (parte < 10)
                                        path = "World0" + parte;
                                    else
                                        path = "World" + parte;

                                    WorldPos1 = world1.transform.localPosition;
                                    WorldRot1 = world1.transform.localRotation;

                                    GameObject.Destroy(world1);

                                    if (worldPassedTo1)
                                    {
                                        world1 = Instantiate(Resources.Load("WorldEnd")) as GameObject;
                                        worldPassedTo1 = false;
                                    }
                                    else
                                    {
                                        world1 = Instantiate(Resources.Load(path)) as GameObject;

                                    }

                                    world1.transform.SetParent(world.transform);

                                    world1.transform.localPosition = WorldPos1;
                                    world1.transform.localRotation = WorldRot1;

                                    bandLoadLvl = false;

                                    break;
                                }
                                else if (fixRotation > w2Limit2 && fixRotation < w2Limit1)
                                {
                                    if (limit < 10)
                                        path2 = "World0" + limit;
                                    else
                                        path2 = "World" + limit;

                                    WorldSpawn(false, path2);
                                    bandLoadLvl2 = false;

                                    break;
                                }
                                else
                                {
                                    w1Limit2 = w1Limit1 + 312;
                                    w1Limit1 = w1Limit2 + 50;
                                    w2Limit2 = w2Limit1 + 312;
                                    w2Limit1 = w2Limit2 + 50;

                                    // Every 16 windows the numbering is reset just before the
                                    // increment, so the next window uses parts 3 and 4 again.
                                    if ((i % NumerOfPlayableWorlds) == 0)
                                    {
                                        parte = 1;
                                        limit = 2;
                                    }
                                    parte = parte + 2;
                                    limit = limit + 2;
                                }



                                // From the 42nd window onward, a world1 hit loads WorldEnd instead
                                // of a numbered part.
                                if (i == NumerOfWorldsParts - 1)
                                {
                                    worldPassedTo1 = true;
                                }


                                i++;

                            }
                        }
                    }

                }

            }
            else
            {
                // Downward scroll, which also covers an unchanged scroll value. An unchanged level
                // skips everything in this branch.
                bandLoadLvl3 = true;
                bandLoadLvl4 = true;
                paraArriba = false;
                currentLevel = savelevel;

                worldNumber = worldNumberReturn(currentLevel);


                if (currentLevel != previousLevel)
                {
                    // Writes the reached level into its slot and the level below into the previous
                    // slot, wrapping from slot 0 to 24. Example: level 27 (slot 1) writes 27 into
                    // slot 1 and 26 into slot 0. An index of -1 is clamped to 0.
                    if (currentLevel>0) { 
                        int level = int.Parse(levelsFromWorld.GetChild(24).GetChild(0).GetComponent<TextMesh>().text);
                        int aux = currentLevel - 1 - (25 * worldNumber);

                        if (aux == -1)
                        {
                            aux = 0;
                        }

                        Transform child;
                        if ((aux + 1) == 25)
                        {
                            child = levelsFromWorld.GetChild(0);
                        }
                        else
                        {
                            child = levelsFromWorld.GetChild(aux + 1);
                        }


                        int savecurrentlevel = savelevel;
                        Transform w1 = levelsFromWorld.GetChild(aux);
                        w1.GetChild(0).GetComponent<TextMesh>().text = "" + savecurrentlevel;

                        Transform w2;
                        if ((aux - 1) < 0)
                        {
                            w2 = levelsFromWorld.GetChild(24);
                        }
                        else
                        {
                            w2 = levelsFromWorld.GetChild(aux - 1);
                        }

                        w2.GetChild(0).GetComponent<TextMesh>().text = "" + (savecurrentlevel - 1);
                    }
                    changeIconStatus(true);
                    int potition = (worldNumber * 25) + 14;



                    int grade = (int)gradesFromEuler(world);
                    
                    // Parts are only swapped from level 4 upward.
                    if ((currentLevel - 3) > 0)
                    {
                        int w1Limite1 = 210, w2Limit1 = 160;
                        int w2Limit2 = 360, w1Limite2 = 310;
                        string path = "", path2 = "";
                        int i = 1;

                        int parte = 1;
                        int limit = 2;

                        // Same window walk as the upward branch, but shifted down by 30: world1
                        // from (110, 160) and world2 from (310, 360), 362 apart. Parts start at 1
                        // and 2. Here the reset to 1 and 2 comes after the increment, so the 17th
                        // window uses World01 and World02.
                        while (i <= NumerOfWorldsParts + 1)
                        {

                            if (fixRotation > (w2Limit1 - 50) && fixRotation < (w1Limite1 - 50))
                            {
                                if (parte < 10)
                                    path = "World0" + parte;
                                else
                                    path = "World" + parte;

                                WorldSpawn(true, path);

                                bandLoadLvl = false;
                                break;
                            }
                            else if (fixRotation > w1Limite2 && fixRotation < w2Limit2)
                            {
                                if (limit < 10)
                                    path2 = "World0" + limit;
                                else
                                    path2 = "World" + limit;

                                WorldSpawn(false, path2);
                                bandLoadLvl2 = false;
                                break;
                            }
                            else
                            {
                                w2Limit1 = w1Limite1 + 312;
                                w1Limite1 = w2Limit1 + 50;
                                w1Limite2 = w2Limit2 + 312;
                                w2Limit2 = w1Limite2 + 50;

                                parte = parte + 2;
                                limit = limit + 2;

                                if ((i % NumerOfPlayableWorlds) == 0)
                                {
                                    parte = 1;
                                    limit = 2;
                                }
                            }
                            i++;
                        }
                    }
                }
            }

            // These trackers run on every drag call, whether or not the level changed. The values
            // stored afterwards are what the next call compares against for direction and level
            // change.
            FixBackground(savelevel);

            WorldCheck(fixRotation);

            GiftCheck(savelevel);

            ScreenshootCheck(currentLevel);

            DificultySingCheck(savelevel);

            NextWorldBaner(currentLevel);

            fixFirstWorldNumbers(savelevel);

            lastScrollPos = scrollVert.value;
            previousLevel = savelevel;
            rotAnterior = fixRotation;
        }
        else
        {
            bandRotateScroll = true;

        }

    }

    public void deten()
    {

        move = false;

    }

    /// <summary>
    /// Opens the level window for a level given as a string. decenaSum is 1, so the level is just
    /// the parsed number. Convert.ToInt32 throws on non-numeric text. Unlike loadLevel, it uses the
    /// stored levelMaxPlayed, plays no sound, sets no difficulty sign, requests no leaderboard, and
    /// checks power-ups on child 3.
    /// </summary>
    public void loadLevelFromOut(string childNumber)
    {


        int decenaSum = 1;

        int ChildNumberLevel = Convert.ToInt32(childNumber);


        int finalLevelNUmber = 0;

        // Comparando numero de fim de nivel (?X?)
        if (decenaSum == 1)
        {
            finalLevelNUmber = ChildNumberLevel;
        }
        else
        {
            finalLevelNUmber = (decenaSum * 10) + ChildNumberLevel;
        }

        if (finalLevelNUmber <= (levelMaxPlayed + 1) && finalLevelNUmber <= maxLevel)
        {
            tittleLevelReq.text = GameControll.instance.dataBase.getGUI_Text("nivel") + " " + finalLevelNUmber;
            lvlReqWin.GetComponent<WindowAnimation>().ShowWindow();
            SetConditions sc = lvlReqWin.GetComponent<SetConditions>();
            sc.set();
            lvlReqWin.transform.GetChild(3).GetComponent<PowerUpActivation>().checkActivations();

            int stars = SqlQuery.getStars(finalLevelNUmber);
            sc.setStars(stars);
            btnLvlReq.GetComponent<LoadLevel>().SetLevel();

        }
    }

    /// <summary>
    /// Tap target for a level button. It re-reads progress from SqlQuery first, so a level finished
    /// since Start counts. Only levels up to progress + 1 and up to 1050 open the window.
    /// </summary>
    public void loadLevel(string childNumber)
    {
        int decenaSum = 1;

        int ChildNumberLevel = Convert.ToInt32(childNumber);


        int finalLevelNUmber = 0;

        // Comparando numero de fim de nivel (?X?)
        if (decenaSum == 1)
        {
            finalLevelNUmber = ChildNumberLevel;
        }
        else
        {
            finalLevelNUmber = (decenaSum * 10) + ChildNumberLevel;
        }

        levelMaxPlayed = SqlQuery.getMaxLevel();

        if (finalLevelNUmber <= (levelMaxPlayed + 1) && finalLevelNUmber <= maxLevel)
        {
            tittleLevelReq.text = GameControll.instance.dataBase.getGUI_Text("nivel") + " " + finalLevelNUmber;

            SoundManager.GetComponent<MapSoundManager>().movingWindow();

            WindowAnimation windows = lvlReqWin.GetComponent<WindowAnimation>();


            windows.ShowWindow();

            SetConditions sc = lvlReqWin.GetComponent<SetConditions>();

            sc.set();

            // The difficulty sign shows in the window only for the level chosen in
            // changeIconStatus.
            sc.setDificultySign(finalLevelNUmber == difSingIndex);

            sc.set();

            // Power-up activations are checked unless the TutorialBoost flag is 1.
            if (!(PlayerPrefs.GetInt("TutorialBoost") == 1))
            {
                lvlReqWin.transform.GetChild(4).GetComponent<PowerUpActivation>().checkActivations();
            }

            int stars = SqlQuery.getStars(finalLevelNUmber);
            sc.setStars(stars);

            btnLvlReq.GetComponent<LoadLevel>().SetLevel();

            if (PlayFabLeaderboards._instance != null)
            {
                // The leaderboard request is delayed by the window's duration minus its fade-in
                // time.
                PlayFabLeaderboards._instance.GetLeaderboards(finalLevelNUmber, windows.Duration- windows.FadeInDuration);
            }
        }
    }


    public void unlockAll()
    {
        SqlQuery.insertLevel(100, 3, 1, 1, 100);
    }

    /// <summary>
    /// Records the press height that movingY subtracts from the current mouse y.
    /// </summary>
    public void OneClickDown()
    {
        Vector3 posMouse = Input.mousePosition;
        

        yPos = posMouse.y;

    }

    public void ClickDown2()
    {
        clickLock = false;
    }

    /// <summary>
    /// Tap handler. It only raycasts when no drag has happened since the press; otherwise this
    /// click just clears the lock. The signal check and the name checks are independent, so one hit
    /// object can match both.
    /// </summary>
    public void ClickDown()
    {

        if (clickLock == false)
        {

            RaycastHit hit;
            hit = new RaycastHit();

            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {

                if (hit.transform.gameObject.GetComponent<LastWorldSignal>() != null)
                {
                    // The last-world signal opens the endless window with its power-up items when
                    // the DLC is active, otherwise the DLC window.
                    if (hit.transform.gameObject.GetComponent<LastWorldSignal>().isDlcActive)
                    {
                        endlessWindowController.ShowWindow();
                        endlessPowerUpController.loadItems();
                    }
                    else
                    {
                        dlcWindowController.MapToDlc();
                    }
                }

                if (hit.transform.gameObject.name.Contains("WoolyBlast_Button"))
                {

                    string objectName = hit.transform.gameObject.name;
                    // The button's own label is the level number, so the level that opens depends
                    // on the labels fillNumbers and movingY wrote.
                    string num = hit.transform.GetChild(0).GetComponent<TextMesh>().text;

                    loadLevel(num);
                }
                else if (hit.transform.gameObject.name.Contains("eGGameObject"))
                {
                    // The counter is never reset here, so only the tenth hit loads scene "s";
                    // later hits do nothing.
                    contEgg++;

                    if (contEgg == 10)
                    {
                        SceneManager.LoadScene("s");
                    }

                }
            }
        }
        else
        {
            clickLock = false;
        }


    }

    /// <summary>
    /// Loads the parts that belong to the current worldNumber. For band cont, world1 should hold
    /// odd part 2 * (cont mod 16) + 1 and world2 even part 2 * (cont mod 16) + 2; world 20 maps to
    /// World09 and World10. The rotation thresholds start at 190 and 240 and grow by 362 per band.
    /// </summary>
    void WorldCheck(float grade)
    {
        int radious = 1;
        int radiousPart = 2;
        int cont = 0;

        int par = 240;
        int impar = 190;
        for (cont = 0; cont <= (NumerOfWorldsParts - 1); cont++)
        {
            // The reset to -1 and 0 is followed by the +2 below, so every 16th band starts again
            // at parts 1 and 2.
            if (cont % NumerOfPlayableWorlds == 0)
            {
                radious = -1;
                radiousPart = 0;
            }


            radious = radious + 2;
            radiousPart = radiousPart + 2;

            if (cont == worldNumber)
            {
                string path;
                string path2;

                string nameWR2 = world2.gameObject.name;

                // Characters 5 and 6 of a name such as "World07(Clone)" give 7. Every world2 load
                // in this class uses a World name with two digits, so this parse runs before any
                // WorldEnd check.
                string world2Part = nameWR2.Substring(5, 2);

                int world2Int = Convert.ToInt32(world2Part);

                if (world1.gameObject.name != "WorldEnd(Clone)")
                {
                    string nameWR1 = world1.gameObject.name;

                    string world1Part = nameWR1.Substring(5, 2);

                    int world1Int = Convert.ToInt32(world1Part);

                    if (world1Int != radious)
                    {
                        // Keeps world1 when it already holds the next odd part and the rotation is
                        // more than impar - 100. For band 0 that means World03 stays above 90. It
                        // also keeps part 1 when radiousPart is 32.
                        if (world1Int != radiousPart + 1 || grade <= impar - 100)
                        {

                            if (radiousPart != (NumerOfWorldsParts - worldRepeatControl) || world1Int != 1)
                            {
                                if (radious < 10)
                                    path = "World0" + radious;
                                else
                                    path = "World" + radious;

                                WorldSpawn(true, path);
                            }

                        }
                    }

                    if (world2Int != radiousPart)
                    {
                        // Keeps world2 when it still holds the previous even part and the rotation
                        // is more than par - 300; otherwise it reloads the band's even part.
                        if (world2Int != (radious - 1) || grade <= par - 300)
                        {

                            if (radiousPart < 10)
                                path2 = "World0" + radiousPart;
                            else
                                path2 = "World" + radiousPart;

                            WorldSpawn(false, path2);

                        }

                    }

                }
                else if (world1.gameObject.name == "WorldEnd(Clone)")
                {
                    // Leaving WorldEnd reloads both parts for the band, except on band 41 while
                    // the rotation is at least impar - 100.
                    if (worldNumber != (NumerOfWorldsParts - 1) || grade < impar - 100)
                    {

                        string pathW1 = string.Empty, pathW2 = string.Empty;

                        if (radious < 10)
                            pathW1 = "World0" + radious;
                        else
                            pathW1 = "World" + radious;

                        if (radiousPart < 10)
                            pathW2 = "World0" + radiousPart;
                        else
                            pathW2 = "World" + radiousPart;


                        WorldSpawn(true, pathW1);
                        WorldSpawn(false, pathW2);

                    }

                    nameWR2 = world2.gameObject.name;

                    string lastpartWorld = "World" + lastWorldPart;

                    // While WorldEnd stays on the last band, world2 is set to World20 if it is not
                    // already.
                    if (world1.gameObject.name == "WorldEnd(Clone)" && worldNumber == NumerOfWorldsParts - 1 && nameWR2 != lastpartWorld + "(Clone)")
                    {
                        path = "World" + lastWorldPart;
                        WorldSpawn(false, path);
                    }
                }
            }

            // Thresholds for the next band: 190 and 240 become 552 and 602, and so on.
            impar = par + 312;
            par = impar + 50;


        }
    }

    /// <summary>
    /// Replaces one part with the named prefab at the old part's local pose under `world`.
    /// Object.Destroy takes effect at the end of the frame, so old and new objects briefly coexist.
    /// </summary>
    void WorldSpawn(bool isIFirtsWorld, string level)
    {
        if (isIFirtsWorld)
        {
            WorldPos1 = world1.transform.localPosition;
            WorldRot1 = world1.transform.localRotation;

            GameObject.Destroy(world1);
            world1 = Instantiate(Resources.Load(level)) as GameObject;
            world1.transform.SetParent(world.transform);
            world1.transform.localPosition = WorldPos1;
            world1.transform.localRotation = WorldRot1;

        }
        else
        {
            WorldPos2 = world2.transform.localPosition;
            WorldRot2 = world2.transform.localRotation;


            GameObject.Destroy(world2);
            world2 = Instantiate(Resources.Load(level)) as GameObject;
            world2.transform.SetParent(world.transform);
            world2.transform.localPosition = WorldPos2;
            world2.transform.localRotation = WorldRot2;

        }
    }

    /// <summary>
    /// Turns every particle object off, then turns on the one for the given world mod 16. Worlds
    /// outside 0 to 41 leave all of them off.
    /// </summary>
    void TurnParticules(int world)
    {
        int i = 0;

        for(int j = 0; j < WorldParticules.Count; j++)
        {
            if (WorldParticules[j] != null)
            {
                WorldParticules[j].SetActive(false);
            }
        }

        for (i = 0; i < NumerOfWorldsParts; i++)
        {
            if (i == world)
            {
                if (world < NumerOfPlayableWorlds)
                {
                    if (WorldParticules[world] != null)
                    {
                        WorldParticules[world].SetActive(true);
                    }
                    break;
                }
                else
                {
                    if (WorldParticules[world - (NumerOfPlayableWorlds * (i / NumerOfPlayableWorlds))] != null)
                    {
                        WorldParticules[world - (NumerOfPlayableWorlds * (i / NumerOfPlayableWorlds))].SetActive(true);
                     }
                    break;
                }

            }

        }

    }

    /// <summary>
    /// On reaching level 20 or below, relabels the ring 1 to 25 once. The latch clears only above
    /// 21, so level 21 changes nothing either way.
    /// </summary>
    void fixFirstWorldNumbers(int level)
    {


        if (level < 21 && numbersChecked == false)
        {

            for (int i = 0; i < 25; i++)
            {
                levelsFromWorld.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = "" + (i + 1);
            }

            numbersChecked = true;
        }

        if (level > 21 && numbersChecked == true)
        {
            numbersChecked = false;
        }

    }

    /// <summary>
    /// Later checks override earlier ones in the same call. The gift hides for worlds below
    /// LastWorldGift and shows from that world on past LastCompletedLevel. It also hides when
    /// progress is exactly the current world's last level and the view is below LastCompletedLevel.
    /// </summary>
    void GiftCheck(int level)
    {
        int currentWorld = worldNumberReturn(level);

        if (GiftMarker != null)
        {
            if (currentWorld < PlayerPrefs.GetInt("LastWorldGift"))
            {
                GiftMarker.GetComponent<GiftBoxController>().hideGift();
            }
            if (currentWorld >= PlayerPrefs.GetInt("LastWorldGift") && level > PlayerPrefs.GetInt("LastCompletedLevel"))
            {
                GiftMarker.GetComponent<GiftBoxController>().showGift();
            }


            if (levelMaxPlayed == ((currentWorld + 1) * 25) && level < PlayerPrefs.GetInt("LastCompletedLevel"))
            {
                GiftMarker.GetComponent<GiftBoxController>().hideGift();
            }

        }



        // Adds level < 25 to the Start rule, so the first gift also hides once the view scrolls
        // past the first band.
        if (PlayerPrefs.GetInt("FirstWorldReward") == 0 && levelMaxPlayed <= 12 && level < 25)
        {
            FirstGiftInMap.SetActive(true);
        }
        else
        {
            FirstGiftInMap.SetActive(false);
        }

    }

    /// <summary>
    /// Works only on worlds at or past LastWorldGift, at or past LastCompletedLevel, and while the
    /// vertical scroll speed is under 1000. The banner plays in for levels from 10 before a band's
    /// end up to 3 before it; for world 1 that is 40 to 47. It plays out below 40 or at exactly 48.
    /// </summary>
    void NextWorldBaner(int level)
    {
        int currentWorld = worldNumberReturn(level);

        if (currentWorld >= PlayerPrefs.GetInt("LastWorldGift") && level >= PlayerPrefs.GetInt("LastCompletedLevel"))
        {
            if (gameObject.GetComponent<ScrollRect>().velocity.y < 1000f && gameObject.GetComponent<ScrollRect>().velocity.y > -1000f)
            {
                if (level >= ((currentWorld + 1) * 25 - 10) && level < ((currentWorld + 1) * 25) - 2)
                {

                    AlreadyPlayEntryAnimation = true;

                    if (currentWorld >= NumerOfPlayableWorlds)
                    {
                        currentWorld -= NumerOfPlayableWorlds * (currentWorld / NumerOfPlayableWorlds);
                    }


                    if (currentWorld == NumerOfPlayableWorlds - 1)
                    {
                        if (currentWorld == NumerOfPlayableWorlds - 1)
                        {
                            if (BannerController.canPlayIn)
                            {
                                bcSingRigth.SetSkin(currentWorld);
                                bcSingLeft.SetSkin(currentWorld);
                            }
                        }
                        else
                        {
                            if (BannerController.canPlayIn)
                            {
                                bcSingRigth.SetSkin(0);
                                bcSingLeft.SetSkin(0);
                            }
                        }
                        BannerController.PlayIn(0);
                    }
                    else
                    {
                        if (BannerController.canPlayIn)
                        {
                            bcSingRigth.SetSkin(currentWorld);
                            bcSingLeft.SetSkin(currentWorld);
                        }
                        BannerController.PlayIn(currentWorld + 1);
                    }
                }

                if (level< ((currentWorld + 1) * 25) - 10 || level == ((currentWorld + 1) * 25) - 2)
                {
                    AlreadyPlayEntryAnimation = false;

                    BannerController.PlayOut();
                }
            }
        }
        else if(currentWorld < PlayerPrefs.GetInt("LastWorldGift") ||  (gameObject.GetComponent<ScrollRect>().velocity.y > 500f || gameObject.GetComponent<ScrollRect>().velocity.y < -500f))
        {
            BannerController.PlayOut();

        }
    }

    /// <summary>
    /// Looks two levels ahead, so level 24 already requests world 1's background, since level 26 is
    /// in band 1. Both directions use the same rule. Particles switch here at once, while changeBG
    /// swaps the sprite only after its fade-out.
    /// </summary>
    void FixBackground(int cur)
    {
        if (paraArriba)
        {
            int Newworld = worldNumberReturn(cur + 2);
            if (Newworld != lastVisitedWorld)
            {
                StartCoroutine(changeBG(Newworld, false));

                TurnParticules(Newworld);


                lastVisitedWorld = Newworld;
            }
        }
        else
        {
            int Newworld = worldNumberReturn(cur + 2);
            if (Newworld != lastVisitedWorld)
            {
                StartCoroutine(changeBG(Newworld, false));

                TurnParticules(Newworld);

                lastVisitedWorld = Newworld;
            }
        }
    }

    /// <summary>
    /// Applies the Start screenshot rules to the world being viewed instead of the last opened
    /// level's world.
    /// </summary>
    public void ScreenshootCheck(int level)
    {
        int currentWorld = worldNumberReturn(level);


        int lastWorldPlayed = worldNumberReturn(levelMaxPlayed);

        if (levelMaxPlayed < screenshotUnlockLevel)
        {
            SceenshotButton.StartLockButton();
        }
        if (levelMaxPlayed < screenshotUnlockLevel && lastWorldPlayed < currentWorld)
        {
            SceenshotButton.StartLockButton();
        }
        if (levelMaxPlayed >= screenshotUnlockLevel && lastWorldPlayed < currentWorld)
        {
            SceenshotButton.LockButton();
        }

        if (levelMaxPlayed >= screenshotUnlockLevel && lastWorldPlayed >= currentWorld)
        {
            SceenshotButton.UnlockButton();
        }
    }

    /// <summary>
    /// Shows the sign within 10 levels of the chosen hard level. With none chosen the index is 0,
    /// so levels up to 10 show it.
    /// </summary>
    public void DificultySingCheck(int level)
    {

        if (dificultySign != null)
        {
            if (level >= (difSingIndex - 10) && level <= (difSingIndex + 10))
            {
                dificultySign.SetActive(true);
            }
            else
            {
                dificultySign.SetActive(false);
            }
        }
    }


    /// <summary>
    /// On extra-large devices, level 1 or below hides all three bottom objects. Otherwise the bar
    /// and image show. BottomPanelIphone is turned on only on extra-large devices and otherwise
    /// left as it was.
    /// </summary>
    public void BotombarCheck(int level)
    {
        if (level <= 1 && GameControll.instance.extraLargeDevice)
        {
            BottomBarObject.SetActive(false);
            BottomBarImage.SetActive(false);
            BottomPanelIphone.SetActive(false);
        }
        else
        {
            BottomBarObject.SetActive(true);
            BottomBarImage.SetActive(true);
            if (GameControll.instance.extraLargeDevice)
            {
                BottomPanelIphone.SetActive(true);
            }
        }
    }

}
