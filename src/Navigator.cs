/*
 * Manages one marker (Neddle) per NPC and shows a marker only while its NPC's block is occluded.
 * createNeddles builds the markers and links each one to its NPC in both directions.
 * doInverseOclusionCulling switches the markers on or off, and Update reruns it whenever the
 * camera yaw moves more than one tower column's worth of degrees. After a short delay, lateStart
 * reads the tower size and starts fixNeddleCrash, which keeps nudging apart markers that share a
 * row and side.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Navigator : MonoBehaviour {
	public Transform leftColumn;
	public Transform rightColumn;
	public Transform neddlePrefab;
	[HideInInspector]public Transform [] neddleArray;
	
	int cols, rens;
	float degreesUnit;
	float lastAngle;
	void Start () {
		StartCoroutine (lateStart ());	
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs (lastAngle-GameControll.instance.cameraControll.transform.eulerAngles.y) > degreesUnit) {
			doInverseOclusionCulling ();
		}
	}
	IEnumerator lateStart() {
		yield return new WaitForSeconds (0.11f);
		cols = GameControll.instance.towerControll.getCol ();
		rens = GameControll.instance.towerControll.getRen ();
		// Integer division rounds down, so 16 columns give 22 and 7 give 51.
		degreesUnit = 360 / cols;
		lastAngle = GameControll.instance.cameraControll.transform.eulerAngles.y;
		StartCoroutine (fixNeddleCrash ());
		doInverseOclusionCulling ();
	}
	public void createNeddles(Transform [] targetsToFollow){
		// Null targets leave null slots, and the later loops skip them.
		neddleArray = new Transform [targetsToFollow.Length];

		for (int i = 0; i < targetsToFollow.Length; i++) {
			if (targetsToFollow [i] != null) {
				neddleArray [i] = Instantiate (neddlePrefab, new Vector3 (leftColumn.position.x, leftColumn.position.y, leftColumn.position.z), transform.rotation);
				neddleArray [i].GetComponent<Neddle> ().npcToFollow = targetsToFollow [i].GetComponent<NPC> ();
				neddleArray [i].GetComponent<Neddle> ().targetToFollow = targetsToFollow [i].GetComponent<NPC> ().spawnPoint;
				
				neddleArray [i].GetComponent<Neddle> ().leftPivot = leftColumn;
				neddleArray [i].GetComponent<Neddle> ().rightPivot = rightColumn;
				neddleArray [i].parent = transform;
				targetsToFollow [i].GetComponent<NPC> ().npcMarker = neddleArray [i].GetComponent<Neddle> ();
			}
		}

		doInverseOclusionCulling ();
	}
	public void doInverseOclusionCulling(){
		for (int i = 0; i < neddleArray.Length; i++) {
			if (neddleArray [i] != null) {
				if (neddleArray [i].GetComponent<Neddle> ().npcToFollow != null && neddleArray [i].GetComponent<Neddle> ().npcToFollow.GetComponent<NPC> ().actualBlock != null) {
					// This inverts normal culling: a visible block hides the marker and an
					// occluded one shows it. An NPC without a block gets no marker.
					if (!neddleArray [i].GetComponent<Neddle> ().npcToFollow.GetComponent<NPC> ().actualBlock.GetComponent<Block> ().ocluded) {
						

						neddleArray [i].GetComponent<Neddle> ().needleOff ();
					} else {
						
						neddleArray [i].GetComponent<Neddle> ().needleOn ();
					}
				} else {
					neddleArray [i].GetComponent<Neddle> ().needleOff ();
				}
			}
		}
		// Sets the reference yaw that Update compares against.
		lastAngle  = GameControll.instance.cameraControll.transform.eulerAngles.y;
	}
	IEnumerator fixNeddleCrash(){

		yield return new WaitForSeconds (0.1f);

		// Records which later markers were moved in this pass, so a later non-matching pair does
		// not reset their offset to 0.
		bool [] shifted = new bool [neddleArray.Length];
		for (int i = 0; i < neddleArray.Length; i++) {
			if (neddleArray [i] != null) {
				for (int j = i+1; j < neddleArray.Length; j++) {
					
					if (neddleArray [j] != null && neddleArray [i].GetComponent<Neddle> ().neddleIsOn && neddleArray [j].GetComponent<Neddle> ().neddleIsOn) {
						if (neddleArray [i].GetComponent<Neddle> ().npcToFollow.ren == neddleArray [j].GetComponent<Neddle> ().npcToFollow.ren
						    && neddleArray [i].GetComponent<Neddle> ().left == neddleArray [j].GetComponent<Neddle> ().left) {
							// Only the later marker of a matching pair that is switched on moves,
							// by 0.3; Neddle adds or subtracts this depending on its side.
							neddleArray [j].GetComponent<Neddle> ().extraX = 0.3f;
							shifted [j] = true;
						} else if (!shifted [j]) {
							neddleArray [j].GetComponent<Neddle> ().extraX = 0;
						}
					}
				}

			}
		}

		// Restarts itself, so the check repeats every 0.1 seconds while the coroutine keeps
		// running.
		StartCoroutine (fixNeddleCrash ());
	}
	
}
