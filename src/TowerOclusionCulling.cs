/*
 * Hides tower block columns on the side facing away from the camera and shows the rest, based on
 * the camera's yaw. After a short delay it reads the column and row counts from the tower
 * controller and runs one pass. Update runs another pass whenever the yaw has moved more than one
 * column's width since the last one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerOclusionCulling : MonoBehaviour {

	int cols;
	int rens;
	float degreesUnit;
	float lastAngle;

	void Start () {
		StartCoroutine (lateStart ());
	}

	IEnumerator lateStart(){
		yield return new WaitForSeconds (0.1f);
		cols = GameControll.instance.towerControll.getCol ();
		rens = GameControll.instance.towerControll.getRen ();
		// With 8 columns each column spans 45 degrees.
		degreesUnit = 360 / cols;
		lastAngle = GameControll.instance.cameraControll.transform.eulerAngles.y;
		doOclusionCulling ();
	}

	// Update is called once per frame
	void Update () {
		// Euler angles wrap at 360, so crossing that point also gives a large difference and
		// triggers a pass.
		if (Mathf.Abs(lastAngle - GameControll.instance.cameraControll.transform.eulerAngles.y) > degreesUnit) {
			doOclusionCulling ();
		}
	}

	public void doOclusionCulling(bool force = false){
		float pointAngle = GameControll.instance.cameraControll.transform.eulerAngles.y;
		// Example with 8 columns and yaw 100: radious = (int)(145/45 % 8) = 3 and center =
		// (int)(280/45 % 8) = 6, so columns 4 and 5 are hidden.
		int radious = (int)((pointAngle +degreesUnit)/ degreesUnit % cols);
		int center = (int)((pointAngle +degreesUnit*(cols/2))/ degreesUnit % cols);
		lastAngle = pointAngle;

		if (center > radious) {
			for (int k = 0; k < cols; k++) {
				hideShowThisCol (k, radious, center,force);
			}
		} else {
			for (int k = 0; k < cols; k++) {
				hideShowThisCol (k, radious, cols,force);
			}
			for (int k = 0; k < radious; k++) {
				hideShowThisCol (k, -1, center,force);
			}
		}
	}
		
	public void hideShowThisCol(int col,int min,int max, bool force = false){
		// Columns strictly between min and max are hidden, except blocks that are still falling.
		// ocludedCol skips the work when the column already matches, unless force is set. Only
		// rows 0 to rens-2 are touched.
		if (col > min && col < max) {
			if (ocludedCol (col) == false || force == true) {
				for (int n = 0; n < rens-1; n++) {
					if (GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().isBussyFalling == false) {
						GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().ocluded = true;
						GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().hideBlock ();
					} else {
						GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().ocluded = false;
						GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().showBlock ();
					}
				}
			}
		} else if (col <= min  || col >= max ) {
			if (ocludedCol (col)  == true || force == true) {
				for (int n = 0; n < rens-1; n++) {
					GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().ocluded = false;
					GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().showBlock ();
				}
			}
		}
	}

	public bool ocludedCol(int col){
		// Returns the ocluded flag of the lowest block in rows 0 to rens-2 that is not falling, or
		// false if every one of them is falling.
		bool allOclud = false;
		for (int n = 0; n < rens-1; n++) {
			if (GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().isBussyFalling == false) {
				if (GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().ocluded == true) {
					return true;
				} else if (GameControll.instance.towerControll.blockGrid [n, col].GetComponent<Block> ().ocluded == false) {
					return false;
				}
			}
		}
		return allOclud;
	}
}
