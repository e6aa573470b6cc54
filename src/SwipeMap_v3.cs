/*
 * Drives a level-select map built as a ring of 25 level buttons, 14.4 degrees apart, on a
 * GameObject that turns about its X axis under vertical drags or an automatic spin. Start reads
 * the maximum level from SqlQuery and loads two world prefabs from Resources under the ring. It
 * then turns the ring by an offset derived from that level's button index, labels the buttons, and
 * sets their meshes and stars. movingY turns the ring by the drag delta and converts the angle to
 * a slot number through gradesFromEuler and returnLevelGrade. When the slot changes it steps
 * currentLevel, relabels the buttons about to come round, and swaps world prefabs at set angle
 * bands. ClickDown turns a tap on a button into loadLevel, and a tap that ends a drag is swallowed
 * through clickLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwipeMap_v3 : MonoBehaviour {
    /// <summary>
    /// Degrees of ring turn per pixel of vertical pointer movement in movingY, before the result is
    /// clamped to plus or minus 15.
    /// </summary>
    public float factor = 0.1f;
    /// <summary>
    /// Forward prefab swaps in movingY only happen while worldNumber is below maxWorlds - 1, so
    /// with 4 the block of levels 76 to 100 (worldNumber 3) never triggers them.
    /// </summary>
    private int maxWorlds = 4;
    /// <summary>
    /// Only used in Start to build the first two prefab names: with 1 they are World01 and World02.
    /// </summary>
    private int currentWorld = 1;
    /// <summary>
    /// Highest level number; movingY stops forward turns at it, and loadLevel does nothing for any
    /// level above it.
    /// </summary>
    private int maxLevel = 100;
    private float xPos, yPos;
    /// <summary>
    /// Degrees added to the ring's X angle by centerLevel to bring the current level's button to
    /// its slot.
    /// </summary>
    private int inicialPotition = 55;
    private int contEgg;
    private float rot;
    private float speed;

    /// <summary>
    /// Euler angles last written to the ring; movingY adds to its X value and writes the whole
    /// vector back, so the angle accumulates here instead of being read back from the transform.
    /// </summary>
    private Vector3 storePos;

    /// <summary>
    /// world is the ring that turns, pos1 gives the local position for each world prefab, and
    /// botones is the parent whose first 25 children are the level buttons, each with a TextMesh
    /// label in child 0 and a star holder in child 1.
    /// </summary>
    public GameObject world, pos1, botones;
    private GameObject world1, world2,Tope1,Tope2;

    public Camera cam;

    private int initialLevel;

    /// <summary>
    /// Gates for the prefab swaps: bandLoadLvl and bandLoadLvl2 are set back to true at the start
    /// of every forward step in movingY, bandLoadLvl3 and bandLoadLvl4 at every backward step, and
    /// each is cleared when its swap runs.
    /// </summary>
    private bool bandLoadLvl = true;
    private bool bandLoadLvl2 = true;
    private bool bandLoadLvl3 = true;
    private bool bandLoadLvl4 = true;
    private bool band;

    /// <summary>
    /// pos counts drag steps and wraps within 0 to 180; grade holds the offset, 0, -180 or -540,
    /// that turns Unity's euler reading into a 0 to 360 angle, and keeps its last value when the Y
    /// angle is neither 0 nor 180.
    /// </summary>
    private int pos, grade;
    private int cont;
    /// <summary>
    /// Set by clickRot; while true, Update spins the ring on its own.
    /// </summary>
    private bool rotationWorld;
    /// <summary>
    /// Set by movingY while dragging is enabled, so the next ClickDown is taken as the end of a
    /// drag and does not open a level.
    /// </summary>
    private bool clickLock;

    /// <summary>
    /// Level number tied to the current slot; Start loads it from SqlQuery, and movingY and Update
    /// step it by one whenever the slot read from the ring angle changes.
    /// </summary>
    public int currentLevel = 1;
    private int numLevel;

    /// <summary>
    /// Cleared by deten; while false, movingY neither turns the ring nor sets clickLock.
    /// </summary>
    public bool move = true;

    /// <summary>
    /// Bounds for movingY: moveUp is false at maxLevel, moveDown is false while at level 1 with the
    /// angle at or below 324 degrees.
    /// </summary>
    private bool moveUp = true, moveDown;

    /// <summary>
    /// Index of the block of 25 levels holding currentLevel, from worldNumberReturn: 0 for levels 1
    /// to 25, up to 3 for 76 to 100.
    /// </summary>
    private int worldNumber;

    public Text tittleLevelReq;
    public GameObject lvlReqWin, btnLvlReq;
    /// <summary>
    /// Meshes for locked buttons, played buttons and the single next unplayed level, applied by
    /// changeIconStatus.
    /// </summary>
    public Mesh bloqueado,desbloqueado,siguiente,bonus;
    public GameObject star;
    public GameObject panelAll;


    private List<string> niveles = new List<string>();
    Dictionary<int, int> levels = new Dictionary<int, int>();
    private Transform levelsFromWorld;

    /// <summary>
    /// Level from SqlQuery at Start; buttons at or below it count as played, and the one just above
    /// it is the next playable level.
    /// </summary>
    private int levelMaxPlayed;
    /// <summary>
    /// In Start it briefly holds a level number so fillNumbers can restore currentLevel; afterwards
    /// it holds the slot number, 1 to 25, that returnLevelGrade last gave, and each new slot is
    /// compared to it.
    /// </summary>
    private int previousLevel;

    public GameObject portrait;
    private int portraitPos;
    /// <summary>
    /// Set while changeIconStatus passes the next-level button, so later buttons in the same pass
    /// do not hide the portrait.
    /// </summary>
    private bool portraitBand;
    Quaternion initialRotation;

    // Use this for initialization
    void Start () {
        speed = 1;
        // Keeps the ring's starting angles; centerLevel adds its offset to their X value.
        storePos = world.transform.eulerAngles;

        currentLevel = SqlQuery.getMaxLevel();
        levelMaxPlayed = currentLevel;


        // With no played levels the map starts at level 1, while levelMaxPlayed stays 0 so only
        // level 1 counts as playable.
        if (currentLevel == 0)
        {
            currentLevel = 1;
        }


        int worldCont = currentWorld + 1;
        // Both prefabs go under the ring at pos1's local position with unit scale, so they turn
        // with it.
        world1 = Instantiate(Resources.Load("World0" + currentWorld)) as GameObject;
        world2 = Instantiate(Resources.Load("World0" + worldCont)) as GameObject;

        world1.transform.SetParent(world.transform);
        world2.transform.SetParent(world.transform);

        world1.transform.localScale = new Vector3(1, 1, 1);
        world2.transform.localScale = new Vector3(1, 1, 1);
        world1.transform.localPosition = pos1.transform.localPosition;
        world2.transform.localPosition = pos1.transform.localPosition;
        // Turns the second prefab about X by the truncated quaternion x component minus 1; for an
        // unrotated prefab that is -1 degree.
        world2.transform.Rotate(new Vector3((int)(world2.transform.localRotation.x - 1), world2.transform.localRotation.y, world2.transform.localRotation.z));

        // centerLevel and fillNumbers read previousLevel, and fillNumbers restores currentLevel
        // from it after counting up, so it must equal currentLevel before those calls.
        previousLevel = currentLevel;
        initialLevel = currentLevel;
        worldNumber = worldNumberReturn(currentLevel);
        initialRotation = world.transform.localRotation;

        // Order matters: the ring is turned first, fillNumbers labels the buttons and sets
        // levelsFromWorld, and changeIconStatus reads those labels through levelsFromWorld.
        centerLevel();
        fillNumbers();
        changeIconStatus();
        // Replaces the level number with the slot number at the new angle, which movingY and
        // Update compare against to detect a slot change.
        previousLevel = returnLevelGrade(gradesFromEuler(world));
    }//start
     /*
     * POS TO CENTER THE ACTUAL LEVEL
     * LOAD WORLD GAMEOBJECTS
     * FILL LEVELS NUMBER OF THE MAPT
     */
    public int getWorld(int lvl)
    {
        // Splits a position within a block of 25 into halves: 1 to 13 gives 1, anything else,
        // including 14 to 25, zero or negatives, gives 2.
        if(lvl >= 1 && lvl <= 13)
        {
            return 1;
        }
        return 2;
    }
    public void centerLevel()
    {
        //We need to got the initial position so we need to know the pos of the glass 
        int CurrentPosGlass = currentLevel - 1 - (25 * worldNumber);
        // With worldNumberReturn this happens only for levels above 100, where worldNumber comes
        // back as 0; level 101 gives |100 - 25| = 75.
        if(CurrentPosGlass >= 25)
        {
            CurrentPosGlass = System.Math.Abs(CurrentPosGlass - (25 * (worldNumber+1)));
        }
       
        //mathf :  1=14.4,2=28.8,3=43.2,4=57.6,5=72,6=86.4,7=100.8,8=115.2,9=129.6,10=144,11=158.4,12=172.8,13=187.2,14=201.6,15=216,16=230.4,17=244.8,18=259.2,19=273.6,20=288,21=302.4,22=316.8,23=331.2,24=345.6.25=360
        inicialPotition = (int)((CurrentPosGlass + 1) * 14.4 - 50.4);
        // Keeps previousLevel equal to currentLevel for fillNumbers, which Start calls next.
        previousLevel = currentLevel;
        Vector3 aux = world.transform.eulerAngles;
        // New X is the current X plus the offset, Y and Z come from storePos, and storePos takes
        // the result so later drags continue from here.
        aux = new Vector3(aux.x + inicialPotition, storePos.y, storePos.z);
        world.transform.eulerAngles = aux;
        storePos = aux;

        int aux2 = worldNumber * 25 + 14;
        //ATTACH THE NEXT COMPONENT



        //world setup
        int worldToTake = 0;
        // Block 0 uses the same prefab index as block 1, so both pick World03 in the swaps below.
        if (worldNumber == 0)
        {
            worldToTake = 1;
        }
        else
        {
            worldToTake = worldNumber;
        }
        int gradesWorld = (int)gradesFromEuler(world);
        // Levels up to 93 (maxLevel - 7) load the prefabs for the current block and the one ten
        // levels ahead; above that world1 becomes WorldEnd.
        if (currentLevel + 7 <= maxLevel)
        { 
            // For levels 1 to 25 the prefabs from Start stay.
            if (currentLevel > 25)
            {
                // The half of the block holding currentLevel decides which of the two prefabs is
                // replaced with World0 followed by worldToTake × 2 + 1.
                if (getWorld(currentLevel - (worldNumber * 25)) == 1)
                {
                    // Destroy only removes the object at the end of the frame, so the old
                    // instance's local position and rotation can still be copied onto the new one
                    // just below.
                    GameObject aux1 = world1;
                    Destroy(world1);
                    world1 = Instantiate(Resources.Load("World0" + (worldToTake * 2 + 1))) as GameObject;
                    world1.transform.SetParent(world.transform);
                    world1.transform.localPosition = aux1.transform.localPosition;
                    world1.transform.localRotation = aux1.transform.localRotation;
                }
                else
                {
                    GameObject aux1 = world2;
                    Destroy(world2);
                    world2 = Instantiate(Resources.Load("World0" + (worldToTake * 2 + 1))) as GameObject;
                    world2.transform.SetParent(world.transform);
                    world2.transform.localPosition = aux1.transform.localPosition;
                    world2.transform.localRotation = aux1.transform.localRotation;
                }
               // The same is done for the level ten ahead in its own block: at level 45 the
               // current level is in the second half of block 1, so world2 becomes World03, and
               // level 55 is in the first half of block 2, so world1 becomes World05.
               if(getWorld(currentLevel+10 - (worldNumberReturn(currentLevel+10) * 25)) == 1)
               { 
                    worldToTake = (worldNumberReturn(currentLevel+10));
                    GameObject aux1 = world1;
                    Destroy(world1);
                    world1 = Instantiate(Resources.Load("World0" + (worldToTake * 2 + 1))) as GameObject;
                    world1.transform.SetParent(world.transform);
                    world1.transform.localPosition = aux1.transform.localPosition;
                    world1.transform.localRotation = aux1.transform.localRotation;
               }
               else
               {
                    worldToTake = (worldNumberReturn(currentLevel+10));

                    GameObject aux1 = world2;
                    Destroy(world2);
                    world2 = Instantiate(Resources.Load("World0" + (worldToTake * 2 + 1))) as GameObject;
                    world2.transform.SetParent(world.transform);
                    world2.transform.localPosition = aux1.transform.localPosition;
                    world2.transform.localRotation = aux1.transform.localRotation;
               }
            }
            else if(currentLevel > 25)
            {
                GameObject aux1 = world1;
                Destroy(world1);
                world1 = Instantiate(Resources.Load("World0" + (worldToTake * 2 + 1))) as GameObject;
                world1.transform.SetParent(world.transform);
                world1.transform.localPosition = aux1.transform.localPosition;
                world1.transform.localRotation = aux1.transform.localRotation;
            }
        }
        else
        {
            // Past level 93 the first prefab becomes WorldEnd and the second shows the current
            // block's prefab, World0 plus worldNumber × 2 + 1; level 95 gives World07.
            GameObject aux1 = world1;
            Destroy(world1);
            world1 = Instantiate(Resources.Load("WorldEnd")) as GameObject;
            world1.transform.SetParent(world.transform);
            world1.transform.localPosition = aux1.transform.localPosition;
            world1.transform.localRotation = aux1.transform.localRotation;

            GameObject aux3 = world2;
            Destroy(world2);
            world2 = Instantiate(Resources.Load("World0" + (worldNumber * 2 + 1))) as GameObject;
            world2.transform.SetParent(world.transform);
            world2.transform.localPosition = aux3.transform.localPosition;
            world2.transform.localRotation = aux3.transform.localRotation;
        }
   
    }

    
    // Update is called once per frame
    void Update () {
       
        // While clickRot has set rotationWorld, the ring turns 6 degrees per second about X every
        // frame.
        if (rotationWorld)
        {
            world.transform.Rotate((Time.deltaTime * 6), 0, 0);
            // Unity reports an X turn between 90 and 270 degrees as (180 - angle, 180, 180) with X
            // brought into 0 to 360; the offsets undo that, so a true 120 reads as X 60 and |-180
            // + 60| = 120, and a true 200 reads as X 340 and |-540 + 340| = 200.
            if (world.transform.localEulerAngles.y == 0)
            {
                grade = 0;
            }
            if (world.transform.localEulerAngles.y == 180)
            {
                if (world.transform.localEulerAngles.x > 0)
                {
                    if (world.transform.localEulerAngles.x < 90)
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
            float speed;
            speed = storePos.x - rot;
            worldNumber = worldNumberReturn(currentLevel);
            //Grade to text
            int newLevel = returnLevelGrade(System.Math.Abs(grade + world.transform.localEulerAngles.x));
            //Aux vars to move between worlds
            int aux;
            // Each frame the slot changes, currentLevel moves on by one; the spin only goes
            // forward, so it never decreases here.
            if (newLevel != previousLevel)
            {
                currentLevel++;
            }
            previousLevel = newLevel;
            // Reaching level 15 of the current block loads World0 plus worldNumber × 2 + 3 into
            // world1, and bandLoadLvl stops this from repeating until movingY sets it again; for
            // worldNumber 1 that is level 40 and World05.
            aux = (worldNumber * 25 + 15);
            if ((currentLevel == aux) && bandLoadLvl)
            {
                GameObject aux1 = world1;
                Destroy(world1);
                world1 = Instantiate(Resources.Load("World0" + (worldNumber * 2 + 3)))as GameObject;
                world1.transform.SetParent(world.transform);
                world1.transform.localPosition = aux1.transform.localPosition;
                world1.transform.localRotation = aux1.transform.localRotation;
                bandLoadLvl = false;
            }
            else
            {
                // At level 2 of any block past the first, world2 becomes World0 plus worldNumber ×
                // 2 + 2; at level 27 that is World04.
                aux = (worldNumber * 25 + 2);
                if ((currentLevel > 25) &&(currentLevel == aux) && bandLoadLvl2)
                {
                     GameObject aux2 = world2;
                     Destroy(world2);
                     world2 = Instantiate(Resources.Load("World0" + (worldNumber * 2 + 2)))as GameObject;
                     world2.transform.SetParent(world.transform);
                     world2.transform.localPosition = aux2.transform.localPosition;
                     world2.transform.localRotation = aux2.transform.localRotation;
                     bandLoadLvl2 = false;
                }
            }
        }
    }//update

    public void clickRot()
    {
        rotationWorld = true;
    }

    bool I_Can_See(GameObject Object)
    {
        // True when the object's collider bounds touch cam's view frustum; the object needs a
        // Collider for the test.
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(cam);
        if (GeometryUtility.TestPlanesAABB(planes, Object.GetComponent<Collider>().bounds))
        {
            return true;
        }
        return false;
    }
    public void fillNumbers()
    {
        // Same index calculation as centerLevel.
        int CurrentPosGlass = currentLevel - 1 - (25 * worldNumber);
        if (CurrentPosGlass >= 25)
        {
            CurrentPosGlass = System.Math.Abs(CurrentPosGlass - (25 * (worldNumber + 1)));
        }
        levelsFromWorld = botones.transform;
        int x = 0;
        // Labels run from the current level's button to the last button, then wrap to button 0,
        // giving 25 consecutive numbers around the ring; level 30 (index 4) writes 30 to 50 on
        // buttons 4 to 24 and 51 to 54 on buttons 0 to 3.
        for (x = CurrentPosGlass; x < 25; x++)
        {
            Transform child = levelsFromWorld.GetChild(x);
            string lvlnumber = "" + currentLevel;
            child.GetChild(0).GetComponent<TextMesh>().text = lvlnumber;
            currentLevel++;
        }
        if (currentLevel > 2)
        {
            for (int y = 0; y < CurrentPosGlass; y++)
            {
                Transform child = levelsFromWorld.GetChild(y);
                child.GetChild(0).GetComponent<TextMesh>().text = "" + currentLevel;
                currentLevel++;
            }
        }
        // currentLevel served as the counter, so it is put back from previousLevel, which must
        // hold the level number on entry.
        currentLevel = previousLevel;
    }
    public void changeIconStatus()
    {
        // Reads each of the 25 labels back with int.Parse, so fillNumbers must have run first and
        // every label must hold an integer.
        for (int x = 0; x <= 24; x++)
        {
            Transform child = levelsFromWorld.GetChild(x);
            int levelNumber = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);
            // Only the button showing one past levelMaxPlayed gets the next-level mesh and the
            // portrait; when that level is maxLevel or above, the portrait stays hidden.
            if (levelNumber == levelMaxPlayed+1)
            {
                child.GetComponent<MeshFilter>().mesh = siguiente;

                if (levelNumber < maxLevel)
                {
                    portraitBand = true;
                }else
                {
                    portraitBand = false;
                }

                cleanStars(child);

                // A backflvl value of 1 in PlayerPrefs opens that level's window straight away and
                // is then reset to 0, so it happens once.
                if (PlayerPrefs.GetInt("backflvl") == 1)
                {
                    loadLevel(child.GetChild(0).GetComponent<TextMesh>().text);
                    PlayerPrefs.SetInt("backflvl", 0);
                }

                portraitPos = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);


                //ajust of portrait
                if (!portraitBand)
                {
                    portrait.SetActive(false);
                }
                else
                {
                    portrait.SetActive(true);
                }
                // The portrait is moved under the ring and given the button's local rotation and
                // position, so it turns with the ring.
                portrait.transform.SetParent(world.transform);

                portrait.transform.localRotation = child.localRotation;
                portrait.transform.localPosition = child.localPosition;


            }
            else if (levelNumber <= levelMaxPlayed)
            {
                // Played levels show their stars; earlier buttons may hide the portrait, but the
                // next-level button shows it again, and buttons after it leave it alone while
                // portraitBand is true.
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
                // Locked buttons get the locked mesh and no stars.
                child.GetComponent<MeshFilter>().mesh = bloqueado;
                cleanStars(child);
            }
            
        }
        // Cleared so the next pass starts with the portrait free to be hidden.
        portraitBand = false;
    }
    public void fillStars(Transform child)
    {
        // The star count comes from SqlQuery for the level on the label; child 1 holds three stars
        // and child 0 of each is switched.
        int auxLvl = int.Parse(child.GetChild(0).GetComponent<TextMesh>().text);
        Transform aux;
        aux = child.GetChild(1);
        int str = SqlQuery.getStars(auxLvl);
        // Stars are lit from the last one backward: 3 lights all, 2 lights the second and third, 1
        // only the third, 0 none; any other count leaves them as they were, and the activeSelf
        // checks skip objects already in the wanted state.
        if (str == 3)
        {
            var child1 = aux.GetChild(0);
            var child2 = child1.GetChild(0);
            if (!(child2.gameObject.activeSelf))
            {
                child2.gameObject.SetActive(true);
            }

             child1 = aux.GetChild(1);
             child2 = child1.GetChild(0);
            if (!(child2.gameObject.activeSelf))
            {
                child2.gameObject.SetActive(true);
            }

             child1 = aux.GetChild(2);
             child2 = child1.GetChild(0);
            if (!(child2.gameObject.activeSelf))
            {
                child2.gameObject.SetActive(true);
            }
        }
        if (str == 2)
        {
            var child1 = aux.GetChild(0);
            var child2 = child1.GetChild(0);
            if (child2.gameObject.activeSelf)
            {
                child2.gameObject.SetActive(false);
            }

            child1 = aux.GetChild(1);
            child2 = child1.GetChild(0);
            if (!(child2.gameObject.activeSelf))
            {
                child2.gameObject.SetActive(true);
            }

            child1 = aux.GetChild(2);
            child2 = child1.GetChild(0);
            if (!(child2.gameObject.activeSelf))
            {
                child2.gameObject.SetActive(true);
            }
        }
        if (str == 1)
        {
            var child1 = aux.GetChild(0);
            var child2 = child1.GetChild(0);
            if (child2.gameObject.activeSelf)
            {
                child2.gameObject.SetActive(false);
            }

            child1 = aux.GetChild(1);
            child2 = child1.GetChild(0);
            if (child2.gameObject.activeSelf)
            {
                child2.gameObject.SetActive(false);
            }

            child1 = aux.GetChild(2);
            child2 = child1.GetChild(0);
            if (!(child2.gameObject.activeSelf))
            {
                child2.gameObject.SetActive(true);
            }
        }
        if (str == 0)
        {
            var child1 = aux.GetChild(0);
            var child2 = child1.GetChild(0);
            if (child2.gameObject.activeSelf)
            {
                child2.gameObject.SetActive(false);
            }

            child1 = aux.GetChild(1);
            child2 = child1.GetChild(0);
            if (child2.gameObject.activeSelf)
            {
                child2.gameObject.SetActive(false);
            }

            child1 = aux.GetChild(2);
            child2 = child1.GetChild(0);
            if (child2.gameObject.activeSelf)
            {
                child2.gameObject.SetActive(false);
            }
        }
    }
    public void turnWorld()
    {
    }
    public void cleanStars(Transform child)
    {
        // Does the same as a zero-star count in fillStars: switches off child 0 of all three
        // stars.
        Transform aux;
        aux = child.GetChild(1); //contenedor 3 estrellas
        var child1 = aux.GetChild(0); //estrella
        var child2 = child1.GetChild(0); //LLAMA
        if (child2.gameObject.activeSelf)
        {
            child2.gameObject.SetActive(false);
        }

        child1 = aux.GetChild(1);
        child2 = child1.GetChild(0);
        if (child2.gameObject.activeSelf)
        {
            child2.gameObject.SetActive(false);
        }

        child1 = aux.GetChild(2);
        child2 = child1.GetChild(0);
        if (child2.gameObject.activeSelf)
        {
            child2.gameObject.SetActive(false);
        }
    }
    public void fillNumbers2()
    {
        levelsFromWorld = botones.transform;
        int x = 0;
        
        // Labels buttons by raw index instead of by block: button i gets i + 1 from currentLevel -
        // 1 up, then buttons before it get 26 onward; currentLevel 5 gives 5 to 25 on buttons 4 to
        // 24 and 26 to 29 on buttons 0 to 3, and it expects currentLevel from 1 to 25.
        for (x = currentLevel-1; x < 25 ; x++)
        {
           Transform child = levelsFromWorld.GetChild(x);
            string lvlnumber = "" + (x + 1);
            child.GetChild(0).GetComponent<TextMesh>().text = lvlnumber;
        }
        if(currentLevel > 2)
        { 
            for (int y = 0; y < currentLevel -1; y++)
            {
                Transform child = levelsFromWorld.GetChild(y);
                child.GetChild(0).GetComponent<TextMesh>().text = "" + (x+y+1);
            }        
        }
    }
    private void fillLevels()
    {
        levelsFromWorld = botones.transform;
        // Adds currentLevel to numLevel on every call, so the total grows with each call.
        numLevel = numLevel + currentLevel;
        
        foreach (Transform child in levelsFromWorld)
        {
            if (niveles.Contains(child.name))
            {
            }
        }//foreach
    }//fillLevels

    public void stopDrag()
    {
    }

    //Return the world of the currentLvl
    private int worldNumberReturn(int currentLvl)
    {
        // Blocks of 25: 1 to 25 give 0, 26 to 50 give 1, 51 to 75 give 2, 76 to 100 give 3; zero,
        // negatives and values above 100 fall through to 0.
        int worldNumber = 0;
        if ((currentLvl > 0) && (currentLvl < 26))
        {
            worldNumber = 0;
        }
        else if ((currentLvl > 25) && (currentLvl < 51))
        {
            worldNumber = 1;
        }
        else if ((currentLvl > 50) && (currentLvl < 76))
        {
            worldNumber = 2;
        }
        else if ((currentLvl > 75)&& (currentLvl < 101))
        {
            worldNumber = 3;
        }

        return worldNumber;
    }

    public int returnLevelGrade(float grade)
    {
        
        // Maps an angle to a slot, 14.4 degrees each: (0, 14.4] is slot 4, counting up to 25 at
        // (302.4, 316.8], then slots 1, 2 and 3 cover the rest up to 360. Since every earlier test
        // returns, each later one only catches the band above the previous bound; 100 falls in
        // (86.4, 100.8] and gives 10.
        if ((grade > 0) && (grade <= 14.4))
        {
            return 4;
        }
        if ((grade > 14.4) && (grade <= 28.8))
        {
            return 5;
        }
        if ((grade > 28.8) && (grade <= 43.2))
        {
            return 6;
        }
        if ((grade > 43.2) && (grade <= 57.6))
        {
            return 7;
        }
        if ((grade > 57.6) && (grade <= 72))
        {
            return 8;
        }
        if ((grade > 72) && (grade <= 86.4))
        {
            return 9;
        }
        if ((grade > 0) && (grade <= 100.8))
        {
            return 10;
        }




        if ((grade > 0) && (grade <= 115.2))
        {
            return 11;
        }
        if ((grade > 0) && (grade <= 129.6))
        {
            return 12;
        }
        if ((grade > 0) && (grade <= 144))
        {
            return 13;
        }
        if ((grade > 0) && (grade <= 158.4))
        {
            return 14;
        }
        if ((grade > 0) && (grade <= 172.8))
        {
            return 15;
        }
        if ((grade > 0) && (grade <= 187.2))
        {
            return 16;
        }


        if ((grade > 0) && (grade <= 201.6))
        {
            return 17;
        }
        if ((grade > 0) && (grade <= 216))
        {
            return 18;
        }
        if ((grade > 0) && (grade <= 230.4))
        {
            return 19;
        }
        if ((grade > 0) && (grade <= 244.8))
        {
            return 20;
        }
        if ((grade > 0) && (grade <= 259.2))
        {
            return 21;
        }
        if ((grade > 0) && (grade <= 273.6))
        {
            return 22;
        }


        if ((grade > 0) && (grade <= 288))
        {
            return 23;
        }
        if ((grade > 0) && (grade <= 302.4))
        {
            return 24;
        }
        if ((grade > 0) && (grade <= 316.8))
        {
            return 25;
        }
        if ((grade > 0) && (grade <= 331.2))
        {
            return 1;
        }
        if ((grade > 0) && (grade <= 345.6))
        {
            return 2;
        }
        if ((grade > 0) && (grade <= 360))
        {
            return 3;
        }




        // Zero, negatives and angles above 360 give 3, the same as the last band.
        return 3;
    }



    public float gradesFromEuler(GameObject worldEuler)
    {
        
        //Grade to text
        float aux;
        // Same correction as in Update, and it leaves the offset in the shared grade field. The Y
        // angle comes from the argument but the X angle from the world field, so the result holds
        // only when world itself is passed, as every call here does.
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
     

        return aux = System.Math.Abs(grade + world.transform.localEulerAngles.x);

    }//grades from euler

    /*
     * MAKE THE WORLD MOVE
     * AND ADJUST THE NUMBERS IN THE BUTTONS , BALL
     * 
     * **/
    public void movingY()
    {
        float speed;
        // Pointer movement since the last call; yPos is set at the end of this method and by
        // OneClickDown.
        speed = (Input.mousePosition.y - yPos);
        rot = speed * factor;
        Debug.Log("ROT " + rot);
        // Clamping keeps one call to at most 15 degrees, just over one 14.4-degree slot.
        if (rot >= 15)
        {
            rot = 15;
        }
        if (rot <= -15)
        {
            rot = -15;
        }

        // Any drag call while dragging is enabled marks the press as a drag, so ClickDown ignores
        // the next tap.
        if (move)
        {
            clickLock = true;
        }

        if (move)
        {
            // A downward pointer move steps forward to higher levels; no movement or upward
            // movement takes the backward branch.
            if (speed < 0)
            {
                Debug.Log(" WORLD " + worldNumber + " C " + currentLevel);
                // At maxLevel the ring no longer turns forward.
                if (currentLevel == maxLevel)
                {
                    moveUp = false;
                }
                else
                {
                    moveUp = true;
                }

              
                if (moveUp)
                {
                    cont++;
                    bandLoadLvl = true;
                    bandLoadLvl2 = true;
                    // rot is negative here, so subtracting it raises the X angle; a 50-pixel
                    // downward move at factor 0.1 gives -5 and adds 5 degrees.
                    storePos = new Vector3((storePos.x - rot), storePos.y, storePos.z);
                    world.transform.eulerAngles = storePos;

                    if (world.transform.localEulerAngles.y == 0)
                    {
                        grade = 0;
                    }
                    if (world.transform.localEulerAngles.y == 180)
                    {
                        if (world.transform.localEulerAngles.x > 0)
                        {
                            if (world.transform.localEulerAngles.x < 90)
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
                    //Grade to text
                    int newLevel = returnLevelGrade(System.Math.Abs(grade + world.transform.localEulerAngles.x));
                    float speed2;
                    speed2 = storePos.x - rot;
                    worldNumber = worldNumberReturn(currentLevel);
                    //Aux vars to move between worlds

                    //Only if the grade is diferent from the BACKGROUND i add a lvl
                    if (newLevel != previousLevel)
                    {
                        // At most one level step per call, however far the angle moved.
                        currentLevel++;
                    }
                    //Only if the currente level is different to the previous i change the numbers
                    if (currentLevel != previousLevel)
                    {
                        int lastVisitedLvl = int.Parse(levelsFromWorld.GetChild(24).GetChild(0).GetComponent<TextMesh>().text);

                        Debug.Log("world " + worldNumber);
                        // Index of the current level's button within its block.
                        int selectedIndex = (currentLevel - 1) - (25 * worldNumber);

                        // From level 3 on, the buttons 3, 4 and 5 places ahead, wrapping past
                        // button 24 to button 0, are relabeled with the levels they will show; at
                        // level 24 (index 23) buttons 1, 2 and 3 get 27, 28 and 29.
                        if (currentLevel > 2)
                        {
                            if ((selectedIndex + 3) < 25)
                            {
                                Transform aux1 = levelsFromWorld.GetChild(selectedIndex + 3);
                                aux1.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel + 3);
                            }
                            else
                            {
                                int wrappedIndex = (selectedIndex + 3) - 25;
                                Transform aux1 = levelsFromWorld.GetChild(wrappedIndex);
                                aux1.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel + 3);
                            }

                            if ((selectedIndex + 4) < 25)
                            {
                                Transform aux1 = levelsFromWorld.GetChild(selectedIndex + 4);
                                aux1.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel + 4);
                            }
                            else
                            {
                                int wrappedIndex = (selectedIndex + 4) - 25;
                                Transform aux1 = levelsFromWorld.GetChild(wrappedIndex);
                                aux1.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel + 4);
                            }

                            if ((selectedIndex + 5) < 25)
                            {
                                Transform aux1 = levelsFromWorld.GetChild(selectedIndex + 5);
                                aux1.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel + 5);
                            }
                            else
                            {
                                int wrappedIndex = (selectedIndex + 5) - 25;
                                Transform aux1 = levelsFromWorld.GetChild(wrappedIndex);
                                aux1.GetChild(0).GetComponent<TextMesh>().text = "" + (currentLevel + 5);
                            }

                            // Meshes and stars are refreshed after the relabel so they match the
                            // new numbers.
                            changeIconStatus();
                        }
                    }

                    // The integer angle selects where prefabs swap: between 227 and 237 degrees
                    // world1 becomes World0 plus worldNumber × 2 + 3, and between 344 and 354
                    // world2 becomes World0 plus worldNumber × 2 + 2; in block 1 those are World05
                    // and World04.
                    int aux2 = (int)(gradesFromEuler(world));
                    int aux = worldNumber * 25 + 15;
                    Debug.Log("AUX PROM " + aux + " WORLD " + worldNumber + " C " + currentLevel);
                    //ATTACH THE NEXT COMPONENT
                    if ((currentLevel + 7) <= maxLevel  && worldNumber < (maxWorlds - 1))
                    {
                        if ((aux2 > 227 && aux2 < 237 && bandLoadLvl))
                        {
                            GameObject aux1 = world1;
                            Destroy(world1);
                            world1 = Instantiate(Resources.Load("World0" + (worldNumber * 2 + 3))) as GameObject;
                            world1.transform.SetParent(world.transform);
                            world1.transform.localPosition = aux1.transform.localPosition;
                            world1.transform.localRotation = aux1.transform.localRotation;
                            bandLoadLvl = false;
                        }
                        else
                        {
                            aux = worldNumber * 25 + 2;
                            if ((aux2 > 344 && aux2 < 354))
                            {
                                GameObject aux1 = world2;
                                Destroy(world2);
                                world2 = Instantiate(Resources.Load("World0" + (worldNumber * 2 + 2))) as GameObject;
                                world2.transform.SetParent(world.transform);
                                world2.transform.localPosition = aux1.transform.localPosition;
                                world2.transform.localRotation = aux1.transform.localRotation;
                                bandLoadLvl2 = false;
                            }
                        }
                    }
                    else
                    {
                        GameObject aux1 = world1;
                        Destroy(world1);
                        world1 = Instantiate(Resources.Load("WorldEnd")) as GameObject;
                        world1.transform.SetParent(world.transform);
                        world1.transform.localPosition = aux1.transform.localPosition;
                        world1.transform.localRotation = aux1.transform.localRotation;
                    }



                    // Stores the slot number so the next call can tell whether the slot changed.
                    previousLevel = newLevel;
                    pos++;


                    // pos wraps to 0 at 180 going forward and to 180 at 0 going back.
                    if (pos >= 180)
                    {
                        pos = 0;
                    }


                }
            }
            else
            {
                // Uses the grade left by the previous turn, before this call moves the ring; at
                // level 1 the ring cannot turn back at or below 324 degrees, the angle centerLevel
                // gives level 1 on a ring starting at 0.
                int grade2 = (int)System.Math.Abs(grade + world.transform.localEulerAngles.x);
                Debug.Log("AUX GRADE " + grade2 + " C " + currentLevel + " Previous " + previousLevel);
                //initial grade 
                if (currentLevel == 1 && grade2 <= 324)
                {
                    moveDown = false;
                }
                else
                {
                    moveDown = true;
                }

                if (moveDown)
                {
                    // rot is zero or positive here, so the X angle drops or stays.
                    storePos = new Vector3((storePos.x - rot), storePos.y, storePos.z);
                    world.transform.eulerAngles = storePos;

                    if (world.transform.localEulerAngles.y == 0)
                    {
                        grade = 0;
                    }
                    if (world.transform.localEulerAngles.y == 180)
                    {
                        if (world.transform.localEulerAngles.x > 0)
                        {
                            if (world.transform.localEulerAngles.x < 90)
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


                    //Grade to text

                    bandLoadLvl3 = true;
                    bandLoadLvl4 = true;
                    cont--;
                    pos--;
                    if (pos <= 0)
                    {
                        pos = 180;
                    }
                    float speed2;
                    speed2 = storePos.x - rot;
                    int newLevel = returnLevelGrade(System.Math.Abs(grade + world.transform.localEulerAngles.x));
                    //Aux vars to move between worlds

                    if (newLevel != previousLevel)
                    {
                        // currentLevel goes down by one when the slot changes.
                        currentLevel--;
                    }
                    worldNumber = worldNumberReturn(currentLevel);
                    
                    if (currentLevel != previousLevel)
                    {
                      
                        if (currentLevel > -2)
                        {
                            int lastVisitedLvl = int.Parse(levelsFromWorld.GetChild(24).GetChild(0).GetComponent<TextMesh>().text);

                            worldNumber = worldNumberReturn(currentLevel);
                            int selectedIndex = (currentLevel - 1) - (25 * worldNumber);


                            // Level 0, reached by stepping back from level 1, gives index -1 and
                            // is treated as button 0.
                            if (selectedIndex == -1)
                            {
                                selectedIndex = 0;
                            }
                            Transform nextChild;
                            // The current button is labeled one less than the button after it and
                            // the button before it two less, wrapping between buttons 0 and 24; at
                            // level 26 (index 0) with 27 on button 1, button 0 gets 26 and button
                            // 24 gets 25.
                            if ((selectedIndex + 1) == 25)
                            {
                                nextChild = levelsFromWorld.GetChild(0);
                            }
                            else
                            {
                                nextChild = levelsFromWorld.GetChild(selectedIndex + 1);
                            }

                            int valueLvl = int.Parse(nextChild.GetChild(0).GetComponent<TextMesh>().text);
                            Transform aux1 = levelsFromWorld.GetChild(selectedIndex);
                            aux1.GetChild(0).GetComponent<TextMesh>().text = "" + (valueLvl - 1);
                            Transform aux3;
                            if ((selectedIndex - 1) < 0)
                            {
                                aux3 = levelsFromWorld.GetChild(24);
                            }
                            else
                            {
                                aux3 = levelsFromWorld.GetChild(selectedIndex - 1);
                            }
                            aux3.GetChild(0).GetComponent<TextMesh>().text = "" + (valueLvl - 2);
                        }

                        changeIconStatus();
                    }

                    int aux2 = (int)(gradesFromEuler(world));
                    int aux = worldNumber * 25 + 14;

                    // Backward swaps only from level 4 on: between 227 and 237 degrees world1
                    // becomes World0 plus worldNumber × 2 + 2, and between 344 and 354 world2
                    // becomes World0 plus worldNumber × 2; in block 1 those are World04 and
                    // World02.
                    if ((currentLevel - 3) > 0)
                    {
                        if ((aux2 > 227 && aux2 < 237 && bandLoadLvl3))
                        {
                            GameObject aux1 = world1;
                            Destroy(world1);
                            world1 = Instantiate(Resources.Load("World0" + (worldNumber * 2 + 2))) as GameObject;
                            world1.transform.SetParent(world.transform);
                            world1.transform.localPosition = aux1.transform.localPosition;
                            world1.transform.localRotation = aux1.transform.localRotation;
                            bandLoadLvl3 = false;
                        }
                        else
                        {
                            aux = worldNumber * 25 + 2;
                            if ((aux2 > 344 && aux2 < 354) && bandLoadLvl4)
                            {
                                Debug.Log("Cambio world 2 " + worldNumber+"GRADES "+(aux2));
                                GameObject aux1 = world2;
                                Destroy(world2);
                                world2 = Instantiate(Resources.Load("World0" + (worldNumber*2))) as GameObject;
                                world2.transform.SetParent(world.transform);
                                world2.transform.localPosition = aux1.transform.localPosition;
                                world2.transform.localRotation = aux1.transform.localRotation;
                                bandLoadLvl4 = false;
                            }
                        }
                    }

                    previousLevel = newLevel;
                }
            }
        }

        // Runs on every call, including when move is false or a bound stopped the turn, so the
        // next delta starts from this pointer position.
        yPos = Input.mousePosition.y;
    }//moving Y

    public void deten()
    {
        // Stops drag turning and drag detection in movingY while move stays false.
        move = false;
    }
    public void OneClickDown()
    {
        // Records the press position so the first movingY call measures from it.
        yPos = Input.mousePosition.y;
    }
    public void loadLevel(string childNumber)
    {
        
        // world is fixed at 1, so lvlNumber is the parsed level; Convert.ToInt32 throws if the
        // label is not a number.
        int world = 1; //GET WORLD
        int level = Convert.ToInt32(childNumber);//get level 
        Debug.Log("It's working! world: " + world + " level: " + level);

        int lvlNumber = 0;

        if (world == 1)
        {
            lvlNumber = level;
        }
        else
        {
            lvlNumber = (world * 10) + level;
        }

        Debug.Log("Lvl number " + lvlNumber);

        // Opens the window only for levels up to one past levelMaxPlayed and not above maxLevel;
        // other levels do nothing.
        if (lvlNumber <= (levelMaxPlayed + 1) && lvlNumber <= maxLevel)
        {
            // The title is the text that getGUI_Text returns for "nivel", followed by the number.
            tittleLevelReq.text = GameControll.instance.dataBase.getGUI_Text("nivel") + " " + lvlNumber;

            // iTween scales the window to full size over 0.7 seconds while panelAll is shown;
            // SetConditions on the window and LoadLevel on its button are then updated, with the
            // level's star count passed to setStars.
            iTween.ScaleTo(lvlReqWin, new Vector3(1, 1, 1), 0.7f);
            panelAll.SetActive(true);

            lvlReqWin.GetComponent<SetConditions>().set();

            int auxStr = SqlQuery.getStars(lvlNumber);
            lvlReqWin.GetComponent<SetConditions>().setStars(auxStr);

            btnLvlReq.GetComponent<LoadLevel>().SetLevel();

        }
    }
    public void ClickDown()
    {
        // After a drag, clickLock swallows this press and is cleared, so only a press with no drag
        // since the last one is handled.
        if (!clickLock)
        {
            RaycastHit hit;
            hit = new RaycastHit();
            // Raycast from the main camera through the pointer; only objects with colliders can be
            // hit.
            bool didHit = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);

            if (didHit)
            {
                Debug.Log("Hit " + hit.transform.gameObject.name);
                // Buttons are recognized by name, and the level comes from their label, not from
                // the name.
                if (hit.transform.gameObject.name.Contains("WoolyBlast_Button"))
                {
                    string nombre = hit.transform.gameObject.name;
                    string childNumber = hit.transform.GetChild(0).GetComponent<TextMesh>().text;
                    loadLevel(childNumber);
                }else if (hit.transform.gameObject.name.Contains("eGGameObject"))
                {
                    // The tenth tap on an object whose name contains eGGameObject loads the scene
                    // named s; later taps push the count past 10 and load nothing.
                    contEgg++;
                    if (contEgg == 10)
                    {
                        SceneManager.LoadScene("s");
                    }
                }
            }
            else
            {
            }
        }else
        {
            clickLock = false;
        }
    }//ClickDown

}//SwipeMap_V3
