/*
 * Runs the on-screen tutorial hints. It locks power-up buttons the player has not unlocked yet,
 * shows the tiger dialog window, slides an avatar with a speech bubble in from either screen edge,
 * and moves a 2D hand and a 3D hand to point at HUD elements, blocks or paths. Progress is tracked
 * by tutorialIndex, compared against tutorialLevel and GameControll.instance.level. Mark methods
 * start a timed coroutine when their step matches, and clean methods or coroutine tails advance
 * the index so the next mark can pass its gate. The busy flag is raised by most coroutines and
 * checked before the counter, portrait and power-up hints start, which keeps them from
 * overlapping. Hand animations are looping iTweens, so they only end through stopHand or
 * stopHand3d.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameTutorial : MonoBehaviour
{

	/// <summary>
	/// Outside special events and DLC maps, locks each power-up whose unlock level is above
	/// maxLevel. A lock disables the button, blanks its count text, shows the matching lock (index
	/// 4 for the color button down to 0 for the block button) and makes the selection feedback
	/// fully transparent. For example, maxLevel 5 with tutorialTNTOnLevel 8 locks the area button
	/// through locks[3]. The comparison is strict, so a button whose unlock level equals maxLevel
	/// is left as it is.
	/// </summary>
	public void disablePowerUps(){
		if(!GameControll.instance.specialEvent && !GameControll.instance.dlcMap ){
			if(GameControll.instance.maxLevel < GameControll.instance.tutorialUnicornOnLevel){
				GameControll.instance.cameraControll.gameHuds.colorPUButton.GetComponent<Button>().interactable = false;
				GameControll.instance.cameraControll.gameHuds.colorPUText.text = String.Empty;
				GameControll.instance.cameraControll.gameHuds.locks[4].gameObject.SetActive(true);
				GameControll.instance.cameraControll.gameHuds.colorPUSeectionFB.color = new Color(0,0,0,0);
			}
			if(GameControll.instance.maxLevel < GameControll.instance.tutorialTNTOnLevel){
				GameControll.instance.cameraControll.gameHuds.areaPUButton.GetComponent<Button>().interactable = false;
				GameControll.instance.cameraControll.gameHuds.areaPUText.text = String.Empty;
				GameControll.instance.cameraControll.gameHuds.locks[3].gameObject.SetActive(true);
				GameControll.instance.cameraControll.gameHuds.areaPUSeectionFB.color = new Color(0,0,0,0);
			}
			if(GameControll.instance.maxLevel < GameControll.instance.tutorialHammerOnLevel){
				GameControll.instance.cameraControll.gameHuds.colPUButton.GetComponent<Button>().interactable = false;
				GameControll.instance.cameraControll.gameHuds.colPUText.text = String.Empty;
				GameControll.instance.cameraControll.gameHuds.locks[2].gameObject.SetActive(true);
				GameControll.instance.cameraControll.gameHuds.colPUSeectionFB.color = new Color(0,0,0,0);
			}
			if(GameControll.instance.maxLevel < GameControll.instance.tutorialPlaneOnLevel){
				GameControll.instance.cameraControll.gameHuds.rowPUButton.GetComponent<Button>().interactable = false;
				GameControll.instance.cameraControll.gameHuds.rowPUText.text = String.Empty;
				GameControll.instance.cameraControll.gameHuds.locks[1].gameObject.SetActive(true);
				GameControll.instance.cameraControll.gameHuds.rowPUSeectionFB.color = new Color(0,0,0,0);
			}
			if(GameControll.instance.maxLevel < GameControll.instance.tutorialWandOnLevel){
				GameControll.instance.cameraControll.gameHuds.blockPUButton.GetComponent<Button>().interactable = false;
				GameControll.instance.cameraControll.gameHuds.blockPUText.text = String.Empty;
				GameControll.instance.cameraControll.gameHuds.locks[0].gameObject.SetActive(true);
				GameControll.instance.cameraControll.gameHuds.blockPUSeectionFB.color = new Color(0,0,0,0);
			}
		}
	}
	
	/// <summary>
	/// Jumps to showTutorialDefend only at three level and step pairs: level 1 or 3 at step 4, or
	/// level 7 at step 3. Any other combination does nothing.
	/// </summary>
	public void disableTutorialDragDefend(){
		if((GameControll.instance.level == 1 && tutorialIndex == 4) ||
		   (GameControll.instance.level == 3 && tutorialIndex == 4) ||
		   (GameControll.instance.level == 7 && tutorialIndex == 3)){
			showTutorialDefend();
		}
	}
	
	//**************************************
	// Dialogo
	//**************************************
	public void onDialogWindowOk(){
		showTutorialDefend();
	}
	/// <summary>
	/// The window's x and z stay where they are, and only y and scale change. Extra-large devices
	/// use scale 0.85 with a base y of -150, and other devices use scale 1 with a base of -200.
	/// Centering drops the base and keeps only the displacement, so a normal device with center
	/// false and displacement 50 ends at y = -150.
	/// </summary>
	public void showDialogWindow(bool buttonOK, string textToShow, string dir, bool center = false, float displacement = 0){
		
		// The tiger sound plays on every call, before any layout is done.
		GameControll.instance.cameraControll.tigerControl.tigerTutorialSound();
			
		if(GameControll.instance.extraLargeDevice){
			dialogWindow.localScale = new Vector3(1f*0.85f,1f*0.85f,1f*0.85f);
            if (!center) {
				dialogWindow.localPosition = new Vector3(dialogWindow.localPosition.x, -150+displacement, dialogWindow.localPosition.z);
            }
            else {
				dialogWindow.localPosition = new Vector3(dialogWindow.localPosition.x, displacement, dialogWindow.localPosition.z);
			}
		}
		else{
            if (!center)
            {
                dialogWindow.localPosition = new Vector3(dialogWindow.localPosition.x, -200+displacement, dialogWindow.localPosition.z);
            }
            else
            {
                dialogWindow.localPosition = new Vector3(dialogWindow.localPosition.x, displacement, dialogWindow.localPosition.z);
            }
			dialogWindow.localScale = new Vector3(1f,1f,1f);
		}
		
		dialogWindow.gameObject.SetActive(true);
		// ShowButtonUI turns the tiger spine and the text to face dir.
		chooseTigerDirection(dir);
		// Without an OK button the window can only be closed through hideDialogWindow or
		// cleanTutorialDefend.
		if(buttonOK){
			dialogOkButton.gameObject.SetActive(true);
		}
		else{
			dialogOkButton.gameObject.SetActive(false);
		}
		dialogText.text = textToShow;
	}
	
	void chooseTigerDirection(string dir){
		ShowButtonUI.chooseTigerDirection(dialogText, spineTigerDialog, dir);
	}

	public void hideDialogWindow(){
		dialogWindow	.gameObject.SetActive(false);
		dialogOkButton	.gameObject.SetActive(false);
		dialogText.text = String.Empty;
	}
	/// <summary>
	/// Resets everything the dialog tutorial may have turned on: the window, the tower mask
	/// together with the camera freeze, and both hand tweens.
	/// </summary>
	public void cleanTutorialDefend(){
		hideDialogWindow();
		unMasckTower();
		stopHand3d();
		stopHand();
		
	}
	
	/// <summary>
	/// The mask and the camera freeze go together, and unMasckTower undoes both. With no mask
	/// assigned, the camera is not frozen either.
	/// </summary>
	public void masckTower(){
		if(towerMask != null){
			towerMask.gameObject.SetActive(true);
			GameControll.instance.cameraControll.doFreezeCamera();
		}
	}
	
	public void unMasckTower(){
		if(towerMask != null){
			towerMask.gameObject.SetActive(false);
			GameControll.instance.cameraControll.doReleaseCamera();
		}
	}
	
	/// <summary>
	/// Places the 3D hand on the block and starts its looping pulse. tutorialUnMarkBlock ends it
	/// through stopHand3d.
	/// </summary>
	public void tutorialMarkBlock(Vector3 positionB){
		hand3d.transform.position = positionB;
		beatCoroutine3d();
	}
	
	public void tutorialUnMarkBlock(Vector3 position){
		stopHand3d();
	}
	
	/// <summary>
	/// Acts only on tutorial levels 1 and 6 when a 3D hand exists. The path loop starts after a 2 s
	/// delay. In Tower mode, tutorial 1 shows "select1". Game level 6 with tutorial 6 shows
	/// "push1", points the 2D hand at the push button and hides the 3D hand, which
	/// tutorialCleanPowerUp shows again later. Other gameplay types show "select2".
	/// </summary>
	public void tutorialMarkSelectionPath(Vector3[] pathToFollow){
		if(tutorialLevel == 1 ||
		   tutorialLevel == 6	){
			if(hand3d!=null){
				StartCoroutine(markSelectionPathCoroutine(pathToFollow));
				if(GameControll.instance.typeGameplay == GameControll.gamplayType.Tower){
					if(tutorialLevel == 1){
						showAvatarOnRight("select1",1.5f);
					}
					if(GameControll.instance.level == 6 &&
					   tutorialLevel == 6	){
						showAvatarOnRight("push1",1.5f);
						pointToLeft(pushButton);
						hand3d.gameObject.SetActive(false);
					}
				}else{
					showAvatarOnRight("select2",1.5f);
				}
			}
		}
	}

	/// <summary>
	/// After a selection in Tower mode, stops the 3D hand and advances. Tutorial 1 step 0 moves to
	/// step 1 and starts the drag hint. Level 6 is forced to step 3, which is the step
	/// tutorialMarkPowerUp requires.
	/// </summary>
	public void tutorialCleanSelectionPath(){
		if((tutorialLevel == 1 && tutorialIndex == 0) ||
		   (GameControll.instance.level == 6 && tutorialLevel == 6)			){
			if(GameControll.instance.typeGameplay == GameControll.gamplayType.Tower){
				stopHand3d();
				tutorialIndex++;
				if(tutorialLevel == 1){
					tutorialMarkDragTower();
				}else{
					tutorialIndex = 3;
				}
				hideAvatarOnRight();
			}
		}
		// In Tower mode the block above has already moved the index off 0, so only a Defend game
		// reaches this. It skips straight to step 4.
		if(tutorialLevel == 1 &&
		   tutorialIndex == 0 && GameControll.instance.typeGameplay == GameControll.gamplayType.Defend
		){
			stopHand3d();
			tutorialIndex = 4;
			hideAvatarOnRight();
		}
	}
	
	/// <summary>
	/// After 2 s, loops the 3D hand along the path every 1.5 s at constant speed, facing the main
	/// camera, until stopHand3d calls iTween.Stop.
	/// </summary>
	private IEnumerator markSelectionPathCoroutine(Vector3[] pathToFollow){
		yield return new WaitForSeconds(2.0f);
		iTween.MoveTo(hand3d, iTween.Hash("path",pathToFollow,"time",1.5f,"movetopath",false,"easetype",iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "looktarget", Camera.main.transform));	
	}
	
	/// <summary>
	/// Stops the tween and parks the 3D hand at the world origin.
	/// </summary>
	public void stopHand3d(){
		if(hand3d!=null){
			iTween.Stop(hand3d);
			hand3d.transform.position = new Vector3(0,0,0);
		}
	}
	/// <summary>
	/// Also hides both pointer images and clears helpDrag, which markDragTowerCoroutine sets.
	/// </summary>
	public void stopHand(){
		if(hand!=null){
			iTween.Stop(hand);
			hand.transform.position = new Vector3(0,0,0);
			handPointLeft.gameObject.SetActive(false);
			handPointRight.gameObject.SetActive(false);
			helpDrag = false;
		}
	}
	
	/// <summary>
	/// A plain method, not a coroutine. It starts an endless iTween punch of 0.2 on x and y lasting
	/// 0.5 s, repeating after a 0.75 s delay, and it lasts until stopHand.
	/// </summary>
	public void beatCoroutine(){
		Hashtable args = new Hashtable();
		args.Add("amount",new Vector3(0.2f,0.2f,0f));
		args.Add("delay",0.75f);
		args.Add("looptype",iTween.LoopType.loop);
		args.Add("time",0.5f);
		iTween.PunchScale(hand.gameObject, args);	
	}
	
	public void beatCoroutine3d(){
		Hashtable args = new Hashtable();
		args.Add("amount",new Vector3(0.2f,0.2f,0f));
		args.Add("delay",0.75f);
		args.Add("looptype",iTween.LoopType.loop);
		args.Add("time",0.5f);
		iTween.PunchScale(hand3d, args);	
	}
	
	/// <summary>
	/// The hand starts after 2 s and the left avatar with "drag1" after 1.5 s.
	/// </summary>
	public void tutorialMarkDragTower(){
		if(tutorialLevel == 1){
			StartCoroutine(markDragTowerCoroutine(2.0f));
			showAvatarOnLeft("drag1",1.5f);
		}
	}
	
	/// <summary>
	/// Needs step 1 and markDrag, which is set only once the drag hint is moving, so a drag before
	/// the hint appears does not advance. It moves to step 2 and calls tutorialMarkStamina, whose
	/// gate expects step 2.
	/// </summary>
	public void tutorialCleanDragTower(){
		if(tutorialLevel == 1 && tutorialIndex == 1 && markDrag){
			tutorialIndex++;
			stopHand();
			tutorialMarkStamina();
		}
	}
	
	/// <summary>
	/// Replays the drag hint after 1 s with no step checks.
	/// </summary>
	public void markDragTower(){
		StartCoroutine(markDragTowerCoroutine(1.0f));
	}
	
	/// <summary>
	/// The hand ping-pongs over 2 s between the HUD dragLeft and dragRight positions with cubic
	/// easing. The left pointer and markDrag follow 0.1 s later.
	/// </summary>
	private IEnumerator markDragTowerCoroutine(float waitTime){
		yield return new WaitForSeconds(waitTime);
		helpDrag = true;
		iTween.MoveTo(hand, iTween.Hash("path",new Vector3[]{GameControll.instance.cameraControll.gameHuds.dragLeft.transform.position,GameControll.instance.cameraControll.gameHuds.dragRight.transform.position},"time",2f,"movetopath",false,"easetype",iTween.EaseType.easeInOutCubic, "looptype", iTween.LoopType.pingPong ));	
		yield return new WaitForSeconds(0.1f);
		handPointLeft.gameObject.SetActive(true);
		handPointRight.gameObject.SetActive(false);	
		markDrag = true;
	}
	
	/// <summary>
	/// Compares key sets only and ignores values, and neither table may be null because Count is
	/// read first. With equal counts it returns true when every key of a is found in b, since
	/// Hashtable keys are unique. With unequal counts it always returns false after logging the
	/// larger table's extra keys. For example, a {x,y} against b {x,y,z} logs z and returns false.
	/// </summary>
	public bool equalHash(Hashtable a, Hashtable b){
		if(a.Count == b.Count){
			foreach(DictionaryEntry A in a){
				bool found = false;
				foreach(DictionaryEntry B in b){
					if(object.Equals(A.Key, B.Key)){
						found = true;
					}
				}
				if(!found){
					Debug.Log("==>> Diferent name on keys (hash A is diferent from B) Not found in A: "+A.Key);
					return false;
				}
			}
			Debug.Log("==>> Hash is fine (hash A is equal to B)");
			return true;
		}else{
			if(a.Count < b.Count){
				Debug.Log("==>> Diferent number of keys (hash A is missing keys)");
				foreach(DictionaryEntry B in b){
					bool found = false;
					foreach(DictionaryEntry A in a){
						if(object.Equals(A.Key, B.Key)){
							found = true;
						}
					}
					if(!found){
						Debug.Log("====>>>> Diferent name on keys (hash A is diferent from B) Not found in A: "+B.Key);
					}
				}
				return false;
			}else{
				foreach(DictionaryEntry A in a){
					bool found = false;
					foreach(DictionaryEntry B in b){
						if(object.Equals(A.Key, B.Key)){
							found = true;
						}
					}
					if(!found){
						Debug.Log("====>>>> Diferent name on keys (hash A is diferent from B) Not found in B: "+A.Key);
					}
				}
				Debug.Log("==>> Diferent number of keys (hash B is missing keys)");
				return false;
			}
		}
	}
	
	/// <summary>
	/// Needs step 2 and markDrag. It swaps the bubble text to "drain1" in place, because the avatar
	/// from "drag1" is still showing.
	/// </summary>
	public void tutorialMarkStamina(){
		if(tutorialLevel == 1 && tutorialIndex == 2 && markDrag){
			StartCoroutine(markStaminaCoroutine());
			changeDialog("drain1");
		}
	}
	
	/// <summary>
	/// Points at the stamina bar for 5 s, then moves to step 3. Step 3 is what the coin counter
	/// hint requires, and the time counter and portrait hints require at least 3.
	/// </summary>
	private IEnumerator markStaminaCoroutine(){
		yield return new WaitForSeconds(1.0f);
		pointToRight(staminaLevel);
		yield return new WaitForSeconds(5.0f);
		tutorialIndex++;
		stopHand();
		hideAvatarOnLeft();
	}
	
	/// <summary>
	/// Shown at step 4. markHealthCoroutine moves it to step 5 after about 6 s.
	/// </summary>
	public void tutorialMarkHealth(){
		if(tutorialLevel == 1 && tutorialIndex == 4){
			StartCoroutine(markHealthCoroutine());
			showAvatarOnLeft("health1",1.5f);
		}
	}
	
	private IEnumerator markHealthCoroutine(){
		yield return new WaitForSeconds(1.0f);
		pointToRight(healthLevel);
		yield return new WaitForSeconds(5.0f);
		tutorialIndex++;
		stopHand();
		hideAvatarOnLeft();
	}
	
	/// <summary>
	/// The coroutine sets showCoinCounter and busy before its first yield, so a repeated call in
	/// the same frame already fails this gate. The coin hint therefore shows at most once.
	/// </summary>
	public void tutorialMarkCoinCounter(){
		if(!showCoinCounter && tutorialLevel == 1 && tutorialIndex == 3 && !busy){
			StartCoroutine(markCoinCounterCoroutine());
		}
	}
	
	private IEnumerator markCoinCounterCoroutine(){
		showCoinCounter = true;
		busy = true;
		showAvatarOnRight("coin1",0.1f);
		yield return new WaitForSeconds(0.5f);
		pointToRight(coinCounter);
		yield return new WaitForSeconds(5.0f);
		stopHand();
		hideAvatarOnRight();
		busy = false;
	}
	
	public void tutorialMarkTimeCounter(){
		// Unlike the coin hint, this fires on any tutorial level up to 5 at step 3 or later.
		if(!showTimeCounter && tutorialLevel <= 5 && tutorialIndex >= 3 && !busy){
			StartCoroutine(markTimeCounterCoroutine());
		}
	}
	
	private IEnumerator markTimeCounterCoroutine(){
		showTimeCounter = true;
		busy = true;
		showAvatarOnRight("time1",0.1f);
		yield return new WaitForSeconds(0.5f);
		pointToRight(timeCounter);
		yield return new WaitForSeconds(5.0f);
		stopHand();
		hideAvatarOnRight();
		busy = false;
	}
	
	/// <summary>
	/// Shows at most once, only on tutorial levels up to 2 at step 3 or later.
	/// </summary>
	public void tutorialMarkPortrait(Transform portrait, bool left){
		if(!showPortrait && tutorialLevel <= 2 && tutorialIndex >= 3 && !busy){
			StartCoroutine(markPortraitCoroutine(portrait, left));
		}
	}
	
	/// <summary>
	/// The avatar appears on the side opposite the portrait.
	/// </summary>
	private IEnumerator markPortraitCoroutine(Transform portrait, bool left){
		showPortrait = true;
		busy = true;
		if(!left){
			showAvatarOnLeft("compass1",0.25f);
		}else{
			showAvatarOnRight("compass1",0.25f);
		}
		yield return new WaitForSeconds(0.5f);
		// The 3D hand is parented to the portrait so it follows it. The offsets are local and
		// mirrored for each side, and the right-side case is also turned 90 degrees on z.
		hand3d.transform.parent = portrait;
		hand3d.transform.rotation = portrait.rotation;
		if(left){
			hand3d.transform.localPosition = new Vector3(-0.3f,-0.3f,0.1f);
		}else{
			hand3d.transform.localPosition = new Vector3(0.3f,-0.3f,-0.1f);
			hand3d.transform.Rotate(new Vector3(0,0,90));
		}
		yield return new WaitForSeconds(5.0f);
		// The hand is reset to the origin while still parented, then detached.
		stopHand3d();
		if(!left){
			hideAvatarOnLeft();
		}else{
			hideAvatarOnRight();
		}
		hand3d.transform.parent = null;
		busy = false;
	}
	
	/// <summary>
	/// Needs tutorialLevel 4 or higher, equal to the current level, step 3, and busy clear. Each
	/// case first grants one charge when the count is zero or below, so the marked button is
	/// usable. Levels 4, 5, 7, 8 and 9 start the pointer coroutine. Level 6 only grants the charge,
	/// because its hint comes from "push1" in tutorialMarkSelectionPath. Other levels do nothing.
	/// </summary>
	public void tutorialMarkPowerUp(){
		if(tutorialLevel >= 4 && tutorialLevel == GameControll.instance.level && tutorialIndex == 3 && !busy){
			
			switch(tutorialLevel){
				case 4:
					if(GameControll.instance.freezeCount <= 0){
						GameControll.instance.freezeCount++;
					}
					StartCoroutine(markPowerUpCoroutine(freezeButton,"freeze"));
				break;
				case 5:
					if(GameControll.instance.inverseCount <= 0){
						GameControll.instance.inverseCount++;
					}
					StartCoroutine(markPowerUpCoroutine(reverseButton,"reverse"));
				break;
				case 6:
					if(GameControll.instance.oneTileCount <= 0){
						GameControll.instance.oneTileCount+=1;
					}
				break;
				case 7:
					if(GameControll.instance.slowmoCounter <= 0){
						GameControll.instance.slowmoCounter++;
					}
					StartCoroutine(markPowerUpCoroutine(slowButton,"slow"));
				break;
				case 8:
					if(GameControll.instance.allTilesCount <= 0){
						GameControll.instance.allTilesCount++;
					}
					StartCoroutine(markPowerUpCoroutine(swapButton,"swap"));
				break;
				case 9:
					if(GameControll.instance.chainSelectionCounter <= 0){
						GameControll.instance.chainSelectionCounter++;
					}
					StartCoroutine(markPowerUpCoroutine(chainButton,"chain"));
				break;
			
			}
			
		}else{
			// Outside the gate, game level 6 with maxLevel 6 still gets one one-tile charge when
			// it has none.
			if(GameControll.instance.maxLevel == 6 && GameControll.instance.level == 6 && GameControll.instance.oneTileCount <= 0){
				GameControll.instance.oneTileCount+=1;
			}
		}
	}
	
	/// <summary>
	/// Raises busy without clearing it, so busy stays set until tutorialCleanPowerUpCoroutine. The
	/// key gets the suffix "1", turning "freeze" into "freeze1", and the hand points left at the
	/// button 2 s later.
	/// </summary>
	private IEnumerator markPowerUpCoroutine(Transform target, string dialogKey){
		busy = true;
		showAvatarOnRight(dialogKey+"1",1.5f);
		yield return new WaitForSeconds(2.0f);
		pointToLeft(target);
	}
	
	/// <summary>
	/// Also makes the 3D hand visible again after the level 6 hint hid it.
	/// </summary>
	public void tutorialCleanPowerUp(string dialogKey){
		StartCoroutine(tutorialCleanPowerUpCoroutine(dialogKey));
		if(hand3d != null){
			hand3d.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Switches to the "2" text of the same key and waits 5 s. For "push" the avatar stays visible,
	/// and busy is cleared either way.
	/// </summary>
	private IEnumerator tutorialCleanPowerUpCoroutine(string dialogKey){
		stopHand();
		changeDialog(dialogKey+"2");
		yield return new WaitForSeconds(5.0f);
		if(dialogKey != "push"){
			hideAvatarOnRight();
		}
		busy = false;
	}
	
	/// <summary>
	/// Moves the 2D hand to the target's world position, shows the right pointer and starts the
	/// pulse.
	/// </summary>
	public void pointToRight(Transform target){
		hand.transform.position = target.position;
		handPointRight.gameObject.SetActive(true);
		handPointLeft.gameObject.SetActive(false);
		beatCoroutine();
	}
	
	/// <summary>
	/// First snaps to the target, then shifts local y by half of dispY, so dispY 40 lifts the hand
	/// 20 local units.
	/// </summary>
	public void pointToRightDisplacementY(Transform target, float dispY){
		hand.transform.position = new Vector3(target.position.x, (target.position.y), target.position.z);
		hand.transform.localPosition = new Vector3(hand.transform.localPosition.x, (hand.transform.localPosition.y+dispY/2), hand.transform.localPosition.z);
		handPointRight.gameObject.SetActive(true);
		handPointLeft.gameObject.SetActive(false);
		beatCoroutine();
	}
	
	public void pointToLeft(Transform target){
		hand.transform.position = target.position;
		handPointLeft.gameObject.SetActive(true);
		handPointRight.gameObject.SetActive(false);
		beatCoroutine();
	}
	
	
	//-----------------------------------------------------------
	/// Avatar in dialog operations
	//-----------------------------------------------------------
	
	public void showAvatarOnRight(string dialogKey, float delay){
		// The text is set at once, before the delayed slide-in. The as cast leaves null when the
		// entry is not a string.
		dialog.text = GameControll.instance.dataBase.tutorialsDialog[dialogKey] as string;
		StartCoroutine(showAvatarOnRightCoroutine(delay));
	}
	
	/// <summary>
	/// Starts a third of the screen width beyond the right edge and slides in over 0.75 s to five
	/// sixths of the width; at width 1200 that is 1600 to 1000. At 1 s the sound plays and the
	/// bubble grows elastically to scale 1 from the zero scale that the hide routines leave.
	/// </summary>
	private IEnumerator showAvatarOnRightCoroutine(float delay){
		yield return new WaitForSeconds(delay);
		avatar.gameObject.SetActive(true);
		avatar.localScale = new Vector3(1f,1f,1f);
		avatar.position = new Vector3(Screen.width+Screen.width/3f,avatar.position.y,0);
		iTween.MoveTo(avatar.gameObject, iTween.Hash("position",new Vector3(Screen.width/2+Screen.width/3f,avatar.position.y,0),"time",0.75f,"movetopath",false,"easetype",iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(1);
		
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, GameControll.instance.soundControll.transform.position);
		Hashtable tweenHash3 = new Hashtable();
		tweenHash3.Add("easetype", iTween.EaseType.easeOutElastic);
		tweenHash3.Add("time", 1f);
		tweenHash3.Add("scale", new Vector3(1f, 1f, 1f));
		iTween.ScaleTo(dialogBack.gameObject, tweenHash3);

	}

	public void hideAvatarOnRight(){
		StartCoroutine(hideAvatarOnRightCoroutine());
    }
	
	/// <summary>
	/// Collapses the bubble in 0.25 s, slides the avatar back off the right edge after 0.5 s, and
	/// deactivates it at 0.76 s, just after the 0.75 s move ends.
	/// </summary>
	private IEnumerator hideAvatarOnRightCoroutine(){
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, GameControll.instance.soundControll.transform.position);
		Hashtable tweenHash3 = new Hashtable();
		tweenHash3.Add("easetype", iTween.EaseType.linear);
		tweenHash3.Add("time", 0.25f);
		tweenHash3.Add("scale", new Vector3(0f, 0f, 0f));
		iTween.ScaleTo(dialogBack.gameObject, tweenHash3);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(avatar.gameObject, iTween.Hash("position",new Vector3(Screen.width+Screen.width/3f,avatar.position.y,0),"time",0.75f,"movetopath",false,"easetype",iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(0.76f);
		avatar.gameObject.SetActive(false);
    }
	
	public void showAvatarOnLeft(string dialogKey, float delay){
		dialog.text = GameControll.instance.dataBase.tutorialsDialog[dialogKey] as string;
		StartCoroutine(showAvatarOnLeftCoroutine(delay));
    }

	/// <summary>
	/// Mirror of the right-side entry. An x scale of -1 flips the avatar, and it travels from
	/// -width/3 to width/6; at width 1200 that is -400 to 200. The bubble also grows to x -1 so it
	/// faces the same way.
	/// </summary>
	private IEnumerator showAvatarOnLeftCoroutine(float delay){
		yield return new WaitForSeconds(delay);
		avatar.gameObject.SetActive(true);
		avatar.localScale = new Vector3(-1f,1f,1f);
		avatar.position = new Vector3(-Screen.width/3f,avatar.position.y,0);
		iTween.MoveTo(avatar.gameObject, iTween.Hash("position",new Vector3(Screen.width/2-Screen.width/3f,avatar.position.y,0),"time",0.75f,"movetopath",false,"easetype",iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(1);
		
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, GameControll.instance.soundControll.transform.position);
		Hashtable tweenHash3 = new Hashtable();
		tweenHash3.Add("easetype", iTween.EaseType.easeOutElastic);
		tweenHash3.Add("time", 1f);
		tweenHash3.Add("scale", new Vector3(-1f, 1f, 1f));
		iTween.ScaleTo(dialogBack.gameObject, tweenHash3);
	}

	public void hideAvatarOnLeft(){
		StartCoroutine(hideAvatarOnLeftCoroutine());
    }
	
	private IEnumerator hideAvatarOnLeftCoroutine(){
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, GameControll.instance.soundControll.transform.position);
		Hashtable tweenHash3 = new Hashtable();
		tweenHash3.Add("easetype", iTween.EaseType.linear);
		tweenHash3.Add("time", 0.25f);
		tweenHash3.Add("scale", new Vector3(0f, 0f, 0f));
		iTween.ScaleTo(dialogBack.gameObject, tweenHash3);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(avatar.gameObject, iTween.Hash("position",new Vector3(-Screen.width/3f,avatar.position.y,0),"time",0.75f,"movetopath",false,"easetype",iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(0.76f);
		avatar.gameObject.SetActive(false);
    }
    
	//-----------------------------------------------------------
	/// Change Dialog
	//-----------------------------------------------------------
	public void changeDialog(string dialogKey){
		StartCoroutine(changeDialogCoroutine(dialogKey));
	}
	
	/// <summary>
	/// The bubble's x scale is saved first so the regrow keeps the left (-1) or right (1)
	/// mirroring. The text is swapped 0.5 s into the collapse, after the 0.25 s shrink has
	/// finished.
	/// </summary>
	private IEnumerator changeDialogCoroutine(string dialogKey){
		float tmp = dialogBack.localScale.x;
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, GameControll.instance.soundControll.transform.position);
		Hashtable tweenHash3 = new Hashtable();
		tweenHash3.Add("easetype", iTween.EaseType.linear);
		tweenHash3.Add("time", 0.25f);
		tweenHash3.Add("scale", new Vector3(0f, 0f, 0f));
		iTween.ScaleTo(dialogBack.gameObject, tweenHash3);
		yield return new WaitForSeconds(0.5f);
		dialog.text = GameControll.instance.dataBase.tutorialsDialog[dialogKey] as string;
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, GameControll.instance.soundControll.transform.position);
		Hashtable tweenHash4 = new Hashtable();
		tweenHash4.Add("easetype", iTween.EaseType.easeOutElastic);
		tweenHash4.Add("time", 1f);
		tweenHash4.Add("scale", new Vector3(tmp, 1f, 1f));
		iTween.ScaleTo(dialogBack.gameObject, tweenHash4);
	}
	
	//-----------------------------------------------------------
	/// More Explaining
	//-----------------------------------------------------------
	public void tutorialExplainNewNPC(){
		if(GameControll.instance.typeGameplay == GameControll.gamplayType.Tower
			&& tutorialLevel == GameControll.instance.level){
			switch(tutorialLevel){
				case 11:
					StartCoroutine(explainNewNPCCoroutine("archer1"));
				break;
				case 21:
					StartCoroutine(explainNewNPCCoroutine("goblin1"));
				break;
				case 31:
					StartCoroutine(explainNewNPCCoroutine("fauno1"));
				break;
				case 41:
					StartCoroutine(explainNewNPCCoroutine("spider1"));
				break;
			}
		}else{
			if(tutorialLevel == GameControll.instance.level){
				switch(tutorialLevel){
					case 35:
						StartCoroutine(explainNewNPCCoroutine("fauno2"));
					break;
					case 45:
						StartCoroutine(explainNewNPCCoroutine("spider2"));
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// busy is held for 7 s. The avatar enters after 1.5 s and is hidden when the 7 s end.
	/// </summary>
	private IEnumerator explainNewNPCCoroutine(string dialogKey){
		busy = true;
		stopHand();
		showAvatarOnRight(dialogKey,1.5f);
		yield return new WaitForSeconds(7.0f);
		hideAvatarOnRight();
		busy = false;
	}
	
	//-----------------------------------------------------------
	/// No Character
	//-----------------------------------------------------------
	public void tutorialExplainNoNPC(){
		StartCoroutine(explainNoNPCCoroutine());
	}
	
	/// <summary>
	/// Avatar at 3 s, text switched to "nochar2" at 7 s, hidden at 14 s. busy is held the whole
	/// time.
	/// </summary>
	private IEnumerator explainNoNPCCoroutine(){
		busy = true;
		stopHand();
		showAvatarOnRight("nochar1",3.0f);
		yield return new WaitForSeconds(7.0f);
		changeDialog("nochar2");
		yield return new WaitForSeconds(7.0f);
		hideAvatarOnRight();
		busy = false;
	}
	
	//-----------------------------------------------------------
	/// Map
	//-----------------------------------------------------------
	public void tutorialExplainMapTutorial(){
		StartCoroutine(explainMapTutorialCoroutine());
	}
	/// <summary>
	/// The same timing as explainNoNPCCoroutine, using the "map1" and "map2" texts.
	/// </summary>
	private IEnumerator explainMapTutorialCoroutine(){
		busy = true;
		stopHand();
		showAvatarOnRight("map1",3.0f);
		yield return new WaitForSeconds(7.0f);
		changeDialog("map2");
		yield return new WaitForSeconds(7.0f);
		
		hideAvatarOnRight();
		busy = false;
	}
}
