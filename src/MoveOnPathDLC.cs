/*
 * Walks the marker along pathToFollow's waypoints on the DLC map and then opens a level.
 * setCurrent or setCurrentSE parents the marker to world and places it on a waypoint, and
 * movePortrait starts the walk 0.5 s later. Update carries the marker past the first waypoint it
 * reaches. At the second waypoint it stops, and 0.5 s later it passes leveltocall from setLevel to
 * SwipeMap_SpecialLeveles.loadLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveOnPathDLC : MonoBehaviour {
	public PathEditor pathToFollow;
	public int CurrentWayPointID;
	public float speed;
	private float reachDistance = 0.1f;
	public float rotationSpeed = 5f;
	Vector3 last_position;
	Vector3 current_position;
	private string leveltocall = string.Empty;

	public Mesh siguiente;
	private bool moveWait = true;
	public GameObject Swiper; 
	public GameObject world; 
	private int currentNodo;
	private int cont;
	private bool moveOn;
	public Transform child;
	private int levelCal = 120;
	public GameObject winRateUs;
		// Use this for initialization
	void Start () {
		last_position = transform.position;
		// A stored 0, which GetInt also returns for a missing key, keeps the default 120.
		if (PlayerPrefs.GetInt ("lvlRateDLC") != 0) {
			levelCal = PlayerPrefs.GetInt ("lvlRateDLC");
		} else {
			levelCal = 120;
		}
	}

	
	// Update is called once per frame
	void Update () {

		if(moveOn){
			float dist = Vector3.Distance(pathToFollow.path_objs[CurrentWayPointID].position, transform.position);
			transform.position = Vector3.MoveTowards(transform.position, pathToFollow.path_objs[CurrentWayPointID].position, Time.deltaTime * speed);
			Quaternion targetRotation = Quaternion.LookRotation(pathToFollow.path_objs[CurrentWayPointID].position - transform.position);
			// The marker takes the target waypoint's localRotation each frame.
			transform.localRotation = pathToFollow.path_objs[CurrentWayPointID].localRotation;

			// cont never resets, so every arrival after the first in this component's lifetime
			// stops and loads. For example, a marker placed on waypoint 4 continues to 5, stops
			// there with CurrentWayPointID 6 and loads 0.5 s later.
			if(dist <= reachDistance ){
				CurrentWayPointID++;
				moveOn = false;
				if(cont == 0){
					moveOn = true;
					cont++;
				}else{
					moveOn = false;
					Debug.Log("OPEN");
					StartCoroutine(waitTime());
				}
			}		

			// Wrapping in the same frame as the increment keeps the next index inside path_objs.
			if(CurrentWayPointID == pathToFollow.path_objs.Count){
				CurrentWayPointID = 0;
			}	
		}

	}

	IEnumerator waitAsecond(){
		yield return new WaitForSeconds (0.5f);
		moveOn = true;
	}

	IEnumerator waitTime(){		
		yield return new WaitForSeconds (0.5f);		
		// leveltocall keeps its empty default unless setLevel ran before the stop.
		Swiper.GetComponent <SwipeMap_SpecialLeveles>().loadLevel (leveltocall);
	}

	public void movePortrait(){
		if (gameObject.activeSelf) {			
			StartCoroutine (waitAsecond ());	
		}
	}

	public void setCurrent(int currentLvl) {		
		// With backflvlDLC 1 the marker starts one waypoint back, with 0 wrapping to 24, so the
		// walk ends on waypoint currentLvl; setCurrentSE below does exactly the same.
		if (PlayerPrefs.GetInt ("backflvlDLC") == 1) {
			if (currentLvl == 0) {
				currentLvl = 24;
			} else {
				currentLvl = currentLvl - 1;
			}
			currentNodo = currentLvl;		
			CurrentWayPointID = currentNodo;		
			transform.SetParent (world.transform);
			transform.localRotation = pathToFollow.path_objs [currentNodo].localRotation;
			transform.position = pathToFollow.path_objs [currentNodo].position;

		} else {		
			currentNodo = currentLvl;		
			CurrentWayPointID = currentNodo;		
			transform.SetParent(world.transform);
			transform.localRotation = pathToFollow.path_objs[currentNodo].localRotation;
			transform.position = pathToFollow.path_objs[currentNodo].position;
		}		
	}

	public void setCurrentSE(int currentLvl) {		
		if (PlayerPrefs.GetInt("backflvlDLC") == 1) {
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
