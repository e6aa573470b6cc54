/*
 * Walks the player's marker along the waypoints in pathToFollow.path_objs and opens levels from
 * the map. setCurrent or setCurrentSE first parents the marker to world and snaps it onto a
 * waypoint. movePortrait then starts movement 1.5 seconds later, and Update steps toward the
 * current waypoint, going on past the first waypoint reached and stopping at the next. ShowWindow
 * works apart from the walk: it loads the level after the highest one SqlQuery reports, unless one
 * of several conditions holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveOnPath : MonoBehaviour {
	public PathEditor pathToFollow;
	public int CurrentWayPointID;
	public float speed;
	private float reachDistance = 0.1f;
	public float rotationSpeed = 5f;
	Vector3 last_position;
	Vector3 current_position;
	private string leveltocall = string.Empty;
    private bool alreadyMovedThePortrail;

    public Mesh siguiente;
    private bool moveWait = true;
	public GameObject Swiper; 
	public GameObject world;
	public WindowAnimation jarWindow;
	private int currentNodo;
	private int cont;
	private bool moveOn;
	public Transform child;
    private int levelCal = 70;
    private int levelNext = 160;
    public GameObject winRateUs;
    public GameObject WW;
    public GameObject PromoWin;
    public UnityEngine.UI.Button btnShowStore;

    bool isFirstTime = true;

    [Header("VFX")]
    public GameObject nextLevelVFX;
    Vector3 nextDistance = Vector3.zero;
		// Use this for initialization
	void Start () {
		last_position = transform.position;
        // PlayerPrefs.GetInt returns 0 for a missing key, so 0 counts as unset and the defaults 70
        // and 160 apply.
        if (PlayerPrefs.GetInt("lvlRate") != 0)
        {
            levelCal = PlayerPrefs.GetInt("lvlRate");
        }
        else
        {
            levelCal = 70;
        }

        if (PlayerPrefs.GetInt("lvlNext") != 0)
        {
            levelNext = PlayerPrefs.GetInt("lvlNext");
        }
        else
        {
            levelNext = 160;
        }
    }
    
	// Update is called once per frame
	void Update () {

		if(moveOn){
			float dist = Vector3.Distance(pathToFollow.path_objs[CurrentWayPointID].position, transform.position);
			transform.position = Vector3.MoveTowards(transform.position, pathToFollow.path_objs[CurrentWayPointID].position, Time.deltaTime * speed);
			Quaternion targetRotation = Quaternion.LookRotation(pathToFollow.path_objs[CurrentWayPointID].position - transform.position);
			// Orientation is copied from the target waypoint's localRotation each frame.
			transform.localRotation = pathToFollow.path_objs[CurrentWayPointID].localRotation;

            // nextDistance is the last waypoint reached and starts at the origin. The check runs
            // after this frame's step, and isFirstTime limits it to one effect, parented to the
            // waypoint now targeted.
            if(Vector3.Distance(transform.position, nextDistance) < 0.1f && isFirstTime)
            {
                UnlockLevelVFX(pathToFollow.path_objs[CurrentWayPointID].transform);
            }

			// cont is only ever incremented, so only the first arrival in the component's lifetime
			// keeps moveOn set. For example, a marker placed on waypoint 4 reaches it at once,
			// moves on to 5 and stops there with CurrentWayPointID 6.
			if(dist <= reachDistance ){		
				nextDistance = pathToFollow.path_objs[CurrentWayPointID].transform.position;
                CurrentWayPointID++;
				moveOn = false;
				if(cont == 0){
					moveOn = true;
					cont++;
				}else{
					moveOn = false;
				}

                
			}		

			// The wrap runs in the same frame as the increment, so the next frame never indexes
			// past the list.
			if(CurrentWayPointID == pathToFollow.path_objs.Count){
				CurrentWayPointID = 0;
			}	
		}

	}

    public void UnlockLevelVFX(Transform target)
    {
        Instantiate(nextLevelVFX, target);
        isFirstTime = false;
    }

	IEnumerator waitAsecond(){
		yield return new WaitForSeconds (1.5f);
		moveOn = true;
	}

	IEnumerator waitTime(){		
			yield return new WaitForSeconds (2.5f);		
			if(PlayerPrefs.GetInt("EventoVisto") == 1 || PlayerPrefs.GetInt("EventoVisto2") == 1){			
				Swiper.GetComponent <SwipeMap_v4>().loadLevel (leveltocall);
			}
		
	}
	public void ShowWindow() {
		int lvl = SqlQuery.getMaxLevel();

		int special = 22;
		int specialSE = 13;
		int worldNumbernew = GameControll.instance.GetWorldNumber(lvl);
		// For world 0 this gives 3, and for world 1 it gives 28.
		int jarLevelNew = (worldNumbernew + 1) * 25 - special;

		// The next level loads only when lvl matches none of the listed levels, the jar level or
		// the last playable level, WinStars is not 1 and jarWindow is closed; for example, max
		// level 10 in world 0 loads "11".
		if (lvl != 4 && lvl != 9 && lvl != 17 && lvl != GameControll.instance.numberPlayableLevelsInGame
			&& PlayerPrefs.GetInt("WinStars") != 1 && lvl != (jarLevelNew) && 
			lvl != specialSE && lvl != 24 && jarWindow.IsClosed) {	
			lvl = lvl + 1;	
			Swiper.GetComponent <SwipeMap_v4> ().loadLevel (lvl.ToString ());
			
		}	
	}

	public void movePortrait(){
		if (gameObject.activeSelf) {			
			StartCoroutine (waitAsecond ());	
		}
	}
		
	public void setCurrent(int currentLvl) {		
		// With backflvl 1 the marker starts one waypoint back, with 0 wrapping to 24, so a later
		// walk ends on waypoint currentLvl. alreadyMovedThePortrail allows this only once; later
		// calls place the marker directly.
		if (PlayerPrefs.GetInt("backflvl") == 1 && !alreadyMovedThePortrail) {
			if (currentLvl == 0) {
				currentLvl = 24;
			} else {
				currentLvl = currentLvl - 1;
			}
				currentNodo = currentLvl;		
				CurrentWayPointID = currentNodo;		
				transform.SetParent(world.transform);
				transform.localRotation = pathToFollow.path_objs [currentNodo].localRotation;
				transform.position = pathToFollow.path_objs [currentNodo].position;
			    alreadyMovedThePortrail = true;
			
		}else{		
		currentNodo = currentLvl;		
		CurrentWayPointID = currentNodo;		
		transform.SetParent(world.transform);
		transform.localRotation = pathToFollow.path_objs[currentNodo].localRotation;
		transform.position = pathToFollow.path_objs[currentNodo].position;
		}		
	}

	public void setCurrentSE(int currentLvl) {		
		// Same placement as setCurrent, but keyed on backflvlse and without the once-only guard.
		if (PlayerPrefs.GetInt("backflvlse") == 1) {
			if (currentLvl == 0) {
				currentLvl = 24;
			} else {
				currentLvl = currentLvl - 1;
			}
			currentNodo = currentLvl;		
			CurrentWayPointID = currentNodo;		
			transform.SetParent(world.transform);
			transform.localRotation = pathToFollow.path_objs [currentNodo].localRotation;
			transform.position = pathToFollow.path_objs [currentNodo].position;

		}else{		
			currentNodo = currentLvl;		
			CurrentWayPointID = currentNodo;		
			transform.SetParent(world.transform);
			transform.localRotation = pathToFollow.path_objs[currentNodo].localRotation;
			transform.position = pathToFollow.path_objs[currentNodo].position;
		}		
	}
	public void setLevel(string level){
		leveltocall = level;
	}
		
}
