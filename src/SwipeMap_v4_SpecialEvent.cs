/*
 * Drives the special-event level map: Start reads the highest cleared event level from SqlQuery,
 * caches every cleared level's stars, and centres the ScrollRect and the world's X rotation on the
 * level to show. It then classes the first five ring buttons as locked, unlocked or next, and
 * gives the next one the portrait. While the player drags, movingY turns the normalized scroll
 * position into an X rotation of the world. ClickDown raycasts from the main camera, and for a
 * level button loadLevel opens the requirements window when that level may be played. Button
 * labels are TextMesh texts parsed back to ints, so child 0 of every button must hold a number
 * before changeIconStatus runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class SwipeMap_v4_SpecialEvent : MonoBehaviour
{

    private int currentWorld = 1;

    private float xPos;
    private float yPos;
    private int contEgg = 0;

    private float rot;

    private float speed;

    private Vector3 storePos;

	public Scrollbar scrollVert;

	public GameObject world;
	public GameObject pos1;
	public GameObject botones;
	private GameObject world1;
	private GameObject world2;
	private GameObject Tope1;
	private GameObject Tope2;
	public Camera cam;
    /// <summary>
    /// Scales the vertical pointer travel that movingY measures from the y stored by OneClickDown.
    /// </summary>
    public float factor = 0.1f;    
    private double auxDato = 1;
    /// <summary>
    /// Highest level that may be opened or get the portrait; loadLevel and changeIconStatus compare
    /// against it. A local of the same name inside centerLevel hides it there.
    /// </summary>
    private int maxLevel = 5;
    /// <summary>
    /// Degrees for a full scroll: movingY multiplies the normalized scroll by all of it,
    /// centerLevel by half of it.
    /// </summary>
    private int maxSizeMap = 360;
    /// <summary>
    /// movingY multiplies the scroll value by this and truncates it to get a level index.
    /// </summary>
    private int numLevels = 5;
    private int maxWorlds = 1;

    private float rotAnterior, rotActual;
    private int initialLevel, previousWorld;
    private bool band = false;
    private int pos, grade, cont;
    private bool rotationWorld;

    private int inicialPotition = 55;

    private bool bandLoadLvl = true;
    private bool bandLoadLvl2 = true;
    private bool bandLoadLvl3 = true;
    private bool bandLoadLvl4 = true;

    /// <summary>
    /// Set by movingY during a drag, so the ClickDown that ends the drag is swallowed instead of
    /// opening a level; ClickDown and ClickDown2 clear it.
    /// </summary>
    private bool clickLock =false;

    private int numLevel;

    private Transform levelsFromWorld;

    /// <summary>
    /// Level the map centres on. fillNumbers uses it as a running counter and restores it from
    /// previousLevel afterwards.
    /// </summary>
    public int currentLevel = 1;

    public bool move = true;

    private bool moveDown;
    private bool moveUp = true;
    private int worldNumber;

    private List<string> niveles = new List<string>();
    private Dictionary<int,int> levels = new Dictionary<int,int> ();

    //Ventana para solo modo arcade

    public Text tittleLevelReq;
    public GameObject lvlReqWin;

    public GameObject btnLvlReq;

    /// <summary>
    /// Meshes swapped onto buttons by changeIconStatus: bloqueado beyond the next level,
    /// desbloqueado for cleared ones, siguiente for the next one.
    /// </summary>
    public Mesh bloqueado;
    public Mesh desbloqueado;
    public Mesh siguiente;
    public Mesh bonus;

    public GameObject star;

    public GameObject panelAll;

    /// <summary>
    /// Highest cleared level, read once in Start; the unlock rule everywhere is "label at most
    /// levelMaxPlayed + 1".
    /// </summary>
    private int levelMaxPlayed;
    private int previousLevel;

    
    
    /// <summary>
    /// Carries MoveOnPathSE; changeIconStatus attaches it to the next-level button and shows or
    /// hides it.
    /// </summary>
    public GameObject portrait;
    private int portraitPos;
    private bool portraitBand = false;

    /// <summary>
    /// Subtracted from the rotation movingY derives, so scroll 0 gives an X angle of -36 and scroll
    /// 0.2 gives 72 - 36 = 36.
    /// </summary>
    private int ValueFactor = 36;

    private Vector3 initialRotation;
    /// <summary>
    /// False until the first movingY call. That call only sets it and clamps the scroll, so the
    /// world turns from the second drag event on.
    /// </summary>
    private bool bandRotateScroll = false;

    /// <summary>
    /// Background images indexed by world number; alpha 0 hides one.
    /// </summary>
    public List<Image> bgList = new List<Image>();

    private float scrollFactor = 0.009f;

    private float lastScrollPos;
    public ScrollRect sRect;

    /// <summary>
    /// stars[n - 1] holds the star count of level n, for levels 1 up to the highest cleared one.
    /// </summary>
    List<int> stars = new List<int>();


    // Use this for initialization
    void Start ()
    {
        // Flags the shared GameControll instance as being in special-event mode.
        GameControll.instance.specialEvent = true;
        speed = 1;
        
        
        
        // centerLevel reuses the y and z of these angles when it sets the new X rotation.
        storePos = world.transform.eulerAngles;

        // A result of 0 means nothing is cleared. currentLevel is then raised to 1 for centring,
        // while levelMaxPlayed stays 0, so only level 1 counts as next.
        currentLevel = SqlQuery.getMaxLevelSE();
        levelMaxPlayed = currentLevel;
       
        if (currentLevel == 0)
            currentLevel = 1;


         
         // changeIconStatus reads levelsFromWorld, so it must be assigned before the call at the
         // end of Start.
         levelsFromWorld = botones.transform;
        

        int nextWorld = currentWorld + 1;

        previousLevel = currentLevel;
            initialLevel = currentLevel;

        // worldNumber is fixed here from the starting level. centerLevel and fillNumbers reuse it
        // even when they later change currentLevel.
        worldNumber = worldNumberReturn(currentLevel);

        previousWorld = worldNumber;

        initialRotation = world.transform.eulerAngles;
            
        // Must run before changeIconStatus, because fillStars indexes the stars list it fills.
        SaveStars();

        lastScrollPos = sRect.verticalNormalizedPosition;
        bandRotateScroll = false;
     
        // centerLevel may replace currentLevel from PlayerPrefs, so it runs before the icons are
        // classed.
        centerLevel();
        changeIconStatus();
    }
    
   public int getWorld(int lvl)
    {
        // Returns 1 for levels 1 to 13 and 2 for every other value, including 0 and negatives.
        if (lvl >= 1 && lvl <= 13) return 1;
        else return 2;
    }

    public void reloadMap()
    {
    }

   
    
    //Funcion para posicionar en el último nivel jugado
   
    

    public void centerLevel()
    {
        // Chooses the level to centre on. A saved levelPlayedSE of 0 keeps currentLevel. With
        // nothing cleared, the saved level is used only when goLevelSE is 2, and that flag is then
        // set to 1; otherwise both go back to 1. With cleared levels, the saved level is used only
        // when it differs from the highest cleared one.
        Debug.Log("LVL " + PlayerPrefs.GetInt("levelPlayedSE"));

        if (PlayerPrefs.GetInt("levelPlayedSE") != 0)
        {
            int maxLevel= SqlQuery.getMaxLevelSE();
            if (maxLevel == 0)
            {
                if(PlayerPrefs.GetInt("goLevelSE") == 2)
                {
                    currentLevel = PlayerPrefs.GetInt("levelPlayedSE");
                    PlayerPrefs.SetInt("goLevelSE", 1);
                }else
                {
                    currentLevel = 1;
                    PlayerPrefs.SetInt("levelPlayedSE", 1);
                }

            }
            else if (SqlQuery.getMaxLevelSE() != PlayerPrefs.GetInt("levelPlayedSE"))
            {
                currentLevel = PlayerPrefs.GetInt("levelPlayedSE");
            }
        }

        Debug.Log("current LVL " + currentLevel);

        // 0.08 of scroll per level above the first: level 1 gives 0, level 5 gives 0.32.
        float gradeScroll = (currentLevel * 0.08f) - 0.08f;
        sRect.verticalNormalizedPosition = gradeScroll;

        float grades = scrollVert.value * 1;

        // Half the scroll range in degrees: for level 5, 0.32 * 360 / 2 = 57.6.
        float auxGrade = gradeScroll * maxSizeMap/2;

        Debug.Log("GRAssssDSOS " + auxGrade + " VAL SCR " + sRect.verticalNormalizedPosition);


        // Slot of the level on the 25-button ring, for example level 5 in world 0 gives slot 4. If
        // worldNumber lags behind, level 30 with world 0 gives 29, and the branch below turns it
        // into |29 - 25| = 4.
        int calculateLevelGrade = currentLevel - 1 - (25 * worldNumber);

        if (calculateLevelGrade >= 25)
        {
            calculateLevelGrade = System.Math.Abs(calculateLevelGrade - (25 * (worldNumber + 1))) ;

        }


        // Each slot spans 14.4 degrees, one 25th of 360: slot 4 gives 5 * 14.4 - 50.4 = 21.6,
        // stored as 21.
        inicialPotition = (int)((calculateLevelGrade+1) * 14.4 - 50.4);
        previousLevel = currentLevel;

        Vector3 euler = world.transform.eulerAngles;

        // Hides the backgrounds of every world before the current level's world, and previousWorld
        // ends on the last one hidden. For levels 1 to 25 worldNumberReturn is 0, so none are
        // hidden.
        for (int j = 0; j < bgList.Count; j++) 
        {
            if(j < worldNumberReturn(currentLevel))
            {
                Color auxColor = bgList[j].color;
                auxColor.a = 0;
                bgList[j].color = auxColor;
                previousWorld = j;
            }
        }

            // For level 5 the X angle is 57.6 - 35 + 14.4 * 4 = 80.2, with y and z kept from
            // storePos.
            world.transform.eulerAngles = new Vector3(auxGrade - 35f + (14.4f) * (currentLevel - 1), storePos.y, storePos.z);

        rotAnterior = auxGrade;

        // storePos follows the applied angles, so later reads see the centred rotation.
        storePos = world.transform.eulerAngles;

        int actualGrade = (worldNumber * 25) + 14;

        Debug.Log("GRADSOS " + auxGrade + " VAL SCR " + gradeScroll + "STORE POS X " + storePos.x);




    }




    // Update is called once per frame
    void Update ()
    {
        

        // Only logs, and only after clickRot has set rotationWorld; nothing here clears the flag.
        if (rotationWorld == true)
        {
            
            Debug.Log("GRADSOS " + grade + " VAL SCR " + scrollVert.value);
        }

        

    }

     public void clickRot()
    {
        rotationWorld = true;
    }

    public void fillNumbers()
    {//ES1

        // Writes level numbers onto the 25 ring buttons so that the button at the level's slot
        // shows currentLevel. A saved levelPlayedSE that differs from the highest cleared level
        // replaces currentLevel and worldNumber first.
        if ((PlayerPrefs.GetInt("levelPlayedSE") != 0) && (SqlQuery.getMaxLevelSE() != PlayerPrefs.GetInt("levelPlayedSE")))
        {
            currentLevel = PlayerPrefs.GetInt("levelPlayedSE");
            previousLevel = currentLevel;
            worldNumber = worldNumberReturn(currentLevel);
        }

        int calculateLevelGrade = currentLevel - 1 - (25 * worldNumber) ;
        if (calculateLevelGrade >= 25)
        {
            calculateLevelGrade = System.Math.Abs(calculateLevelGrade - (25 * (worldNumber + 1)));
        }
      
        levelsFromWorld = botones.transform;

        int j = 0;
       
            // Below level 20 the labels run straight. Level 5 (slot 4) writes 5 to 25 into slots 4
            // to 24, then 4, 3, 2, 1 into slots 3, 2, 1, 0. The backward pass runs only from level 2
            // on.
            if (currentLevel < 20)
            {
                j = calculateLevelGrade;//ES2

                for (; j < 25; j++)
                {
                    Transform child1 = levelsFromWorld.GetChild(j);
                    string assignTextLvl = string.Empty + (currentLevel);
                    child1.GetChild(0).GetComponent<TextMesh>().text = assignTextLvl;
                    currentLevel++;
                }

                // currentLevel served as the counter above, so it is reset before the backward
                // pass counts down from it.
                currentLevel = previousLevel;

                if (currentLevel >= 2)
                {
                    for (int i = calculateLevelGrade - 1; i >= 0; i--)
                    {//ES4

                        Transform child1 = levelsFromWorld.GetChild(i);
                        currentLevel--;
                        child1.GetChild(0).GetComponent<TextMesh>().text = string.Empty + (currentLevel);
                    }
                }
            }
            else
            {//go from max to level
                // From level 20 on, 13 labels are written forward from the level's slot, wrapping
                // slot 24 to 0. Then 13 are written backward from the slot before it, wrapping 0
                // to 24, so the ring stays centred on the current level.
                currentLevel = previousLevel;
                int limitSuperior = calculateLevelGrade + 12;
                int isTocked = 0;
                for (; isTocked <= 12; isTocked++) //critic
                {    //When level is 20 do this

                    Transform child1 = levelsFromWorld.GetChild(calculateLevelGrade);
                    string assignTextLvl = string.Empty + (currentLevel);
                    child1.GetChild(0).GetComponent<TextMesh>().text = assignTextLvl;
                    currentLevel++;

                    if (calculateLevelGrade + 1 == 25)
                        calculateLevelGrade = 0;
                    else
                        calculateLevelGrade++;

                }

                // Restored again so the backward pass starts from the real level and currentLevel
                // leaves this method unchanged.
                currentLevel = previousLevel;

                calculateLevelGrade = currentLevel - 1 - (25 * worldNumber);
                if (calculateLevelGrade >= 25)
                {
                    calculateLevelGrade = System.Math.Abs(calculateLevelGrade - (25 * (worldNumber + 1)));
                }
                limitSuperior = calculateLevelGrade + 12;////ES5

                isTocked = 0;
                for (; isTocked <= 12; isTocked++)
                { //go from level to back

                    // Steps back one slot before writing, so the current slot keeps the label from
                    // the forward pass.
                    if (calculateLevelGrade - 1 == -1)
                        calculateLevelGrade = 24;
                    else
                        calculateLevelGrade = calculateLevelGrade - 1;

                    Transform child1 = levelsFromWorld.GetChild(calculateLevelGrade);
                    currentLevel--;
                    child1.GetChild(0).GetComponent<TextMesh>().text = string.Empty + (currentLevel);
                }

            }
        currentLevel = previousLevel;
    }

    public void changeIconStatus ()
    {
        // Only slots 0 to 4 are classed. For example, with levelMaxPlayed 2, labels 1 and 2 become
        // unlocked with stars, 3 becomes next, and 4 and 5 stay locked.
        for (int i = 0; i <= 4; i++)
        {
            Transform child1 = levelsFromWorld.GetChild(i);
            int childInt = int.Parse(child1.GetChild(0).GetComponent<TextMesh>().text);

            if (childInt == levelMaxPlayed+1)
            {//How to localice the next level to Play(portrait)
                child1.GetComponent<MeshFilter>().mesh = siguiente;
                // The portrait is bound to the next-level button, then told its label and its slot
                // index i.
                portrait.GetComponent<MoveOnPathSE>().child = child1;


                int world = worldNumberReturn(currentLevel);
                var limitSuperior= currentLevel - 1 - (25 * world);
               
                portrait.GetComponent<MoveOnPathSE>().setLevel(child1.GetChild(0).GetComponent<TextMesh>().text);
                portrait.GetComponent<MoveOnPathSE>().setCurrentSE(i);

                // The portrait is shown only when the next level is within maxLevel.
                if (childInt <= maxLevel)
                {
                    portraitBand = true;
                }
                else
                {
                    portraitBand = false;
                }

                cleanStars(child1);

                if (portraitBand == false)
                {
                    portrait.SetActive(false);
                }
                else
                {
                    portrait.SetActive(true);
                }

                // A backflvlse of 1 makes the portrait run its move once; the flag is then
                // cleared, so the move repeats only after it is set again.
                if (PlayerPrefs.GetInt("backflvlse") == 1)
                {
                    portrait.GetComponent<MoveOnPathSE>().movePortrait();
                    PlayerPrefs.SetInt("backflvlse", 0);

                }

                portraitPos = int.Parse(child1.GetChild(0).GetComponent<TextMesh>().text);
               
            }
            else if (childInt <= levelMaxPlayed)
            {
                child1.GetComponent<MeshFilter>().mesh = desbloqueado;
                // portraitBand stays true for the rest of the loop once the next button is found.
                // Buttons after it leave the portrait alone, while buttons before it hide it until
                // the next button turns it back on.
                if (portraitBand == false)
                {
                    portrait.SetActive(false);
                }
                fillStars(child1);
            }
            else
            {
                if (portraitBand == false)
                {
                    portrait.SetActive(false);
                }

                child1.GetComponent<MeshFilter>().mesh = bloqueado;
                cleanStars(child1);
            }

        }

        // Cleared so the next call starts with the portrait hidden until a next button is found.
        portraitBand = false;
            
        
    }

    private IEnumerator waitAsecond()
    {
        yield return new WaitForSeconds(1.0f);
    }

    public void SaveStars()
    {
        // Appends one entry per cleared level, in order. The list is never cleared, and only Start
        // calls this, so it is filled once.
        for (int i = 1; i <= SqlQuery.getMaxLevelSE(); i++)
        {
            stars.Add(SqlQuery.getStarsSE(i));
        }
    }

    public void fillStars(Transform child)
    {
        // The label is parsed back to an int. It is only reached for labels up to levelMaxPlayed,
        // which stay inside the list because both come from getMaxLevelSE. A label of 0 or below
        // counts as 0 stars.
        int childInt = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);

        Transform parentStars = child.GetChild(1);

        int starsLocal = 0;
        if (childInt > 0)
            starsLocal = stars[childInt - 1];
        else
            starsLocal = 0;

        // Child 0 of each star holder is its lit overlay, and stars light from holder 2 downward:
        // 3 lights all, 2 lights holders 1 and 2, 1 lights only holder 2, 0 lights none. Any other
        // count leaves the overlays as they are.
        if (starsLocal == 3)
        {

            Transform star1 = parentStars.GetChild(0);
            Transform star1_tail = star1.GetChild(0);//puedo colocarlo
            if (!star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(true);
            }

            star1 = parentStars.GetChild(1);
            star1_tail = star1.GetChild(0);//puedo colocarlo
            if (!star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(true);
            }

            star1 = parentStars.GetChild(2);
            star1_tail = star1.GetChild(0);//puedo colocarlo
            if (!star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(true);
            }
        }


        if (starsLocal == 2)
        {

            Transform star1 = parentStars.GetChild(0);
            Transform star1_tail = star1.GetChild(0);//puedo colocarlo
            if (star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(false);
            }

            star1 = parentStars.GetChild(1);
            star1_tail = star1.GetChild(0);//puedo colocarlo
            if (!star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(true);
            }

            star1 = parentStars.GetChild(2);
            star1_tail = star1.GetChild(0);//puedo colocarlo
            if (!star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(true);
            }
        }

        if (starsLocal == 1)
        {

            Transform star1 = parentStars.GetChild(0);
            Transform star1_tail = star1.GetChild(0);//puedo colocarlo
            if (star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(false);
            }



            star1 = parentStars.GetChild(1);
            star1_tail = star1.GetChild(0);//puedo colocarlo
            if (star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(false);
            }

            star1 = parentStars.GetChild(2);
            star1_tail = star1.GetChild(0);//puedo colocarlo
            if (!star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(true);
            }
        }

        if (starsLocal == 0)
        {
            Transform star1 = parentStars.GetChild(0);
            Transform star1_tail = star1.GetChild(0);//puedo colocarlo
            if (star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(false);
            }

            star1 = parentStars.GetChild(1);
            star1_tail = star1.GetChild(0);//puedo colocarlo
            if (star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(false);
            }

            star1 = parentStars.GetChild(2);
            star1_tail = star1.GetChild(0);//puedo colocarlo
            if (star1_tail.gameObject.activeSelf)
            {
                star1_tail.gameObject.SetActive(false);
            }
        }




    }

    public void cleanStars(Transform child)
    {
        // Turns off all three lit overlays; used for the next and the locked buttons.
        Transform parentStars = child.GetChild(1);
        Transform star1 = parentStars.GetChild(0);
        Transform star1_tail = star1.GetChild(0);//puedo colocarlo
        if (star1_tail.gameObject.activeSelf)
        {
            star1_tail.gameObject.SetActive(false);
        }

        star1 = parentStars.GetChild(1);
        star1_tail = star1.GetChild(0);//puedo colocarlo
        if (star1_tail.gameObject.activeSelf)
        {
            star1_tail.gameObject.SetActive(false);
        }

        star1 = parentStars.GetChild(2);
        star1_tail = star1.GetChild(0);//puedo colocarlo
        if (star1_tail.gameObject.activeSelf)
        {
            star1_tail.gameObject.SetActive(false);
        }
    }

    public void fillNumbers2()
    {
        // Numbers slots from currentLevel - 1 to 24 as slot + 1, so level 3 puts 3 to 25 in slots
        // 2 to 24. After that loop j is 25, so for level 3 the earlier slots 0 and 1 get 26 and
        // 27.
        levelsFromWorld = botones.transform;

        int j = 0;
        j = currentLevel - 1;

        for (; j < 25; j++)
        {//ES6
            Transform child1 = levelsFromWorld.GetChild(j);
            string assignTextLvl = string.Empty + (j + 1);
            child1.GetChild(0).GetComponent<TextMesh>().text = assignTextLvl;
        }
        if (currentLevel > 2)
        {
            for (int i = 0; i < currentLevel - 1; i++)
            {//ES7
                Transform child1 = levelsFromWorld.GetChild(i);
                child1.GetChild(0).GetComponent<TextMesh>().text = string.Empty + (j + i + 1);
            }
        }
    }

    public void stopDrag()
    {
    }

    private int worldNumberReturn(int currentLvl)
    {
        // 25 levels per world: 1 to 25 give 0, 26 to 50 give 1, up to 276 to 300 giving 11. Zero,
        // negatives and anything above 300 also return 0.
        int worldNum = 0;
        if (currentLvl > 0 && currentLvl < 26)
        {
            worldNum = 0;
        }
        else if (currentLvl > 25 && currentLvl < 51)
        {
            worldNum = 1;

        }
        else if (currentLvl > 50 && currentLvl < 76)
        {
            worldNum = 2;

        }
        else if (currentLvl > 75 && currentLvl < 101)
        {
            worldNum = 3;


        }
        else if (currentLvl > 100 && currentLvl < 126)
        {
            worldNum = 4;

        }
        else if (currentLvl > 125 && currentLvl < 151)
        {
            worldNum = 5;

        }
        else if (currentLvl > 150 && currentLvl < 176)
        {
            worldNum = 6;

        }
        else if (currentLvl > 175 && currentLvl < 201)
        {
            worldNum = 7;

        }
        else if (currentLvl > 200 && currentLvl < 226)
        {
            worldNum = 8;

        }
        else if (currentLvl > 225 && currentLvl < 251)
        {
            worldNum = 9;

        }
        else if (currentLvl > 250 && currentLvl < 276)
        {
            worldNum = 10;

        }
        else if (currentLvl > 275 && currentLvl < 301)
        {
            worldNum = 11;

        }

        return worldNum;
    }

    public int returnLevelGrade (float grade)
    {
        // Maps an angle to a level in 14.4-degree bands: (0, 14.4] gives 4, rising by one per band
        // to 25 at 316.8, then 1, 2 and 3 for the last three bands. For example, 100 falls in
        // (86.4, 100.8] and gives 10. Zero, negatives and angles above 360 give 3.
        if (grade > 0 && grade <= 14.4)
        {
            return 4;  
        }
        else if (grade > 14.4 && grade <= 28.8)
        {
            return 5;   
        }
        else if (grade > 28.8 && grade <= 43.2)
        {
            return 6;   
        }
        else if (grade > 43.2 && grade <= 57.6)
        {
            return 7;   
        }
        else if (grade > 57.6 && grade <= 72f)
        {
            return 8;   
        }
        else if (grade > 72f && grade <= 86.4)
        {
            return 9;   
        }
        else if (grade > 0 && grade <= 100.8)
        {
            return 10;   
        }
        else if (grade > 0 && grade <= 115.2)
        {
            return 11;   
        }
        else if (grade > 0 && grade <= 129.6)
        {
            return 12;   
        }
        else if (grade > 0 && grade <= 144f)
        {
            return 13;    
        }
        else if (grade > 0 && grade <= 158.4)
        {
            return 14;    
        }
        else if (grade > 0 && grade <= 172.8)
        {
            return 15;    
        }
        else if (grade > 0 && grade <= 187.2)
        {
            return 16;    
        }
        else if (grade > 0 && grade <= 201.6)
        {
            return 17;    
        }
        else if (grade > 0 && grade <= 216f)
        {
            return 18;    
        }
        else if (grade > 0 && grade <= 230.4)
        {
            return 19;    
        }
        else if (grade > 0 && grade <= 244.8)
        {
            return 20;    
        }
        else if (grade > 0 && grade <= 259.2)
        {
            return 21;    
        }
        else if (grade > 0 && grade <= 273.6)
        {
            return 22;    
        }
        else if (grade > 0 && grade <= 288f)
        {
            return 23;   
        }
        else if (grade > 0 && grade <= 302.4)
        {
            return 24;    
        }
        else if (grade > 0 && grade <= 316.8)
        {
            return 25;   
        }

        else if (grade > 0 && grade <= 331.2)
        {
            return 1;    
        }
        else if (grade > 0 && grade <= 345.6)
        {
            return 2;   
        }
        else if (grade > 0 && grade <= 360f)
        {
            return 3;   
        }
        return 3;
    }

    public float gradesFromEuler(GameObject worldEuler)
    {
        float gradeEuler;


        // Writes the shared grade field. A y of 0 sets it to 0. A y of 180, the form in which
        // Unity reports an X rotation past 90 degrees, sets -180 when x is in (0, 90) and -540
        // otherwise. Any other y leaves grade from an earlier call.
        if (worldEuler.transform.localEulerAngles.y == 0)
            grade = 0;

        if (worldEuler.transform.localEulerAngles.y == 180)
        {
            if (worldEuler.transform.localEulerAngles.x > 0 && worldEuler.transform.localEulerAngles.x < 90)
            {
                grade = -180;
            }
            else
                grade = -540;
        }

        // The X angle added here comes from the world field; the argument is only read for the y
        // and x tests above.
        return gradeEuler = System.Math.Abs(grade + world.transform.localEulerAngles.x);
    }

    IEnumerator changeBG(int wordl)
    {
        // Fades the image out over about 50 frames, at 0.02 of alpha per frame starting from 1,
        // and does nothing when it is already transparent.
        if (bgList[wordl].color.a != 0)
        {
            Color c = bgList[wordl].color;
            for (float alpha = 1f; alpha >= 0; alpha -= 0.02f)
            {
                c = bgList[wordl].color;
                c.a = alpha;
                bgList[wordl].color = c;
                yield return null;
            }
        }
        
    }

    IEnumerator changeBG_color(int wordl)
    {
       // Fades the image in from alpha 0 over about 50 frames, and does nothing when it is already
       // opaque.
       if (bgList[wordl].color.a != 1)
        {
            Color c = bgList[wordl].color;
            for (float alpha = 0f; alpha <= 1; alpha += 0.02f)
            {
                c = bgList[wordl].color;
                c.a = alpha;
                bgList[wordl].color = c;
                yield return null;
            }
        }
    }

    public void movingY()
    {
        // Set on every drag event, so the click released at the end of the drag is ignored by
        // ClickDown.
        clickLock = true;

        // The world is rotated only once the flag is armed and while the scroll stays below 0.35.
        // At 0.35 or above the else branch runs and clamps it.
        if (bandRotateScroll == true && sRect.verticalNormalizedPosition < 0.35) {
            float travelVertical = Input.mousePosition.y - yPos;
            rot = travelVertical * factor;
            float valueScroll = sRect.verticalNormalizedPosition; //value in scrollbar (1= 0; 0= 30)

            // A scroll value of 0.2 gives 0.2 * 360 = 72 degrees before the offset.
            float rotReal = valueScroll * maxSizeMap ; //value in de rotation (0.9= 350)



            rotReal = rotReal - ValueFactor; //factor inclination

            world.transform.eulerAngles = new Vector3(rotReal, 0, 0); //set rotation


            // Truncated, so scroll 0.2 with five levels gives level 1.
            int level = (int)(valueScroll * numLevels);// set level current


            lastScrollPos = sRect.verticalNormalizedPosition; //set last position

            previousLevel = level; //set last level 



            rotAnterior = rotReal;
        }
        else {
            bandRotateScroll = true;

            // The first call arms the rotation and pulls any scroll above 0.35 back to that limit.
            if (sRect.verticalNormalizedPosition > 0.35)
            {
                sRect.verticalNormalizedPosition = 0.35f;
            }
        }
    }

    public void deten()
    {
        move = false;
    }

    public void loadLevelFromOut(string childNumber)
    {
        // The world is fixed at 1, so levelLoad is simply the parsed label. Convert.ToInt32 throws
        // FormatException on non-numeric text.
        int Worldnumber = 1;
        int levelNumber = System.Convert.ToInt32(childNumber);

        Debug.Log("It's working! world: " + Worldnumber + " level: " + levelNumber);

        int levelLoad = 0;

        if (Worldnumber == 1)
            levelLoad = levelNumber;
        else
            levelLoad = (Worldnumber * 10) + levelNumber;


        Debug.Log("Lvl number " + levelLoad);

        // A level opens only if it is at most one past levelMaxPlayed and within maxLevel: with
        // levelMaxPlayed 2, levels 1 to 3 open and 4 and 5 do nothing.
        if (levelLoad <= levelMaxPlayed + 1 && levelLoad <= maxLevel)
        {   //If is able to play------------*
            tittleLevelReq.text = GameControll.instance.dataBase.getGUI_Text("nivel") + " " + levelLoad;
            lvlReqWin.GetComponent<OnlySelectLevel>().ShowWindow();

            panelAll.SetActive(true);

            lvlReqWin.GetComponent<SetConditions>().set();

            int stars = SqlQuery.getStarsSE(levelLoad);

            lvlReqWin.GetComponent<SetConditions>().setStars(stars);

            btnLvlReq.GetComponent<LoadLevel>().SetLevel();


        }
    }

    public void loadLevel(string childNumber)
    {
        // Same flow as loadLevelFromOut, but also asks for the level's leaderboard when a
        // PlayFabLeaderboards instance exists.
        int Worldnumber = 1;
        int levelNumber = System.Convert.ToInt32(childNumber);

        Debug.Log("It's working! world: " + Worldnumber + " level: " + levelNumber);

        int levelLoad = 0;

        if (Worldnumber == 1)
            levelLoad = levelNumber;
        else
            levelLoad = (Worldnumber * 10) + levelNumber;
            

        Debug.Log("Lvl number " + levelLoad);

            if (levelLoad <= levelMaxPlayed +1 && levelLoad <= maxLevel)
            {   //If is able to play------------*
                // The window gets its title, is shown, and the blocking panel is enabled. Then its
                // conditions, the stored star count and the play button's level are set.
                tittleLevelReq.text = GameControll.instance.dataBase.getGUI_Text("nivel")+" "+ levelLoad;
                lvlReqWin.GetComponent<OnlySelectLevel>().ShowWindow();

                panelAll.SetActive(true);

                lvlReqWin.GetComponent<SetConditions>().set();

                int stars = SqlQuery.getStarsSE(levelLoad);

                lvlReqWin.GetComponent<SetConditions>().setStars(stars);

                btnLvlReq.GetComponent<LoadLevel>().SetLevel();

                // The leaderboard request is made only when the singleton exists, so the map works
                // without it.
                if (PlayFabLeaderboards._instance != null)
                {
                    PlayFabLeaderboards._instance.GetLeaderboards(levelLoad, 0);
                }
            }
    }

    public void unlockAll()
    {
        Debug.Log("Desbloqueado");
        // Writes one fixed record through SqlQuery. levelMaxPlayed is read only in Start, so the
        // buttons' unlock state changes only when the map starts again.
        SqlQuery.insertLevelSE(100, 3, 1, 1, 100);
    }
   

    public void OneClickDown()
    {
        // Stores the pointer height from which movingY measures vertical travel.
        yPos = Input.mousePosition.y;
    }

    public void ClickUp()
    {
    }

    public void ClickDown2()
    {
       // Clears the drag lock so the next ClickDown is handled as a tap.
       clickLock = false;
    }
    public void ClickDown(){
        // A click that follows a drag only clears the lock; a plain tap goes on to the raycast.
        if (!clickLock)
        {
            RaycastHit hit;

            hit = new RaycastHit();

            // Only objects with colliders can be hit, so each level button needs a collider.
            bool isHit = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);

            if (isHit == true)
            { //It's a button

                // Buttons are recognised by a name substring, and the level comes from the label
                // in child 0, not from the name.
                if (hit.transform.gameObject.name.Contains("WoolyBlast_Button")) //option
                {
                    string nameLevelSelected = hit.transform.gameObject.name;



                    string childNumber = hit.transform.GetChild(0).GetComponent<TextMesh>().text;

                    loadLevel(childNumber);


                }
                else if (hit.transform.gameObject.name.Contains("eGGameObject")) //option
                {
                    // Hits on this object are counted for as long as the map lives; only the tenth
                    // one loads the named scene, since later counts never equal 10 again.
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
}
