/*
 * Moves the marker along pathToFollow's waypoints on the special-event map and then opens a level
 * through SwipeMap_v4_SpecialEvent. The marker is first placed by setCurrent or setCurrentSE and
 * parented to world. movePortrait then sets it walking after 0.5 s. Update lets the marker pass
 * the first waypoint it reaches and halts it at the second, and waitTime loads leveltocall half a
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveOnPathSE : MonoBehaviour {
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
		// GetInt yields 0 for a missing key, and that 0 falls back to 120.
		if (PlayerPrefs.GetInt ("lvlRateSE") != 0) {
			levelCal = PlayerPrefs.GetInt ("lvlRateSE");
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
			transform.localRotation = pathToFollow.path_objs[CurrentWayPointID].localRotation;

			// Because cont is never reset, only the first arrival continues; any later arrival
			// halts and loads. For example, a marker starting on waypoint 9 passes it, halts on 10
			// with CurrentWayPointID 11 and then loads.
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

			// Resetting here, right after the increment, stops the next frame from reading past
			// the end of path_objs.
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
		// setLevel must have run before this point, or the empty default string is passed.
		Swiper.GetComponent <SwipeMap_v4_SpecialEvent>().loadLevel (leveltocall);
	}

	public void movePortrait(){
		if (gameObject.activeSelf) {			
			StartCoroutine (waitAsecond ());	
		}
	}

	public void setCurrent(int currentLvl) {		
		// With backflvlse 1 the start waypoint is one back, with 0 becoming 24, so the walk
		// finishes on waypoint currentLvl; setCurrentSE repeats this logic unchanged.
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

	public void setCurrentSE(int currentLvl) {		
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
