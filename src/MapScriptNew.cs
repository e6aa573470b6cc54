/*
 * Shows map section images only while they overlap the screen area, and clears them otherwise.
 * Start builds Bounds boxes for three reference rects and then calls changeMap, which starts the
 * cortina coroutine unless a pass is already running. cortina waits 0.1 seconds and then checks
 * every entry of maps against canvasBounds. A section that overlaps and has no sprite gets one
 * loaded from Resources under its own name; a section that does not overlap has its sprite set to
 * null. changeMapV3 and changeMapV2 test only the sections next to an index instead of the whole
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapScriptNew : MonoBehaviour {

	public List<RectTransform> maps = new List<RectTransform> ();
	public RectTransform canvasRect;
	public RectTransform secondRect;
	public RectTransform thirdRect;
	Bounds canvasBounds;
	Bounds secondBounds;
	Bounds thirdBounds;
	Bounds mapBounds;
	Bounds map2Bounds;
	Bounds map3Bounds;
	int indexMap = 0;
	int[] maps2;
	int cont;
	Sprite mapSection;
	RectTransform loaded1,loaded2;
	bool cortinaBusy;

	// Use this for initialization
	void Start () {
		// Each box is centred on the rect's position and sized from sizeDelta, 100 shorter in
		// height; a 1080 by 1920 rect gives a 1080 by 1820 box.
		canvasBounds = new Bounds(new Vector3(canvasRect.position.x,canvasRect.position.y,0),new Vector3(canvasRect.sizeDelta.x,canvasRect.sizeDelta.y-100,1));
		secondBounds = new Bounds(new Vector3(secondRect.position.x,secondRect.position.y,0),new Vector3(secondRect.sizeDelta.x,secondRect.sizeDelta.y-100,1));
		thirdBounds = new Bounds(new Vector3(thirdRect.position.x,thirdRect.position.y,0),new Vector3(thirdRect.sizeDelta.x,thirdRect.sizeDelta.y-100,1));
		maps2 = new int[3];
		// maps2 holds the indexes before, at and after indexMap; with indexMap 0 that is -1, 0 and
		// 1.
		maps2 [0] = indexMap - 1;
		maps2 [1] = indexMap;
		maps2 [2] = indexMap + 1;
		changeMap ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void changeMapV3(){
		
		if (indexMap-1 >= 0) {
			mapBounds = new Bounds(new Vector3 (maps [indexMap-1].position.x, maps [indexMap-1].position.y, 0), new Vector3 (maps [indexMap-1].sizeDelta.x, maps [indexMap-1].sizeDelta.y, 1));
		}
		map2Bounds = new Bounds(new Vector3(maps [indexMap].position.x,maps [indexMap].position.y,0),new Vector3(maps [indexMap].sizeDelta.x,maps [indexMap].sizeDelta.y,1));
		if (indexMap+1 < maps.Count) {
			map3Bounds = new Bounds (new Vector3 (maps [indexMap+1].position.x, maps [indexMap+1].position.y, 0), new Vector3 (maps [indexMap+1].sizeDelta.x, maps [indexMap+1].sizeDelta.y, 1));
		}

		if (indexMap - 1 >= 0 && mapBounds.Intersects (canvasBounds)) {
			if (maps [indexMap - 1].GetComponent <Image> ().sprite == null) {
				mapSection = Resources.Load ((maps [indexMap - 1]).name, typeof (Sprite)) as Sprite;
				maps [indexMap - 1].GetComponent <Image> ().sprite = mapSection;
				// Moving indexMap back makes the next call test the section one further up the
				// list.
				indexMap--;

			}
		} else if (indexMap - 1 >= 0) {
			if (maps [indexMap - 1].GetComponent <Image> ().sprite != null) {
				maps [indexMap - 1].GetComponent <Image> ().sprite = null;
			}
		}
	
		

	}

	public void changeMapV2(){	
		mapBounds = new Bounds(new Vector3(maps [maps2[1]].position.x,maps [maps2[1]].position.y,0),new Vector3(maps [maps2[1]].sizeDelta.x,maps [maps2[1]].sizeDelta.y,1));
		if (mapBounds.Intersects(canvasBounds)) {	

		} else {
			if (maps2 [0] != -1) {
				mapBounds = new Bounds (new Vector3 (maps [maps2 [0]].position.x, maps [maps2 [0]].position.y, 0), new Vector3 (maps [maps2 [0]].sizeDelta.x, maps [maps2 [0]].sizeDelta.y, 1));
				if (mapBounds.Intersects (canvasBounds)) {
					return;
				} else {
					mapBounds = new Bounds (new Vector3 (maps [maps2 [2]].position.x, maps [maps2 [2]].position.y, 0), new Vector3 (maps [maps2 [2]].sizeDelta.x, maps [maps2 [2]].sizeDelta.y, 1));
				}
			}
		}
	}

	IEnumerator cortina(){		
		cortinaBusy = true;
		yield return new WaitForSeconds (0.1f);			
		// The loop variable hides the maps field, so inside the loop maps is the single section
		// being tested.
		foreach (RectTransform maps in maps) {
			mapBounds = new Bounds(new Vector3 (maps.position.x, maps.position.y, 0), new Vector3 (maps.sizeDelta.x, maps.sizeDelta.y, 1));
			if (mapBounds.Intersects (canvasBounds)) {
				if (maps.GetComponent<Image> ().sprite == null) {				
					// The sprite asset must sit in a Resources folder under the section's
					// GameObject name; the as cast leaves null if no Sprite is found.
					mapSection = Resources.Load ((maps).name, typeof (Sprite)) as Sprite;
					maps.GetComponent<Image> ().sprite = mapSection;
				}
			} else {
				maps.GetComponent<Image> ().sprite = null;
				if (maps.GetComponent<Image> ().sprite == null) {
					maps.GetComponent<Image> ().sprite = null;
				}
			}

		}		
		cortinaBusy = false;
	}



	public void changeMap(){
		// Calls that arrive while a pass runs are dropped, not queued.
		if (!cortinaBusy) {
			StartCoroutine (cortina ());
		}
	}

}
