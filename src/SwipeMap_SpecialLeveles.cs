/*
 * Runs a rotating level-select map for the DLC levels: the vertical scrollbar value becomes the x
 * rotation of the world object, and a fixed ring of 25 button children under botones is relabeled
 * with level numbers as it turns. Start reads progress from SqlQuery and PlayerPrefs, caches star
 * counts, then calls centerLevel, fillNumbers and changeIconStatus in that order, because
 * changeIconStatus parses the labels fillNumbers writes and reads the star list SaveStars builds.
 * Two child models, world1 and world2, are loaded from Resources by name and swapped in place as
 * the rotation angle enters set windows. Drags go through movingY, which sets clickLock so the
 * ClickDown that ends the drag is not taken as a tap; taps raycast to a button and open the level
 * request window through loadLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwipeMap_SpecialLeveles : MonoBehaviour
{
    private float xPos;
    private float yPos;
    private int contEgg;
    private float rot;
    /// <summary>
    /// Only read by Start, where 1 and 1 + 1 build the first two resource names, World_DLC_01 and
    /// World_DLC_02.
    /// </summary>
    private int currentWorld = 1;
    /// <summary>
    /// Scales the pointer's vertical travel since OneClickDown into rot inside movingY; 50 pixels
    /// times 0.1 gives 5.
    /// </summary>
    public float factor = 0.1f;
    private float speed;
    private Vector3 storePos;

    private double auxDato = 1;
    private int maxWorlds = 1;
    /// <summary>
    /// maxLevel, numLevels and maxSizeMap set the map scale: 360 degrees over 25 levels is 14.4
    /// degrees per level, the step used by centerLevel and returnLevelGrade. maxLevel also caps
    /// which levels loadLevel, loadLevelFromOut and changeIconStatus treat as playable.
    /// </summary>
    private int maxLevel = 25;
    private float maxSizeMap = 360;
    private int numLevels = 25;

    public Scrollbar scrollVert;
    public GameObject world, pos1, botones, SoundManager;
    /// <summary>
    /// world1 and world2 are the two swappable models under world. WorldCheck parses their instance
    /// names, so they must come from instantiating World_DLC_NN or WorldEnd_DLC resources.
    /// </summary>
    private GameObject world1, world2, Tope1, Tope2;
    public GameObject closeTab;
    public Camera cam;

    private float rotAnterior;
    private float rotActual;
    private int initialLevel, previousWorld;
    private bool band;

    /// <summary>
    /// Set by centerLevel to the current level's angle minus 50.4 degrees, truncated; level 10
    /// gives 10 * 14.4 - 50.4 = 93.6, stored as 93.
    /// </summary>
    private int inicialPotition = 55;

    private int pos;
    private int grade;
    private int cont;
    private bool rotationWorld;
    /// <summary>
    /// Starts as the highest stored level and is then moved by centerLevel and movingY; fillNumbers
    /// walks it up and down while labeling and restores it from previousLevel, so the two must
    /// match when fillNumbers starts.
    /// </summary>
    public int currentLevel = 1;

    // control de nivel levantado
    private bool clickLock;
    private int numLevel;

    public bool move = true;
    /// <summary>
    /// Transform holding the 25 level buttons; it stays null until fillNumbers or fillNumbers2
    /// assigns it, so changeIconStatus, movingY and fixFirstWorldNumbers need one of those to have
    /// run first.
    /// </summary>
    private Transform levelsFromWorld;

    private bool moveUp = true;
    private bool moveDown = false;

    public Text tittleLevelReq;
    public GameObject lvlReqWin;
    public GameObject btnLvlReq;

    public Mesh bloqueado;
    public Mesh desbloqueado;
    public Mesh siguiente;
    public Mesh bonus;

    private int worldNumber;
    private int levelMaxPlayed;
    /// <summary>
    /// Level last handled by the map; movingY compares the new scroll level against it to decide
    /// whether to relabel.
    /// </summary>
    private int previousLevel;

    public GameObject portrait;

    private int portraitPos;
    /// <summary>
    /// Set true in changeIconStatus when the next playable button is found within maxLevel, so
    /// later buttons in the same pass stop hiding the portrait; cleared at the end of each pass.
    /// </summary>
    private bool portraitBand;

    private Vector3 initialRotation;

    /// <summary>
    /// False until the first movingY call, which only arms it; drags turn the map from the second
    /// call on.
    /// </summary>
    private bool bandRotateScroll = false;
    /// <summary>
    /// Scroll value at the end of the last movingY pass; a larger current value means the map is
    /// turning toward higher levels.
    /// </summary>
    private float lastScrollPos;

    private bool bandLoadLvl = true;
    private bool bandLoadLvl2 = true;
    private bool bandLoadLvl3 = true;
    private bool bandLoadLvl4 = true;

    private int lastLevelPlayed;

    private List<string> niveles = new List<string>();
    private Dictionary<int, int> levels = new Dictionary<int, int>();

    private bool IsItTheNextWorldTop;
    private int WorldBackgroundTop;
    private bool IsItTheNextWorldBottom;
    private int WorldBackgroundBottom;
    private float DecendingGrades;

    public Image backgroundRenderer;
    private bool AlreadyPlayEntryAnimation = false;
    private Sprite backImage;
    private int lastVisitedWorld;
    public GameObject GiftMarker;

    /// <summary>
    /// Scratch copies of a model's local position and rotation, taken just before it is destroyed
    /// and reapplied to its replacement so a swap does not shift the map.
    /// </summary>
    private Vector3 WorldPos1;
    private Quaternion WorldRot1;
    private Vector3 WorldPos2;
    private Quaternion WorldRot2;

    /// <summary>
    /// Subtracted from the scroll angle in movingY: 36 degrees is 2.5 level steps of 14.4, so
    /// scroll value 0.5 turns the world to 180 - 36 = 144 degrees.
    /// </summary>
    private int ValueFactor = 36;

    // control de fondos cada 25 lvls.
    private int[] BackGroundOder = new int[] { 0, 0, 1, 0, 0, 2, 3, 4, 5, 6, 7, 8, 9, 0, 10, 11 };
    /// <summary>
    /// Period after which numbering wraps: changeBG reduces world indexes by multiples of 16, the
    /// length of BackGroundOder, and the model-number loops in centerLevel, movingY and WorldCheck
    /// restart every 16 steps.
    /// </summary>
    private int NumerOfPlayableWorlds = 16;
    /// <summary>
    /// Number of 25-level blocks walked by worldNumberReturn, WorldCheck, changeBG and the movingY
    /// swap loops; at 1, each of them checks only the first block.
    /// </summary>
    private int NumerOfWorldsParts = 1;
    /// <summary>
    /// Two-digit suffix of the model WorldCheck puts in the second slot while the first slot holds
    /// WorldEnd_DLC on the last block.
    /// </summary>
    private string lastWorldPart = "02";
    /// <summary>
    /// WorldCheck skips respawning the first slot when aux2 equals NumerOfWorldsParts minus this
    /// value while that slot holds world 1; with the current values that difference is -31.
    /// </summary>
    private int worldRepeatControl = 32;

    /// <summary>
    /// Scroll increase per second while auto-rotation is on; starting from 0, the bar reaches 1
    /// after about 1 / 0.0085, roughly 118 seconds.
    /// </summary>
    private float scrollFactor = 0.0085f;
    private bool paraArriba = true;
    /// <summary>
    /// Star count per level, where entry n - 1 belongs to level n; filled by SaveStars and read by
    /// fillStars.
    /// </summary>
    private List<int> stars = new List<int>();

    // Use this for initialization
    void Start()
    {
        GameControll.instance.dlcMap = true;


        speed = 1;
        // Keeps the world's starting Euler angles; centerLevel reuses their y and z so that
        // centering changes only x.
        storePos = world.transform.eulerAngles;

        // levelMaxPlayed keeps the stored value even when it is 0, while currentLevel is raised to
        // 1 so there is always a level to center on and label.
        currentLevel = SqlQuery.getMaxLevelDLC();

        levelMaxPlayed = currentLevel;
        if (currentLevel == 0)
        {
            currentLevel = 1;
        }

        int auxCurrentWorld = currentWorld + 1;
        world1 = (GameObject)Instantiate(Resources.Load("World_DLC_0" + currentWorld));
        world2 = (GameObject)Instantiate(Resources.Load("World_DLC_0" + auxCurrentWorld));
        world1.transform.SetParent(world.transform);
        world2.transform.SetParent(world.transform);
        world1.transform.localScale = new Vector3(1, 1, 1);
        world2.transform.localScale = new Vector3(1, 1, 1);
        world1.transform.localPosition = pos1.transform.localPosition;
        world2.transform.localPosition = pos1.transform.localPosition;
        // Rotate reads these numbers as Euler degrees; they come from the new instance's local
        // rotation quaternion, whose components lie between -1 and 1, so the turn stays within
        // about a degree on each axis, plus one degree around z.
        world2.transform.Rotate(new Vector3((int)world2.transform.localRotation.x, world2.transform.localRotation.y, world2.transform.localRotation.z + 1));
        previousLevel = currentLevel;
        initialLevel = currentLevel;
        worldNumber = worldNumberReturn(currentLevel);
        previousWorld = worldNumber;

        int maxWorld = worldNumberReturn(levelMaxPlayed);

        // PlayerPrefs.GetInt returns 0 for a missing key, so the gift marker shows until DlcReward
        // is stored as nonzero.
        if (PlayerPrefs.GetInt("DlcReward") == 0)
        {
            GiftMarker.GetComponent<GiftBoxController>().showGift();
        }
        else
        {
            GiftMarker.GetComponent<GiftBoxController>().hideGift();
        }
        initialRotation = world.transform.eulerAngles;

        // Must run before changeIconStatus, because fillStars indexes the list this fills.
        SaveStars();

        // Taken before centerLevel moves the bar, so the first armed drag compares against the
        // pre-centering value.
        lastScrollPos = scrollVert.value;
        bandRotateScroll = false;
        // Centering comes before labeling because fillNumbers starts from the level that
        // centerLevel settles on.
        centerLevel();
        fillNumbers();
        changeIconStatus();
    }

    /// <summary>
    /// Maps levels 1 through 13 to world 1 and every other value, including 0, negatives and levels
    /// above 13, to world 2.
    /// </summary>
    public int getWorld(int lvl)
    {

        if (lvl >= 1 && lvl <= 13)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    public void reloadMap()
    {


    }
    /// <summary>
    /// Picks the level to show from saved progress, sets the scrollbar and world rotation for it,
    /// and loads the matching pair of models. When levelPlayedDLC is 0 or missing, the level from
    /// Start is kept.
    /// </summary>
    public void centerLevel()
    {

        if (PlayerPrefs.GetInt("levelPlayedDLC") != 0)
        {


            // With stored progress, the last played level is shown unless it equals the highest
            // stored level. Without stored progress, goLevel 2 requests the last played level once
            // and is then set to 1; otherwise the map resets to level 1 and stores that.
            if (SqlQuery.getMaxLevelDLC() != 0)
            {
                if (SqlQuery.getMaxLevelDLC() != PlayerPrefs.GetInt("levelPlayedDLC"))
                {
                    currentLevel = PlayerPrefs.GetInt("levelPlayedDLC");
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("goLevel") == 2)
                {
                    currentLevel = PlayerPrefs.GetInt("levelPlayedDLC");
                    PlayerPrefs.SetInt("goLevel", 1);
                }
                else
                {
                    currentLevel = 1;
                    PlayerPrefs.SetInt("levelPlayedDLC", 1);
                }

            }


        }

        // Scroll value is level / 25: level 10 gives 0.4, maxScrollPos is 0.4 * 360 = 144, and
        // storeRot / maxSizeMap also gives 0.4.
        float auxScroll = currentLevel / (float)numLevels;
        float storeRot = currentLevel * maxSizeMap / maxLevel;

        scrollVert.value = storeRot / maxSizeMap;
        float vertValue = scrollVert.value * 1;
        float maxScrollPos = 0.0f;
        maxScrollPos = auxScroll * maxSizeMap;

        // worldNumber is 0 (see worldNumberReturn), so auxLvl is the zero-based button index
        // currentLevel - 1; values of 25 and above fold back, for example 30 becomes |30 - 25| =
        // 5.
        int auxLvl = currentLevel - 1 - (25 * worldNumber);
        if (auxLvl >= 25)
        {
            auxLvl = Math.Abs(auxLvl - (25 * (worldNumber + 1)));
        }

        inicialPotition = (int)(((auxLvl + 1) * 14.4) - 50.4);

        previousLevel = currentLevel;

        Vector3 eulerStore = world.transform.eulerAngles;

        int worldInit = worldNumberReturn(currentLevel);

        // The world is tilted 50.4 degrees (3.5 level steps) short of the level's angle: level 10
        // gives 144 - 50.4 = 93.6 degrees on x, with y and z taken from storePos.
        world.transform.eulerAngles = new Vector3(maxScrollPos - 50.4f, storePos.y, storePos.z);
        rotAnterior = maxScrollPos;
        storePos = world.transform.eulerAngles;

        int val = (worldNumber * 25) + 14;

        int auxCurrentWorld = 1;
        int auxNextWorld = 1;
        int auxWorldCount = 2;
        int lvlRange = 25;
        int minLvlRange = 1;
        bool nextIsPart = false;
        bool forceFirstPart = false;
        int auxWorldcount2 = 0;
        // Walks 25-level ranges (1-25, 26-50, ...) and advances the model numbers for each range
        // until currentLevel falls inside one; it then swaps both models and stops.
        for (int i = 1; i <= NumerOfPlayableWorlds; i++)
        {

            // Levels 15 through 25 put WorldEnd_DLC in the first slot: level 20 loads WorldEnd_DLC
            // and World_DLC_02, while level 10 loads World_DLC_01 and World_DLC_02.
            if (currentLevel <= numLevels && currentLevel >= numLevels - 10)
            {
                forceFirstPart = true;
            }

            if (currentLevel >= minLvlRange && currentLevel <= lvlRange)
            {

                // In the first range, levels 15-25 also set the first-slot number to 3, but
                // forceFirstPart then loads WorldEnd_DLC in its place.
                if ((i == 1) && (currentLevel >= lvlRange - 10) && (currentLevel <= lvlRange))
                {
                    auxWorldCount = 2;
                    auxCurrentWorld = 3;
                }

                #region worldCalI
                // Numbers below 10 get a leading zero, so names take the two-digit form
                // World_DLC_NN that WorldCheck reads back from instance names.
                string currW1;
                string currW2;
                if (auxCurrentWorld < 10)
                {
                    currW1 = "World_DLC_0" + auxCurrentWorld;
                }
                else
                {
                    currW1 = "World_DLC_" + auxCurrentWorld;
                }

                if (auxWorldCount < 10)
                {
                    currW2 = "World_DLC_0" + auxWorldCount;
                }
                else
                {
                    currW2 = "World_DLC_" + auxWorldCount;
                }

                // Pose is saved before Destroy and copied onto the new instance, so the
                // replacement sits exactly where the old model was.
                WorldPos1 = world1.transform.localPosition;
                WorldRot1 = world1.transform.localRotation;
                Destroy(world1);
                if (forceFirstPart)
                {
                    world1 = (GameObject)Instantiate(Resources.Load("WorldEnd_DLC"));
                    forceFirstPart = false;
                }
                else
                {
                    world1 = (GameObject)Instantiate(Resources.Load(currW1));
                }
                world1.transform.SetParent(world.transform);
                world1.transform.localPosition = WorldPos1;
                world1.transform.localRotation = WorldRot1;
                bandLoadLvl = false;

                WorldPos2 = world2.transform.localPosition;
                WorldRot2 = world2.transform.localRotation;
                Destroy(world2);
                // nextIsPart is set only when currentLevel is exactly 25 * 16 + 1 = 401 at the end
                // of a 16-range cycle; it then loads World_DLC_32 into the second slot.
                if (nextIsPart)
                {
                    world2 = (GameObject)Instantiate(Resources.Load("World_DLC_" + (NumerOfPlayableWorlds * 2)));
                    nextIsPart = false;
                }
                else
                {
                    world2 = (GameObject)Instantiate(Resources.Load(currW2));
                }
                world2.transform.SetParent(world.transform);
                world2.transform.localPosition = WorldPos2;
                world2.transform.localRotation = WorldRot2;
                bandLoadLvl2 = false;
                #endregion

                break;
            }

            // Moving to the next range: the first-slot number becomes the second-slot number + 3
            // when the level lies in the last seven levels of the new range, otherwise it advances
            // by 2. The second-slot number becomes the first-slot number minus 1 for the range's
            // first four levels, otherwise it advances by 2.
            minLvlRange += 25;
            lvlRange += 25;

            if (currentLevel >= lvlRange - 6 && currentLevel <= lvlRange )
            {
                auxCurrentWorld = auxWorldCount + 3;
            }
            else
            {
                auxCurrentWorld += 2;
            }

            if (currentLevel >= minLvlRange && currentLevel <= minLvlRange + 3)
            {
                auxWorldCount = auxCurrentWorld - 1;
            }
            else
            {
                auxWorldCount += 2;
            }

            // After the sixteenth range, i restarts at 0 with the numbers back at 1 and 2, while
            // the level ranges keep advancing, so the model numbers repeat for higher levels.
            if (i == NumerOfPlayableWorlds)
            {
                if (currentLevel == (25 * NumerOfPlayableWorlds) + 1)
                {
                    nextIsPart = true;
                }
                auxWorldcount2 += 1;
                i = 0;
                auxWorldCount = 2;
                auxCurrentWorld = 1;
            }



        }

    }

    void Update()
    {
        if (rotationWorld == true)
        {

            // While clickRot has turned rotationWorld on, the bar's value grows by scrollFactor
            // per second of frame time.
            scrollVert.value = scrollVert.value + Time.deltaTime * (scrollFactor);
        }
    }

    /// <summary>
    /// Turns on the per-frame scroll advance in Update; no method in this class turns it off.
    /// </summary>
    public void clickRot()
    {

        rotationWorld = true;

    }

    /// <summary>
    /// Writes level numbers into the 25 button labels around currentLevel, treating the buttons as
    /// a ring, and assigns levelsFromWorld.
    /// </summary>
    public void fillNumbers()
    {
        // Same rule as centerLevel: when stored progress names a level other than the highest one,
        // that level becomes current, and previousLevel and worldNumber follow it.
        if (PlayerPrefs.GetInt("levelPlayedDLC") != 0)
        {
            if (SqlQuery.getMaxLevelDLC() != PlayerPrefs.GetInt("levelPlayedDLC"))
            {
                currentLevel = PlayerPrefs.GetInt("levelPlayedDLC");
                previousLevel = currentLevel;
                worldNumber = worldNumberReturn(currentLevel);
            }
        }

        int auxCurrentLevel = currentLevel - 1 - (25 * worldNumber);
        if (auxCurrentLevel >= 25)
        {
            auxCurrentLevel = Math.Abs(auxCurrentLevel - (25 * (worldNumber + 1)));
        }


        levelsFromWorld = botones.transform;

        int startAt = 0;

        // Below level 20 the labels run straight: forward from the current button to index 24,
        // then back down to index 0. Level 5 gives indexes 4-24 the labels 5-25 and indexes 3-0
        // the labels 4-1, so each index i shows i + 1.
        if (currentLevel < 20)
        {
            startAt = auxCurrentLevel;
            for (int i = startAt; i < 25; i++)
            {
                Transform auxChild = levelsFromWorld.GetChild(i);
                string lvlStore = "" + currentLevel;
                auxChild.GetChild(0).GetComponent<TextMesh>().text = lvlStore;
                currentLevel++;
            }

            currentLevel = previousLevel;

            if (currentLevel >= 2)
            {
                for (int i = auxCurrentLevel - 1; i >= 0; i--)
                {
                    Transform auxChild = levelsFromWorld.GetChild(i);
                    currentLevel--;
                    auxChild.GetChild(0).GetComponent<TextMesh>().text = "" + currentLevel;
                }

            }
        }
        else
        {
            // From level 20 up, 13 buttons forward and 13 back are labeled, wrapping past index 24
            // to 0 and below 0 to 24. For level 22 the forward pass fills indexes 21-24 with 22-25
            // and 0-8 with 26-34; the backward pass then writes 21 down to 9 into indexes 20 down
            // to 8, so index 8 ends as 9.
            currentLevel = previousLevel;
            int maxCount = auxCurrentLevel + 12;

            for (int i = 0; i <= 12; i++)
            {
                Transform auxChild = levelsFromWorld.GetChild(auxCurrentLevel);
                string lvlStore = "" + currentLevel;
                auxChild.GetChild(0).GetComponent<TextMesh>().text = lvlStore;
                currentLevel++;

                if (auxCurrentLevel + 1 == 25)
                {
                    auxCurrentLevel = 0;
                }
                else
                {
                    auxCurrentLevel++;
                }
            }

            // Recomputes the start index, because the forward pass moved auxCurrentLevel around
            // the ring.
            currentLevel = previousLevel;
            auxCurrentLevel = currentLevel - 1 - (25 * worldNumber);
            if (auxCurrentLevel >= 25)
            {
                auxCurrentLevel = Math.Abs(auxCurrentLevel - (25 * (worldNumber + 1)));
            }
            maxCount = auxCurrentLevel + 12;

            for (int i = 0; i <= 12; i++)
            {
                // Steps back before writing, so the current button keeps the label from the
                // forward pass.
                if (auxCurrentLevel - 1 == -1)
                {
                    auxCurrentLevel = 24;
                }
                else
                {
                    auxCurrentLevel -= 1;
                }
                Transform auxChild = levelsFromWorld.GetChild(auxCurrentLevel);
                currentLevel--;
                auxChild.GetChild(0).GetComponent<TextMesh>().text = "" + currentLevel;
            }

        }

    }

    /// <summary>
    /// Sets each button's mesh from its label. The label equal to levelMaxPlayed + 1 gets siguiente
    /// and the portrait; labels at or below levelMaxPlayed get desbloqueado with stars; all others
    /// get bloqueado with stars cleared. Labels must already be integers, because int.Parse throws
    /// on anything else.
    /// </summary>
    public void changeIconStatus()
    {

        for (int i = 0; i <= 24; i++)
        {
            Transform child = levelsFromWorld.GetChild(i);
            int lvlCount = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);
            // Next level to play: the portrait's MoveOnPathDLC gets this button, its label text
            // and its index.
            if (lvlCount == (levelMaxPlayed + 1))
            {
                child.GetComponent<MeshFilter>().mesh = siguiente;
                portrait.GetComponent<MoveOnPathDLC>().child = child;

                int currentWorld = (worldNumberReturn(currentLevel));
                int auxCurrentLevel = currentLevel - 1 - (25 * currentWorld);
                portrait.GetComponent<MoveOnPathDLC>().setLevel(child.GetChild(0).GetComponent<TextMesh>().text);
                portrait.GetComponent<MoveOnPathDLC>().setCurrent(i);

                // A next level above maxLevel (26 once all 25 are done) hides the portrait
                // instead.
                if (lvlCount <= maxLevel)
                {
                    portraitBand = true;
                }
                else
                {
                    portraitBand = false;
                }

                cleanStars(child);

                // portraitBand starts each pass false, so buttons checked before the next-level
                // button hide the portrait and buttons after it leave it as set here; if no label
                // matches, every button hides it.
                if (portraitBand == false)
                {
                    portrait.SetActive(false);
                }
                else
                {
                    portrait.SetActive(true);
                }

                // backflvlDLC set to 1 asks for one portrait move; the key is cleared so the move
                // happens only once.
                if (PlayerPrefs.GetInt("backflvlDLC") == 1)
                {
                    portrait.GetComponent<MoveOnPathDLC>().movePortrait();
                    PlayerPrefs.SetInt("backflvlDLC", 0);
                }
                portraitPos = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);

            }
            else if (lvlCount <= levelMaxPlayed)
            {
                // Also reached for label 0, which movingY can write; fillStars then shows no stars
                // for it.
                child.GetComponent<MeshFilter>().mesh = desbloqueado;
                if (portraitBand == false)
                {
                    portrait.SetActive(false);
                }
                fillStars(child);
            }
            else
            {
                if (portraitBand == false)
                {
                    portrait.SetActive(false);
                }
                child.GetComponent<MeshFilter>().mesh = bloqueado;
                cleanStars(child);
            }
        }

        // Reset so the next pass starts with hiding enabled again.
        portraitBand = false;
    }

    /// <summary>
    /// Yields one second and ends; it delays only a caller that yields on it.
    /// </summary>
    IEnumerator waitAsecond()
    {
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Appends stars for levels 1 through the highest stored level, so entry n - 1 holds level n.
    /// </summary>
    public void SaveStars()
    {
        for (int i = 1; i <= SqlQuery.getMaxLevelDLC(); i++)
        {
            stars.Add(SqlQuery.getStarsDLC(i));
        }
    }

    /// <summary>
    /// Child 1 of a button holds three stars, each with one child that is toggled: 3 turns all on,
    /// 2 all but the first, 1 only the third, and 0 none. Counts outside 0-3 leave the stars
    /// untouched.
    /// </summary>
    public void fillStars(Transform child)
    {
        int number = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);
        Transform starContainer = child.GetChild(1);
        int starCount = 0;
        // Labels of 0 or below count as no stars instead of indexing the list.
        if (number > 0)
        {
            starCount = stars[number - 1];
        }
        else
        {
            starCount = 0;
        }

        Transform star1 = starContainer.GetChild(0);
        Transform star11 = star1.GetChild(0);

        Transform star2 = starContainer.GetChild(1);
        Transform star22 = star2.GetChild(0);

        Transform star3 = starContainer.GetChild(2);
        Transform star33 = star3.GetChild(0);

        // Each case changes objects only when at least one star differs from the wanted pattern.
        if (starCount == 3)
        {
            if (!star11.gameObject.activeSelf || !star22.gameObject.activeSelf || !star33.gameObject.activeSelf)
            {
                star11.gameObject.SetActive(true);
                star22.gameObject.SetActive(true);
                star33.gameObject.SetActive(true);

            }
        }
        if (starCount == 2)
        {
            if (star11.gameObject.activeSelf || !star22.gameObject.activeSelf || !star33.gameObject.activeSelf)
            {
                star11.gameObject.SetActive(false);
                star22.gameObject.SetActive(true);
                star33.gameObject.SetActive(true);

            }
        }

        if (starCount == 1)
        {
            if (star11.gameObject.activeSelf || star22.gameObject.activeSelf || !star33.gameObject.activeSelf)
            {
                star11.gameObject.SetActive(false);
                star22.gameObject.SetActive(false);
                star33.gameObject.SetActive(true);
            }
        }

        if (starCount == 0)
        {
            if (star11.gameObject.activeSelf || star22.gameObject.activeSelf || star33.gameObject.activeSelf)
            {
                star11.gameObject.SetActive(false);
                star22.gameObject.SetActive(false);
                star33.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turns off the single child of each of the three stars under child 1 of the button; used for
    /// the next-level and locked buttons.
    /// </summary>
    public void cleanStars(Transform child)
    {
        Transform star = child.GetChild(1);
        //FIRST
        Transform firstStar = star.GetChild(0);
        Transform shineFirst = firstStar.GetChild(0);
        if (shineFirst.gameObject.activeSelf)
        {
            shineFirst.gameObject.SetActive(false);
        }
        //SECOND

        firstStar = star.GetChild(1);
        shineFirst = firstStar.GetChild(0);
        if (shineFirst.gameObject.activeSelf)
        {
            shineFirst.gameObject.SetActive(false);
        }
        //THIRD

        firstStar = star.GetChild(2);
        shineFirst = firstStar.GetChild(0);
        if (shineFirst.gameObject.activeSelf)
        {
            shineFirst.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Alternate labeling: indexes from currentLevel - 1 to 24 get their position plus 1, then,
    /// above level 2, the earlier indexes continue past 25. Level 5 gives indexes 4-24 the labels
    /// 5-25 and indexes 0-3 the labels 26-29, because startAt has reached 25 when the second loop
    /// runs.
    /// </summary>
    public void fillNumbers2()
    {

        levelsFromWorld = botones.transform;

        int startAt = 0;

        startAt = currentLevel - 1;
        for (; startAt < 25; startAt++)
        {
            Transform auxChild = levelsFromWorld.GetChild(startAt);
            string lvlStore = "" + (startAt + 1);
            auxChild.GetChild(0).GetComponent<TextMesh>().text = lvlStore;
        }

        if (currentLevel > 2)
        {
            for (int i = 0; i < currentLevel - 1; i++)
            {
                Transform auxChild = levelsFromWorld.GetChild(i);
                auxChild.GetChild(0).GetComponent<TextMesh>().text = "" + (i + startAt + 1);
            }
        }
    }

    /// <summary>
    /// Returns the zero-based 25-level block holding a level, where block i covers levels 25i + 1
    /// to 25i + 25. Only NumerOfWorldsParts blocks are checked and 0 is the default, so with one
    /// block every input returns 0, which makes each 25 * worldNumber term in this class 0.
    /// </summary>
    private int worldNumberReturn(int currentLvl)
    {
        int worldToReturn = 0;
        int worldRef = 0 + 26;
        int lvlRef = 0;
        for (int i = 0; i < NumerOfWorldsParts; i++)
        {
            if (currentLvl > lvlRef && currentLvl < worldRef)
            {
                worldToReturn = i;
                break;
            }
            lvlRef += 25;
            worldRef += 25;
        }
        return worldToReturn;
    }

    /// <summary>
    /// Maps an angle in degrees to a level label using 14.4-degree slots that start at 4 and wrap
    /// from 25 to 1. For example, 100 degrees lies in the seventh slot (86.4 to 100.8) and returns
    /// 10, and the 23rd slot (316.8 to 331.2) returns 1. Angles of 0 or less, or above 360, return
    /// 3.
    /// </summary>
    public int returnLevelGrade(float grade)
    {
        int lvlToReturn = 4;
        float gradeRef = 14.4f;
        int minGrade = 0;
        for (int i = 0; i < 25; i++)
        {
            if (grade > minGrade && grade <= gradeRef)
            {
                return lvlToReturn;
            }
            else
            {
                gradeRef += 14.4f;
                if (lvlToReturn == 25)
                {
                    lvlToReturn = 0;
                }
                lvlToReturn++;
            }
        }
        return 3;
    }

    /// <summary>
    /// Recovers a pitch above 90 degrees from Unity's Euler triple, which reports such a pitch as x
    /// with y at 180. An x of 80 with y 180 gives |-180 + 80| = 100, and an x of 300 with y 180
    /// gives |-540 + 300| = 240. For y values other than 0 and 180, the grade field keeps its
    /// previous value.
    /// </summary>
    public float gradesFromEuler(GameObject worldEuler)
    {
        if (worldEuler.transform.localEulerAngles.y == 0)
        {
            grade = 0;
        }

        if (worldEuler.transform.localEulerAngles.y == 180)
        {
            if (worldEuler.transform.localEulerAngles.x > 0)
            {
                if (worldEuler.transform.localEulerAngles.x < 90)
                {
                    grade = -180;
                }
                else
                {
                    grade = -540;
                }
            }
            else
            {
                grade = -540;
            }
        }
        return Math.Abs(grade + world.transform.localEulerAngles.x);
    }

    IEnumerator FadeImage(bool fadeAway)
    {
        // fade from opaque to transparent
        if (fadeAway && backgroundRenderer != null)
        {
            // Fading away lowers alpha from 1 until it drops below 0.8, about 0.2 seconds; fading
            // in raises it from 0 past 1, about one second. Each step sets the color and waits one
            // frame.
            float i = 1.0f;
            while (i >= 0.8f)
            {
                backgroundRenderer.color = new Color(1, 1, 1, i);
                yield return null;
                i -= Time.deltaTime;
            }
        }
        else if (backgroundRenderer != null)
        {
            float i = 0;
            while (i <= 1f)
            {
                backgroundRenderer.color = new Color(1, 1, 1, i);
                yield return null;
                i += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Chooses a background sprite for a world index and fades it in; ascending adds 1 to the index
    /// first. A sprite is loaded only when the index is below NumerOfWorldsParts, so with one part
    /// only index 0 loads one, and other indexes reapply the previous backImage.
    /// </summary>
    IEnumerator changeBG(int wordl, bool acendente)
    {
        int count = 0;

        if (acendente)
        {
            wordl++;
        }
        lastVisitedWorld = wordl;
        StartCoroutine(FadeImage(true));

        while (count < NumerOfWorldsParts)
        {
            if (count == wordl)
            {
                if (wordl < NumerOfPlayableWorlds)
                {
                    backImage = Resources.Load<Sprite>("Backgrounds/WB_" + BackGroundOder[wordl]);
                }
                else
                {
                    // Indexes of 16 or more wrap by 16 because count equals wordl here, so index
                    // 18 uses BackGroundOder[2].
                    backImage = Resources.Load<Sprite>("Backgrounds/WB_" + BackGroundOder[wordl - (NumerOfPlayableWorlds * (count / NumerOfPlayableWorlds))]);
                }
                break;
            }

            count++;
        }

        if (backgroundRenderer != null)//make sure we actually have a surface to work on, should not be null
        {
            backgroundRenderer.sprite = backImage;
            StartCoroutine(FadeImage(false));
        }

        yield return null;
    }

    /// <summary>
    /// Drag handler: it reads the scroll value, turns the world, derives the level, relabels
    /// buttons and swaps models in the scroll direction, then runs WorldCheck and
    /// fixFirstWorldNumbers and stores the new state for the next pass.
    /// </summary>
    public void movingY()
    {
        // Marks the gesture as a drag so the ClickDown that ends it is ignored.
        clickLock = true;

        if (bandRotateScroll)
        {
            float distance_moved = Input.mousePosition.y - yPos;

            rot = distance_moved * factor;

            float vert = scrollVert.value;
            // The angle is value * 360 - 36 and the level is the truncated value * 25: a value of
            // 0.5 gives 144 degrees and level 12.
            float startPos = vert * maxSizeMap - (ValueFactor);

            world.transform.eulerAngles = new Vector3(startPos, 0, 0);

            int lvlV = (int)(vert * numLevels);

            if (lastScrollPos < (scrollVert.value))
            {
                bandLoadLvl = true;
                bandLoadLvl2 = true;

                currentLevel = lvlV;
                paraArriba = true;

                if (lvlV != previousLevel)
                {

                    if (lvlV < maxLevel)
                    {
                        int valRef = (int.Parse(levelsFromWorld.GetChild(24).GetChild(0).GetComponent<TextMesh>().text));

                        worldNumber = worldNumberReturn(currentLevel);

                        int auxCurrentLevel = currentLevel - 1 - (25 * worldNumber);
                        // Relabels the four buttons 3 to 6 places ahead of the current one,
                        // wrapping past index 24. Level 22 (index 21) writes 25 into index 24 and
                        // 26, 27 and 28 into indexes 0, 1 and 2; the index is recomputed on each
                        // step so the wrap subtraction never stacks.
                        if (currentLevel > 2)
                        {
                            int times = 4;
                            int l = 3;
                            for (int i = 0; i < times; i++)
                            {
                                if (auxCurrentLevel + l < 25)
                                {
                                    Transform auxChild = levelsFromWorld.GetChild(auxCurrentLevel + l);
                                    string lvlStore = "" + (currentLevel + l);
                                    auxChild.GetChild(0).GetComponent<TextMesh>().text = lvlStore;
                                }
                                else
                                {
                                    auxCurrentLevel = (auxCurrentLevel + l) - 25;
                                    Transform auxChild = levelsFromWorld.GetChild(auxCurrentLevel);
                                    string lvlStore = "" + (currentLevel + l);
                                    auxChild.GetChild(0).GetComponent<TextMesh>().text = lvlStore;
                                }

                                auxCurrentLevel = currentLevel - 1 - (25 * worldNumber);
                                l++;

                            }
                            changeIconStatus();
                        }


                        int gradeWorld = (int)gradesFromEuler(world);

                        int val = (worldNumber * 25) + 15;


                        //if current lvl greater then maxLvl or currentWorld passed number of maxWorlds, stop adding world.
                        if ((currentLevel + 3) <= maxLevel && (worldNumber < maxWorlds))
                        {

                            int lt = (int)startPos / 360;
                            int stt = lt * 360;
                            float lessMax = (startPos) - (stt);

                            // Windows for swapping models while scrolling up: 140-190 degrees
                            // swaps the first slot and 340-390 the second, and each later pass
                            // moves both windows on by 362 degrees. With NumerOfWorldsParts at 1,
                            // the first pass sets auxWorldCount, so the first-slot window loads
                            // WorldEnd_DLC rather than World_DLC_03.
                            int lett = 240;
                            int gett = 190;
                            int auxLett = 390;
                            int auxGett = 340;
                            string stw1;

                            int auxCurrentWorld = 1;
                            bool auxWorldCount = false;
                            string stw2;
                            int pos = 3;
                            int pos2 = 4;
                            for (int i = 1; i <= NumerOfWorldsParts + 1; i++)
                            {
                                if (i == NumerOfWorldsParts)
                                {
                                    auxWorldCount = true;
                                }

                                if (startPos > gett - 50 && startPos < lett - 50)
                                {
                                    if (pos < 10)
                                    {
                                        stw1 = "World_DLC_0" + pos;
                                    }
                                    else
                                    {
                                        stw1 = "World_DLC_" + pos;
                                    }

                                    WorldPos1 = world1.transform.localPosition;
                                    WorldRot1 = world1.transform.localRotation;
                                    Destroy(world1);
                                    if (auxWorldCount)
                                    {
                                        world1 = (GameObject)Instantiate(Resources.Load("WorldEnd_DLC"));
                                        auxWorldCount = false;
                                    }
                                    else
                                    {
                                        world1 = (GameObject)Instantiate(Resources.Load(stw1));
                                    }
                                    world1.transform.SetParent(world.transform);
                                    world1.transform.localPosition = WorldPos1;
                                    world1.transform.localRotation = WorldRot1;
                                    bandLoadLvl = false;
                                    break;

                                }
                                if (startPos > auxGett && startPos < auxLett)
                                {
                                    if (pos2 < 10)
                                    {
                                        stw2 = "World_DLC_0" + pos2;
                                    }
                                    else
                                    {
                                        stw2 = "World_DLC_" + pos2;
                                    }
                                    WorldSpawn(false, stw2);

                                    bandLoadLvl2 = false;
                                    break;
                                }

                                gett = lett + 312;
                                lett = gett + 50;

                                auxGett = auxLett + 312;
                                auxLett = auxGett + 50;

                                // Every 16 passes the model numbers restart from 3 and 4.
                                if (i % NumerOfPlayableWorlds == 0)
                                {
                                    pos = 1;
                                    pos2 = 2;
                                }

                                pos += 2;
                                pos2 += 2;



                            }

                        }


                    }
                }

            }
            else
            {
                // Scrolling down relabels only the current button and the one before it, wrapping
                // from index 0 to 24; level 1 writes 1 into index 0 and 0 into index 24.
                bandLoadLvl3 = true;
                bandLoadLvl4 = true;

                paraArriba = false;

                currentLevel = lvlV;
                worldNumber = worldNumberReturn(currentLevel);
                if (currentLevel != previousLevel)
                {

                    if (currentLevel > 0)
                    {
                        int valRef = (int.Parse(levelsFromWorld.GetChild(24).GetChild(0).GetComponent<TextMesh>().text));
                        int auxCurrentLevel = currentLevel - 1 - (25 * worldNumber);
                        if (auxCurrentLevel == -1)
                        {
                            auxCurrentLevel = 0;
                        }

                        Transform firstRem;
                        if (auxCurrentLevel + 1 == 25)
                        {
                            firstRem = levelsFromWorld.GetChild(0);
                        }
                        else
                        {

                            firstRem = levelsFromWorld.GetChild(auxCurrentLevel + 1);
                        }
                        int currLfWorld = currentLevel;
                        Transform secondAdd = levelsFromWorld.GetChild(auxCurrentLevel);
                        secondAdd.GetChild(0).GetComponent<TextMesh>().text = "" + currLfWorld;

                        Transform krem;
                        if (auxCurrentLevel - 1 < 0)
                        {
                            krem = levelsFromWorld.GetChild(24);
                        }
                        else
                        {
                            krem = levelsFromWorld.GetChild(auxCurrentLevel - 1);
                        }

                        krem.GetChild(0).GetComponent<TextMesh>().text = "" + (currLfWorld - 1);

                    }
                    // Runs whenever the level changed, including a drop to 0, so the icons follow
                    // the new labels.
                    changeIconStatus();

                    int val = (worldNumber * 25) + 14;
                    int gradeWorld = (int)gradesFromEuler(world);
                    // Above level 3, angles of 110-160 degrees put World_DLC_01 in the first slot
                    // and 310-360 put World_DLC_02 in the second, with both windows shifting 362
                    // degrees per pass.
                    if (currentLevel - 3 > 0)
                    {
                        int au1 = 210; int au2 = 160;
                        int au3 = 360; int au4 = 310;
                        string stw1;
                        string stw2;
                        int pos = 1;
                        int pos2 = 2;

                        for (int i = 1; i <= NumerOfWorldsParts + 1; i++)
                        {
                            if (startPos > au2 - 50 && startPos < au1 - 50)
                            {
                                if (pos < 10)
                                {
                                    stw1 = "World_DLC_0" + pos;
                                }
                                else
                                {
                                    stw1 = "World_DLC_" + pos;
                                }
                                WorldSpawn(true, stw1);
                                bandLoadLvl = false;
                                break;
                            }
                            if (startPos > au4 && startPos < au3)
                            {
                                if (pos2 < 10)
                                {
                                    stw2 = "World_DLC_0" + pos2;
                                }
                                else
                                {
                                    stw2 = "World_DLC_" + pos2;
                                }
                                WorldSpawn(false, stw2);
                                bandLoadLvl2 = false;
                                break;
                            }

                            au2 = au1 + 312;
                            au1 = au2 + 50;

                            au4 = au3 + 312;
                            au3 = au4 + 50;

                            pos += 2;
                            pos2 += 2;

                            if (i % NumerOfPlayableWorlds == 0)
                            {
                                pos = 1;
                                pos2 = 2;
                            }

                        }
                    }
                }
            }

            // Runs after every armed drag in either direction, so the models are corrected for the
            // final angle before the state is saved.
            WorldCheck(startPos);
            fixFirstWorldNumbers(currentLevel);
            // Saved last so that the next drag compares against this pass.
            lastScrollPos = scrollVert.value;
            previousLevel = lvlV;
            rotAnterior = startPos;
        }
        else
        {
            // The first call only arms dragging; nothing turns until the next call.
            bandRotateScroll = true;
        }
    }

    public void deten()
    {
        move = false;
    }


    /// <summary>
    /// Opens the level request window for a level given as text. initNumb is fixed at 1, so the
    /// level is the parsed string itself; Convert.ToInt32 throws on non-numeric text and gives 0
    /// for null. The window opens only for levels up to levelMaxPlayed + 1 and up to maxLevel.
    /// </summary>
    public void loadLevelFromOut(string childNumber)
    {
        int initNumb = 1;
        int endNumb = Convert.ToInt32(childNumber);
        int totalNum = 0;
        if (initNumb == 1)
        {
            totalNum = endNumb;
        }
        else
        {
            totalNum = (initNumb * 10) + (endNumb);

        }

        if (totalNum <= levelMaxPlayed + 1 && totalNum <= maxLevel)
        {
            tittleLevelReq.text = GameControll.instance.dataBase.getGUI_Text("nivel") + " " + totalNum;
            Resolution camResolution = Screen.currentResolution;

            // Extra-large devices get the window scaled to 0.8 with iTween instead of the
            // WindowAnimation show.
            if (GameControll.instance.isExtraLargeDevice())
            {
                iTween.ScaleTo(lvlReqWin, new Vector3(0.8f, 0.8f, 0.8f), 0.7f);
            }
            else
            {
                lvlReqWin.GetComponent<WindowAnimation>().ShowWindow();
            }
            lvlReqWin.GetComponent<SetConditions>().set();
            // This path checks power-ups under child 3 of the window, while loadLevel uses child
            // 4.
            lvlReqWin.transform.GetChild(3).GetComponent<PowerUpActivation>().checkActivations();
            int stars = SqlQuery.getStarsDLC(totalNum);
            lvlReqWin.GetComponent<SetConditions>().setStars(stars);
            btnLvlReq.GetComponent<LoadLevel>().SetLevel();
        }
    }

    /// <summary>
    /// Tap path for a map button: it applies the same level rule as loadLevelFromOut, but first
    /// re-reads levelMaxPlayed from SqlQuery so progress saved since Start counts.
    /// </summary>
    public void loadLevel(string childNumber)
    {
        int initNumb = 1;
        int endNumb = Convert.ToInt32(childNumber);
        int totalNum = 0;
        if (initNumb == 1)
        {
            totalNum = endNumb;
        }
        else
        {
            totalNum = (initNumb * 10) + (endNumb);

        }
        levelMaxPlayed = SqlQuery.getMaxLevelDLC();
        if (totalNum <= levelMaxPlayed + 1 && totalNum <= maxLevel)
        {
            tittleLevelReq.text = GameControll.instance.dataBase.getGUI_Text("nivel") + " " + totalNum;

            //clase que detecta si el arbol de niveles esta abieto y si lo esta lo cierra
            if (closeTab != null && closeTab.GetComponent<OpenTab>().open)
            {
                closeTab.GetComponent<OpenTab>().clickOpenTab();
            }

            SoundManager.GetComponent<MapSoundManager>().movingWindow();
            Resolution camResolution = Screen.currentResolution;
            lvlReqWin.GetComponent<WindowAnimation>().ShowWindow();
            lvlReqWin.GetComponent<SetConditions>().set();
            // Power-up checks are skipped while TutorialBoost is 1.
            if (PlayerPrefs.GetInt("TutorialBoost") != 1)
            {
                lvlReqWin.transform.GetChild(4).GetComponent<PowerUpActivation>().checkActivations();
            }
            int stars = SqlQuery.getStarsDLC(totalNum);
            lvlReqWin.GetComponent<SetConditions>().setStars(stars);
            btnLvlReq.GetComponent<LoadLevel>().SetLevel();
            // Leaderboards for the level are requested only when the PlayFab leaderboard instance
            // exists.
            if (PlayFabLeaderboards._instance != null)
            {
                PlayFabLeaderboards._instance.GetLeaderboards(totalNum);
            }
        }

    }
    /// <summary>
    /// Writes one DLC record for level 100 through SqlQuery; nothing on the map is refreshed by
    /// this call.
    /// </summary>
    public void unlockAll()
    {
        //int lvl, int star, int baches, int life, int score
        SqlQuery.insertLevelDLC(100, 3, 1, 1, 100);

    }

    /// <summary>
    /// Stores the pointer's y where a press starts; movingY measures drag distance from it.
    /// </summary>
    public void OneClickDown()
    {
        yPos = Input.mousePosition.y;

    }
    /// <summary>
    /// Clears the drag mark so the next ClickDown is treated as a tap.
    /// </summary>
    public void ClickDown2()
    {
        clickLock = false;
    }
    /// <summary>
    /// After a drag this only clears clickLock; otherwise it raycasts from Camera.main through the
    /// pointer. A hit on a level button passes that button's label text to loadLevel, and hits on
    /// the other named object are counted until exactly the tenth loads the scene named s.
    /// </summary>
    public void ClickDown()
    {
        if (!clickLock)
        {

            RaycastHit Hit;
            Hit = new RaycastHit();
            bool isCollider = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out Hit);

            if (isCollider)
            {
                if (Hit.transform.gameObject.name.Contains("WoolyBlast_Button"))
                {
                    string name = Hit.transform.gameObject.name;
                    string lvlClickNumber = Hit.transform.GetChild(0).GetComponent<TextMesh>().text;
                    loadLevel(lvlClickNumber);
                }
                else if (Hit.transform.gameObject.name.Contains("eGGameObject"))
                {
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
    /// Corrects the two models for an angle. For block 0 the expected numbers are 1 and 2, because
    /// aux1 and aux2 restart at -1 and 0 and then add 2.
    /// </summary>
    private void WorldCheck(float grade)
    {
        int aux1 = 1;
        int aux2 = 2;

        int restriction1 = 240;
        int restriction2 = 190;

        for (int i = 0; i <= NumerOfWorldsParts - 1; i++)
        {
            if (i % NumerOfPlayableWorlds == 0)
            {
                aux1 = -1;
                aux2 = 0;
            }
            aux1 += 2;
            aux2 += 2;

            if (i == worldNumber)
            {
                #region worldCalI
                string curW2 = world2.gameObject.name;
                // Characters 10 and 11 of a name such as World_DLC_02(Clone) are the two-digit
                // number, so this parse depends on that naming; WorldEnd_DLC names are tested
                // before world1 is parsed.
                string auxW2 = curW2.Substring(10, 2);
                int currentWord2 = Convert.ToInt32(auxW2);


                if (world1.gameObject.name != "WorldEnd_DLC(Clone)")
                {
                    string curW1 = world1.gameObject.name;
                    string auxW1 = curW1.Substring(10, 2);
                    int currentWord1 = Convert.ToInt32(auxW1);
                    if (currentWord1 != aux1)
                    {
                        // The first slot keeps World_DLC_03 only while the angle is above 90
                        // degrees (190 - 100); any other number is replaced by World_DLC_01.
                        if (currentWord1 != aux2 + 1 || !(grade > restriction2 - 100))
                        {
                            // This skip applies only when aux2 equals 1 - 32 = -31.
                            if (!(aux2 == NumerOfWorldsParts - worldRepeatControl && currentWord1 == 1))
                            {
                                string wordL1;
                                if (aux1 < 10)
                                {
                                    wordL1 = "World_DLC_0" + aux1;
                                }
                                else
                                {
                                    wordL1 = "World_DLC_" + aux1;
                                }

                                WorldSpawn(true, wordL1);
                            }

                        }
                    }

                    if (currentWord2 != aux2)
                    {
                        // aux1 - 1 is 0 here, which no World_DLC_ number matches, so any
                        // second-slot model other than World_DLC_02 is replaced.
                        if (currentWord2 != aux1 - 1 || !(grade > restriction1 - 300))
                        {
                            string wordL2;
                            if (aux2 < 10)
                            {
                                wordL2 = "World_DLC_0" + aux2;
                            }
                            else
                            {
                                wordL2 = "World_DLC_" + aux2;
                            }
                            WorldSpawn(false, wordL2);
                        }

                    }
                }
                else
                {
                    if (world1.gameObject.name == "WorldEnd_DLC(Clone)")
                    {
                        // worldNumber is 0, which is the last block, so this reduces to the angle
                        // being below 90; the end model then gives way to World_DLC_01 and
                        // World_DLC_02.
                        if (worldNumber != NumerOfWorldsParts - 1 || grade < restriction2 - 100)
                        {
                            string wordL1 = string.Empty;
                            string wordL2 = string.Empty;
                            if (aux1 < 10)
                            {
                                wordL1 = "World_DLC_0" + aux1;
                            }
                            else
                            {
                                wordL1 = "World_DLC_" + aux1;
                            }
                            if (aux2 < 10)
                            {
                                wordL2 = "World_DLC_0" + aux2;
                            }
                            else
                            {
                                wordL2 = "World_DLC_" + aux2;
                            }
                            WorldSpawn(true, wordL1);
                            WorldSpawn(false, wordL2);
                        }

                    }

                    // At 90 degrees or more the end model stays, and the second slot is made
                    // World_DLC_ plus lastWorldPart unless it already is; a first slot replaced
                    // just above no longer carries the WorldEnd_DLC name.
                    if (world1.gameObject.name == "WorldEnd_DLC(Clone)" && worldNumber == NumerOfWorldsParts - 1 && world2.gameObject.name != "World_DLC_" + lastWorldPart + "(Clone)")
                    {

                        string wordL2 = "World_DLC_" + lastWorldPart;
                        WorldSpawn(false, wordL2);
                    }
                }
                #endregion
            }



            // Windows for later blocks shift by 362 degrees.
            restriction2 = restriction1 + 312;
            restriction1 = restriction2 + 50;

        }

    }

    /// <summary>
    /// Replaces the first slot (true) or the second slot with a new instance of the named resource
    /// under world, carrying over the old local position and rotation. Destroy takes effect later
    /// in the frame, but the field already points at the new instance.
    /// </summary>
    private void WorldSpawn(bool isIFirtsWorld, string level)
    {
        if (isIFirtsWorld)
        {
            WorldPos1 = world1.transform.localPosition;
            WorldRot1 = world1.transform.localRotation;
            Destroy(world1);
            world1 = (GameObject)Instantiate(Resources.Load(level));
            world1.transform.SetParent(world.transform);
            world1.transform.localPosition = WorldPos1;
            world1.transform.localRotation = WorldRot1;
        }
        else
        {
            WorldPos2 = world2.transform.localPosition;
            WorldRot2 = world2.transform.localRotation;
            Destroy(world2);
            world2 = (GameObject)Instantiate(Resources.Load(level));
            world2.transform.SetParent(world.transform);
            world2.transform.localPosition = WorldPos2;
            world2.transform.localRotation = WorldRot2;
        }
    }

    /// <summary>
    /// Remembers that fixFirstWorldNumbers has already relabeled the first world, so that relabel
    /// runs once per stay below level 21.
    /// </summary>
    bool numbersChecked = false;

    /// <summary>
    /// Below level 21 it rewrites all 25 labels as 1-25 once, and above 21 it re-arms; at exactly
    /// level 21 it does neither, so the flag keeps its value.
    /// </summary>
    void fixFirstWorldNumbers(int level)
    {
        if (level < 21 && numbersChecked == false)
        {
            for (int i = 0; i < 25; i++)
            {
                levelsFromWorld.GetChild(i).GetChild(0).GetComponent<TextMesh>().text = string.Empty + (i + 1);
            }
            numbersChecked = true;
        }

        if (level > 21 && numbersChecked == true)
        {
            numbersChecked = false;
        }


    }


    /// <summary>
    /// Requests a background change when the block holding cur + 2 differs from the last one
    /// visited; both scroll directions use the same rule.
    /// </summary>
    void FixBackground(int cur)
    {
        if (paraArriba)
        {
            int aux = worldNumberReturn(cur + 2);
            if (aux != lastVisitedWorld)
            {
                StartCoroutine(changeBG(aux, false));
                lastVisitedWorld = aux;
            }
        }
        else
        {
            int aux = worldNumberReturn(cur + 2);
            if (aux != lastVisitedWorld)
            {
                StartCoroutine(changeBG(aux, false));
                lastVisitedWorld = aux;
            }
        }
    }

}
