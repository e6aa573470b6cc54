/*
 * Drives a vertical level-select map. Start loads two world prefabs under the world object and
 * turns it to the angle for currentLevel; fillLevels then marks each level returned by SqlQuery
 * with a cube. EasyTouch drag events pass the vertical finger movement to movingY_v2, which
 * rotates world about x and recomputes currentLevel from the accumulated angle. Releasing a touch
 * on an object named like a level entry looks that name up in niveles and asks GameControll to
 * load it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Swipe_v1 : MonoBehaviour
{
    private float deltaDirection;
    private float deltaElevation;
    private float deltaTime;


    private float rot;
    public GameObject world;
    /// <summary>
    /// Holds the Euler angles of world separately, so x keeps accumulating in storePos rather than
    /// being read back from the transform.
    /// </summary>
    private Vector3 storePos;
    
    public bool move = true;


    /*World loaded*/
    private int cont=0;
    private int pos=0;

    public int currentLevel = 1;
    private int stopHere = 20;

    /* Working with worlds  */
    private int currentWorld = 1; /*Array (World0x)*/
    private int inicialPotition = 24;

    /* LevelList */

    List<string> niveles = new List<string>();

    /// <summary>
    /// Maps a level number, expected to run 1..Count, to its world number.
    /// </summary>
    Dictionary<int, int> levels = new Dictionary<int, int>();


    private GameObject world1;
    private GameObject world2;
    public GameObject pos1;
	
	//------Swip------
	public float factor = 0.1f;
	private float yPos = 0.0f;
	
    void Start()
    {
        storePos = world.transform.eulerAngles;


        
        int a = currentWorld + 1;

        world1 = (GameObject)Instantiate(Resources.Load("World_0" + currentWorld));
        world2 = (GameObject)Instantiate(Resources.Load("World_0" + a));

        world1.transform.SetParent(world.transform);
        world2.transform.SetParent(world.transform);

        world1.transform.localScale = new Vector3(1, 1, 1);
        world2.transform.localScale = new Vector3(1, 1, 1);
        world1.transform.localPosition = pos1.transform.localPosition;
        world2.transform.localPosition = pos1.transform.localPosition;

        world2.transform.Rotate(new Vector3((int)(world2.transform.localRotation.x - 180), world2.transform.localRotation.y, world2.transform.localRotation.z));
        
        // Levels sit 8.3 degrees apart, with level 4 at 0: currentLevel 1 gives (-3) * -8.3 =
        // 24.9, which truncates to 24.
        inicialPotition = (int)((-4 + currentLevel) * -8.3);
        
        Vector3 tarpos = world.transform.eulerAngles;
        tarpos = new Vector3(tarpos.x + inicialPotition, storePos.y, storePos.z);
        world.transform.eulerAngles = tarpos;
        storePos = tarpos;


        fillLevels();

    }

    void fillLevels()
    {

        levels = SqlQuery.getAvailableLevels();
        
        // Keys must run 1..Count with no gaps, or levels[i] throws; for example, levels[3] = 1
        // yields "World01_3".
        for (int i = 1; i <= levels.Count; i++)
        {
            string a = "World0" + levels[i] + "_" + i;
            niveles.Add(a);
        }

        // Level markers are the children of world1's third child (index 2), matched by name.
        Transform mundo = world1.transform.GetChild(2);

        foreach (Transform world in mundo)
        {
            if (niveles.Contains(world.name))
            {
                GameObject primitiveCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                primitiveCube.transform.SetParent(mundo);
                primitiveCube.transform.localPosition = new Vector3(world.transform.localPosition.x, 1.5f, 0);
            }
            
        }
       
    }


   
    private void Update()
    {



    }




    /* -------- Events -------- */
    void OnEnable()
    {
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_Drag += On_Drag;
    }

    void OnDisable()
    {
        // Removing a handler that is not attached does nothing, so detaching again in OnDestroy is
        // harmless.
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_Drag -= On_Drag;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_Drag -= On_Drag;
    }


    void On_Drag(Gesture gesture)
    {
        float angle = gesture.GetSwipeOrDragAngle();
        
        deltaDirection = gesture.deltaPosition.x;
        deltaElevation = gesture.deltaPosition.y;
        this.movingY_v2();

    }

    void On_TouchDown(Gesture gesture)
    {
    }

    void On_TouchUp(Gesture gesture)
    {

        yPos = Input.mousePosition.y;
        
        Debug.Log("clicked");

        bool cross = false;
        GameObject pickObj = null;
        if (gesture.pickedObject != null)
        {
            cross = true;
            pickObj = gesture.pickedObject;
        }

        if (pickObj != null && pickObj.transform.gameObject.name.Contains("World0"))//world
        {
            

            string name = pickObj.transform.gameObject.name;//world
            // Substring(6) drops "World0", so "World01_3" becomes "1_3" and splits into world 1
            // and level 3; a name with no '_' leaves one element, and world_level[1] throws.
            string trim = name.Substring(6);
            string[] world_level = trim.Split('_');

            int world = System.Convert.ToInt32(world_level[0]);
            int level = System.Convert.ToInt32(world_level[1]);

            
            Debug.Log("It's working! world: " + world + " level: " + level);

            if (niveles.Contains(name))
            {
                Debug.Log("Si trae");

                // niveles was filled in key order, so IndexOf + 1 gives the level number back:
                // "World01_3" at index 2 loads level 3.
                GameControll.instance.loadLevelAsync(niveles.IndexOf(name) + 1, "Defend");
            }

        }
    }



    //-------First try of moving
    public void movingY_v2()
    {
        // Moving average of frame time that goes 10% of the way toward each new Time.deltaTime.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        // Rotation for this frame scales with vertical finger movement and frame time.
        rot = deltaElevation * 3 * Time.deltaTime;

        if (move)
        {
            // A deltaElevation of exactly 0 takes the else branch, where rot is 0.
            if (deltaElevation > 0) //Abajo
            {
                if (currentLevel > 0)
                {
                    cont++;
                    storePos = new Vector3(storePos.x + rot, storePos.y, storePos.z);
                    world.transform.eulerAngles = storePos;

                    float curr = storePos.x;
                    // Inverse of the Start formula: x = 24 gives 24 / -8.3 + 4 ≈ 1.11, which
                    // truncates to level 1.
                    currentLevel = (int)((curr) / -8.3 + 4);

                    pos++;
                    if (pos >= 180)
                    {
                        pos = 0;
                    }


                }
            }
            else
            {
                if (currentLevel < stopHere)
                {
                    storePos = new Vector3(storePos.x + rot, storePos.y, storePos.z);
                    world.transform.eulerAngles = storePos;
                    cont--;
                    pos--;
                    if (pos <= 0)
                    {
                        pos = 180;
                    }
                    float curr = storePos.x;
                    currentLevel = (int)((curr) / -8.3 + 4);
                }
            }
        }
    }

    
    
    //fin
}
