/*
 * Runs the power-up side of the tower grid: it picks neighbours for block eaters, drops arrow,
 * bomb and firework power-ups on random or ordered cells, and runs the end-of-level bonus
 * sequence. That sequence starts in addEndingPup. It turns the remaining moves into power-ups
 * placed column by column, using addEndingPupInOrderCoroutine2 or addEndingPupInOrderCoroutine3.
 * It then chains into destroyPupInOrderCoroutine, which fires every power-up in a full lap of
 * columns before the win sequence. All methods read and write the shared blockGrid, the pup
 * counters and skipEndingSecuenceFlag. The booster coroutines at the end consume a stored or timed
 * booster once their animation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;


public partial class TowerControll : MonoBehaviour
{
	/// <summary>
	/// Looks at the four neighbours of the eater's cell. The first one that is valid food wins at
	/// once and the eater is turned toward it. Without food, the result is the last static
	/// neighbour checked, or null if there is none.
	/// </summary>
	public Block blockToEat(Transform bEater)
	{ //Returns a valid block to eat for an especific BlockEater

		//Search for a valid block in the closets blocks of the Blockeater (Clockwise Order)
		int dir = UnityEngine.Random.Range(0,4);
		Block blockToReturn = null;
		// backupDir is called before any changedirection call in the loop below, including the
		// calls made for static neighbours.
		bEater.GetComponent<BlockEater>().backupDir (); 

		// The start direction is random and then steps by one each pass. For example, a start of 2
		// checks right (2), down (3), left (0), then up (1). The roll only changes which neighbour
		// is preferred when several qualify.
		for (int i=0; i < 4; i++) {
			switch (dir%4) {
			case 0: {
				if(isValidFood(blockGrid[bEater.GetComponent<BlockEater>().ren, leftBlock(bEater.GetComponent<BlockEater>().col)].GetComponent<Block>())){
					bEater.GetComponent<BlockEater>().changedirection (0);
					return blockGrid[bEater.GetComponent<BlockEater>().ren, leftBlock(bEater.GetComponent<BlockEater>().col)].GetComponent<Block>();
				}else{
					// Each static neighbour both turns the eater and overwrites blockToReturn. The
					// eater's final direction therefore matches the static block that is returned.
					if(blockGrid[bEater.GetComponent<BlockEater>().ren, leftBlock(bEater.GetComponent<BlockEater>().col)].GetComponent<Block>().staticBlock){
						bEater.GetComponent<BlockEater>().changedirection (0);						
						blockToReturn = blockGrid[bEater.GetComponent<BlockEater>().ren, leftBlock(bEater.GetComponent<BlockEater>().col)].GetComponent<Block>();
					}
				}
				dir++;
				}break;
			case 1:{
				if(isValidFood(blockGrid[upBlock(bEater.GetComponent<BlockEater>().ren), bEater.GetComponent<BlockEater>().col].GetComponent<Block>())){
					bEater.GetComponent<BlockEater>().changedirection (1);
					return blockGrid[upBlock(bEater.GetComponent<BlockEater>().ren), bEater.GetComponent<BlockEater>().col].GetComponent<Block>();
				}else{
					if(blockGrid[upBlock(bEater.GetComponent<BlockEater>().ren), bEater.GetComponent<BlockEater>().col].GetComponent<Block>().staticBlock){
						bEater.GetComponent<BlockEater>().changedirection (1);
						blockToReturn = blockGrid[upBlock(bEater.GetComponent<BlockEater>().ren), bEater.GetComponent<BlockEater>().col].GetComponent<Block>();
					}
				}
				dir++;

				}break;
			case 2:{
				if(isValidFood(blockGrid[bEater.GetComponent<BlockEater>().ren, rightBlock(bEater.GetComponent<BlockEater>().col)].GetComponent<Block>())){
					bEater.GetComponent<BlockEater>().changedirection (2);
					return blockGrid[bEater.GetComponent<BlockEater>().ren, rightBlock(bEater.GetComponent<BlockEater>().col)].GetComponent<Block>();
				}else{
					if(blockGrid[bEater.GetComponent<BlockEater>().ren, rightBlock(bEater.GetComponent<BlockEater>().col)].GetComponent<Block>().staticBlock){
						bEater.GetComponent<BlockEater>().changedirection (2);
						blockToReturn = blockGrid[bEater.GetComponent<BlockEater>().ren, rightBlock(bEater.GetComponent<BlockEater>().col)].GetComponent<Block>();
					}
				}
				dir++;
				}break;
			case 3:{
				if(isValidFood(blockGrid[downBlock(bEater.GetComponent<BlockEater>().ren), bEater.GetComponent<BlockEater>().col].GetComponent<Block>())){
					bEater.GetComponent<BlockEater>().changedirection (3);
					return blockGrid[downBlock(bEater.GetComponent<BlockEater>().ren), bEater.GetComponent<BlockEater>().col].GetComponent<Block>();
				}else{
					if(blockGrid[downBlock(bEater.GetComponent<BlockEater>().ren), bEater.GetComponent<BlockEater>().col].GetComponent<Block>().staticBlock){
						bEater.GetComponent<BlockEater>().changedirection (3);
						blockToReturn = blockGrid[downBlock(bEater.GetComponent<BlockEater>().ren), bEater.GetComponent<BlockEater>().col].GetComponent<Block>();
					}
				}
				dir++;
				}break;
			default: {
				if(blockToReturn != null){
					return blockToReturn;
				}else{
					return null;
				}
				}
			}
		}

		// Reached only when none of the four neighbours was valid food.
		if(blockToReturn != null){
			return blockToReturn;
		}else{
			return null;
		}
	}

	public bool isValidFood(Block blockToEat)
	{//Check when a block has the required conditions to be consumed
		if (blockToEat != null ) {
			// The ren bounds admit only rows 1 to 8. A block carrying a win condition or a
			// power-up, a static block, or one still falling is never eaten.
			if((blockToEat.ren < 9 && blockToEat.ren > 0) && blockToEat.winConditionInstance == null && blockToEat.powerUpInstance == null && blockToEat.staticBlock == false && blockToEat.isBussyFalling == false)
    		{
    			return true;
    		}
		}
		return false;

	}

	//POWERUP 1    H == 10 V == 0
	private void addPup1(int ro, int co, bool fx) {
		// Casting Range(0, 2.99f) to int yields 0, 1 or 2. Only 0 picks the horizontal sizes
		// (hSelectSize 10), so about one call in three goes horizontal and two in three vertical.
		// The sizes are class fields and stay set after the call.
		int decition=(int)(UnityEngine.Random.Range(0,2.99f));
		pup1Counter--;
		if (decition == 0) {
			hSelectSize = 10;
			vSelectSize = 0;
			blockGrid [ro, co].GetComponent<Block> ().setPowerUp (translatePowerUpType(minCombinationForArrows),blockGrid[ro,co].GetComponent<Block>().color);				
		} else {
			hSelectSize = 0;
			vSelectSize = 10;
			blockGrid [ro, co].GetComponent<Block> ().setPowerUp (translatePowerUpType(minCombinationForArrows),blockGrid[ro,co].GetComponent<Block>().color);	
		}

		// With fx off, placement is silent. The random fillers use that; the one-shot and ending
		// placements pass true.
		if (fx) {
			blockGrid [ro, co].GetComponent<Block> ().punchBlockScale ();
			Instantiate (GameControll.instance.vfxControll.achiveComboPrefab, blockGrid [ro, co].GetComponent<Block> ().decalPoint.position, Quaternion.Euler (new Vector3 (-90, 0, 0)));
			AudioSource.PlayClipAtPoint (GameControll.instance.soundControll.achiveCombo,GameControll.instance.soundControll.transform.position,0.8f);
		}
	}

	/// <summary>
	/// Same as addPup1, but the caller picks the orientation: false means hSelectSize 10, true
	/// means vSelectSize 10.
	/// </summary>
	private void addPup1Forced(int ro, int co, bool dir, bool fx) {
		pup1Counter--;
		if (dir == false) {
			hSelectSize = 10;
			vSelectSize = 0;
			blockGrid[ro,co].GetComponent<Block>().setPowerUp(translatePowerUpType(minCombinationForArrows),blockGrid[ro,co].GetComponent<Block>().color);	
		} else {
			hSelectSize = 0;
			vSelectSize = 10;		
			blockGrid[ro,co].GetComponent<Block>().setPowerUp(translatePowerUpType(minCombinationForArrows),blockGrid[ro,co].GetComponent<Block>().color);
		}

		if (fx) {
			blockGrid [ro, co].GetComponent<Block> ().punchBlockScale ();
			Instantiate (GameControll.instance.vfxControll.achiveComboPrefab, blockGrid [ro, co].GetComponent<Block> ().decalPoint.position, Quaternion.Euler (new Vector3 (-90, 0, 0)));
			AudioSource.PlayClipAtPoint (GameControll.instance.soundControll.achiveCombo,GameControll.instance.soundControll.transform.position,0.8f);
		}
	}

	/// <summary>
	/// Each successful placement lowers pup1Counter inside addPup1. Cells with a win condition, a
	/// power-up or a static block are skipped, and sampling repeats until the counter reaches zero.
	/// </summary>
	private void addPup1Random () {
		while (pup1Counter > 0) {
			int actualCol = UnityEngine.Random.Range (0,col);
			// The int Range excludes its maximum, so rows run from 0 to ren-2 and the top row
			// ren-1 is never picked.
			int actualRen = UnityEngine.Random.Range (0,ren-1);
			if (blockGrid [actualRen, actualCol].GetComponent<Block> ().winConditionInstance == null) {
				if (blockGrid [actualRen, actualCol].GetComponent<Block> ().powerUpInstance == null) {
					if (blockGrid [actualRen, actualCol].GetComponent<Block> ().staticBlock == false) {
						addPup1 (actualRen, actualCol, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Makes a single attempt and reports whether a power-up was placed. A failed roll returns
	/// false rather than retrying.
	/// </summary>
	private bool addOnePup1Random () {
		int actualCol = UnityEngine.Random.Range (0,col);
		int actualRen = UnityEngine.Random.Range (0,ren-1);
		// Unlike addPup1Random, a win condition on the chosen cell is freed on the spot instead of
		// rejecting the cell.
		if (blockGrid [actualRen, actualCol].GetComponent<Block> ().winConditionInstance != null) {
			blockGrid [actualRen, actualCol].GetComponent<Block>().inmediateFreeWinCondition ();
		}
		if (blockGrid [actualRen, actualCol].GetComponent<Block> ().powerUpInstance == null) {
			if (blockGrid [actualRen, actualCol].GetComponent<Block> ().staticBlock == false) {
				addPup1 (actualRen, actualCol, true);
				return true;
			}
		}
		return false;
	}


	//POWERUP 2
	private void addPup2(int ro, int co, bool fx) {
		pup2Counter--;
		blockGrid [ro, co].GetComponent<Block> ().setPowerUp (translatePowerUpType(minCombinationForBombs),blockGrid[ro,co].GetComponent<Block>().color);
		if (fx) {
			AudioSource.PlayClipAtPoint (GameControll.instance.soundControll.achiveCombo,GameControll.instance.soundControll.transform.position,0.8f);
			blockGrid [ro, co].GetComponent<Block> ().punchBlockScale ();
			Instantiate (GameControll.instance.vfxControll.particleBlockHit, blockGrid [ro, co].GetComponent<Block> ().jumpPoint.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Uses the same sampling and skip rules as addPup1Random, counting down pup2Counter through
	/// addPup2.
	/// </summary>
	private void addPup2Random () {
		while (pup2Counter > 0) {
			int actualCol = UnityEngine.Random.Range (0,col);
			int actualRen = UnityEngine.Random.Range (0,ren-1);
			if (blockGrid [actualRen, actualCol].GetComponent<Block> ().winConditionInstance == null) {
				if (blockGrid [actualRen, actualCol].GetComponent<Block> ().powerUpInstance == null) {
					if (blockGrid [actualRen, actualCol].GetComponent<Block> ().staticBlock == false) {
						addPup2 (actualRen, actualCol, false);
					}
				}
			}
		}
	}
	//POWERUP 3
	private void addPup3(int ro, int co, bool fx) {
		// Same as addPup2 but for the fireworks combination, counted by pup3Counter.
		pup3Counter--;
		blockGrid [ro, co].GetComponent<Block> ().setPowerUp (translatePowerUpType(minCombinationForFireworks),blockGrid[ro,co].GetComponent<Block>().color);
		if (fx) {
			AudioSource.PlayClipAtPoint (GameControll.instance.soundControll.achiveCombo,GameControll.instance.soundControll.transform.position,0.8f);
		    blockGrid [ro, co].GetComponent<Block> ().punchBlockScale ();
		    Instantiate (GameControll.instance.vfxControll.particleBlockHit, blockGrid [ro, co].GetComponent<Block> ().jumpPoint.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Uses the same sampling and skip rules as addPup1Random, counting down pup3Counter.
	/// </summary>
	private void addPup3Random () {
		while (pup3Counter > 0) {
			int actualCol = UnityEngine.Random.Range (0,col);
			int actualRen = UnityEngine.Random.Range (0,ren-1);
			if (blockGrid [actualRen, actualCol].GetComponent<Block> ().winConditionInstance == null) {
				if (blockGrid [actualRen, actualCol].GetComponent<Block> ().powerUpInstance == null) {
					if (blockGrid [actualRen, actualCol].GetComponent<Block> ().staticBlock == false) {
						addPup3 (actualRen, actualCol, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps the camera's yaw to the column facing it. Worked example with col 8: each column spans
	/// 45 degrees, so a yaw of 200 gives (110+360)%360 = 110, and 110/45 = 2. A yaw of 30 gives
	/// 300/45 = 6.
	/// </summary>
	public int calcActualCol () {
		// eulerAngles.y lies in [0,360), so adding 360 before the modulo keeps the value
		// non-negative after the 90-degree offset.
		int actualCol = (((int)(GameControll.instance.cameraControll.transform.rotation.eulerAngles.y-90)+360)%360)/(360/col);

		// When col doesn't divide 360 the division can reach col. For example, col 7 gives a step
		// of 51, and 359/51 = 7. The check clamps that to the last column.
		if (actualCol == col) {
			actualCol--;
		}
		if (actualCol < 0) {
			actualCol *= -1;
		}
		return actualCol;
	}

	/// <summary>
	/// Entry point for the ending bonus. The camera spin time is set to count × endPUpSpawnRate, so
	/// the spin lasts about as long as the placements.
	/// </summary>
	public void addEndingPup () {
		GameControll.instance.cameraControll.gameHuds.showTapToSkipEnding ();
		// Every remaining move becomes one power-up.
		pup1Counter = (int)GameControll.instance.dataBase.looseConditions["moves"];
		// Early regular levels always get 10, whatever moves remain.
		if (GameControll.instance.maxLevel <= 3 && GameControll.instance.specialEvent==false && GameControll.instance.dlcMap==false) {
			pup1Counter = 10;
		}

		// More than 10 moves gives arrows. Then col/pup1Counter is often 0 (for example 8/15), and
		// the coroutine raises that to 1, so the arrows land in consecutive columns.
		if (pup1Counter > 10) {
			GameControll.instance.cameraControll.autoRotateTower (360, (pup1Counter*endPUpSpawnRate), 2);
			int[] rowCounter = new int[ren - 1];
			for (int i = 0; i < ren - 1; i++) {
				rowCounter [i] = 0;
			}
			StartCoroutine (addEndingPupInOrderCoroutine2 (calcActualCol(), rowCounter, col / pup1Counter, pup1Counter));
		} else {
			if (pup1Counter > 0) {
				// With 1 to 10 moves the count moves to bombs, and pup1Counter is zeroed. For
				// example, 3 moves on 8 columns gives a displacement of 2, so bombs go in every
				// other column.
				pup2Counter = pup1Counter;
				GameControll.instance.cameraControll.autoRotateTower (360, (pup2Counter*endPUpSpawnRate), 2);
				pup1Counter = 0;
				int[] rowCounter = new int[ren - 1];
				for (int i = 0; i < ren - 1; i++) {
					rowCounter [i] = 0;
				}
				StartCoroutine (addEndingPupInOrderCoroutine3 (calcActualCol(), rowCounter, col / pup2Counter, pup2Counter));

			} else {
				// With no moves left, the sequence skips straight to firing the power-ups already
				// on the grid.
				int actualCol = calcActualCol ();
				StartCoroutine (destroyPupInOrderCoroutine (ren - 1, actualCol, leftBlock (actualCol), 1));
			}
		}
	}

	/// <summary>
	/// Places arrows one per step, moving right around the tower. The ro array counts placements
	/// per row, and each row takes at most two. pup1Counter is lowered inside addPup1Forced, and
	/// that ends the loop.
	/// </summary>
	private IEnumerator addEndingPupInOrderCoroutine2 (int co, int[] ro, int displacement, int puCount) {
		// Guards the zero displacement that integer division produces when there are more
		// power-ups than columns.
		if (displacement == 0) {
			displacement = 1;
		}
		int randRen = 0;
		while (pup1Counter > 0) {
			// A row holding exactly one arrow is kept so it receives its second one. Any other
			// count draws a fresh random row.
			if (ro [randRen] != 1) {
				randRen = UnityEngine.Random.Range (0, ren - 1);
			}

			if (ro [randRen] < 2) {
				//Keep in the actual ren
			} else {
				// If the drawn row is full, the first row under two is taken. If every row is
				// full, randRen stays on the full row.
				for (int i = 0; i < ren - 1; i++) {
					if (ro [i] < 2) {
						randRen = i;
						i = ren;
					}
				}
			}
		
			if (pup1Counter > 0) {
				// Only a free, settled cell gets a power-up. Each placement adds 200 points and
				// calls updateLooseCondition with "moves" and 1.
				if (blockGrid [randRen, co].GetComponent<Block> ().staticBlock == false && blockGrid [randRen, co].GetComponent<Block> ().powerUpInstance == null && blockGrid[randRen, co].GetComponent<Block>().isBussyFalling == false) {					
					// The increment comes before the test below, so a row's first arrow sees 1 and
					// is horizontal, and its second sees 2 and is vertical.
					ro [randRen]++;
					GameControll.instance.actualPoints += 200;
					GameControll.instance.cameraControll.gameHuds.actualPoints.text = "" + GameControll.instance.actualPoints;
					GameControll.instance.dataBase.updateLooseCondition ("moves", 1);
					GameControll.instance.cameraControll.gameHuds.hitMoves ();

					if (ro [randRen] == 1) {
						addPup1Forced (randRen, co, false, true);
					} else {
						addPup1Forced (randRen, co, true, true);
					}
					// After a placement the column moves on by the displacement in total: one step
					// here plus displacement-1 in the loop.
					co = rightBlock (co);
					for (int i = 1; i < displacement; i++) {
						co = rightBlock (co);
					}
					// Skipping drops the waits, so all remaining placements finish within the same
					// frame.
					if (skipEndingSecuenceFlag == false) {
						yield return new WaitForSeconds (endPUpSpawnRate);
					}
				} else {
					// A static cell still counts against its row, so a row of static blocks gets
					// marked full. The column then moves by only one step, with no wait.
					if (blockGrid [randRen, co].GetComponent<Block> ().staticBlock == true) {
						ro [randRen]++;
					}
					co = rightBlock (co);
				}
			}
		}
		// The firing-phase spin is 0.75 × count × endPUpFireRate for arrows, against 1.25 for
		// bombs.
		if (skipEndingSecuenceFlag == false) {
		    GameControll.instance.cameraControll.autoRotateTower (360, puCount * endPUpFireRate * 0.75f, 3);
	    }

		// Firing starts at the column the camera faces now and ends at the column to its left.
		co = calcActualCol ();
	    StartCoroutine (destroyPupInOrderCoroutine (ren - 1, co, leftBlock (co), 1));
	}

	/// <summary>
	/// Mirrors addEndingPupInOrderCoroutine2 for bombs, with the same row and column rules. It
	/// counts down pup2Counter through addPup2, which has no orientation.
	/// </summary>
	private IEnumerator addEndingPupInOrderCoroutine3 (int co, int[] ro, int displacement, int puCount) {
		if (displacement == 0) {
			displacement = 1;
		}
		int randRen = 0;
		while (pup2Counter > 0) {
			if (ro [randRen] != 1) {
				randRen = UnityEngine.Random.Range (0, ren - 1);
			}

			if (ro [randRen] < 2) {
				//Keep in the actual ren
			} else {
				for (int i = 0; i < ren - 1; i++) {
					if (ro [i] < 2) {
						randRen = i;
						i = ren;
					}
				}
			}

			if (pup2Counter > 0) {
				if (blockGrid [randRen, co].GetComponent<Block> ().staticBlock == false && blockGrid [randRen, co].GetComponent<Block> ().powerUpInstance == null && blockGrid[randRen, co].GetComponent<Block>().isBussyFalling == false) {					
					ro [randRen]++;
					GameControll.instance.actualPoints += 200;
					GameControll.instance.cameraControll.gameHuds.actualPoints.text = "" + GameControll.instance.actualPoints;
					GameControll.instance.dataBase.updateLooseCondition ("moves", 1);
					GameControll.instance.cameraControll.gameHuds.hitMoves ();
					if (ro [randRen] == 1) {
						addPup2 (randRen, co, true);
					} else {
						addPup2 (randRen, co, true);
					}
					co = rightBlock (co);
					for (int i = 1; i < displacement; i++) {
						co = rightBlock (co);
					}
					if (skipEndingSecuenceFlag == false) {
						yield return new WaitForSeconds (endPUpSpawnRate);
					}
				} else {
					if (blockGrid [randRen, co].GetComponent<Block> ().staticBlock == true) {
						ro [randRen]++;
					}
					co = rightBlock (co);
				}
			}
		}
		if (skipEndingSecuenceFlag == false) {
			GameControll.instance.cameraControll.autoRotateTower (360, puCount*endPUpFireRate*1.25f, 3);
		}

		co = calcActualCol ();
		StartCoroutine (destroyPupInOrderCoroutine (ren - 1, co, leftBlock (co), 1));
	}

	/// <summary>
	/// Returns true as soon as any cell in the given row could take a power-up: not static, no
	/// power-up, not falling.
	/// </summary>
	public bool findValidBlock (int renToLook) {
		for (int i = 0; i < col; i++) {
			if (blockGrid[renToLook, i].GetComponent<Block>().staticBlock == false && blockGrid[renToLook, i].GetComponent<Block>().powerUpInstance == null && blockGrid[renToLook, i].GetComponent<Block>().isBussyFalling == false) {					
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Works through columns left to right, and each column from the top row down. Each power-up
	/// found fires after its running index × endPUpFireRate, so the third one found fires at 3 ×
	/// endPUpFireRate.
	/// </summary>
	public void destroyPupInOrder () {
		int perCounter = 0;
		for (int c = 0; c < col; c++) {
			for (int r = ren - 1; r >= 0; r--) {
				if (blockGrid [r, c].GetComponent<Block> ().powerUpInstance != null) {
					perCounter++;
					// The power-ups are scheduled rather than fired in a loop, so this method
					// returns at once.
					blockGrid [r, c].GetComponent<Block> ().firePowerUpDelay(perCounter*endPUpFireRate);
				}
			}
		}
	}

	/// <summary>
	/// Walks down column co from row re. When it passes row 0 it steps right with rightBlock and
	/// restarts at the top. It stops after column fcol is also walked down past row 0.
	/// </summary>
	private IEnumerator destroyPupInOrderCoroutine (int re, int co, int fcol , float speedMultiplier) {
		// Speeds up game time for the whole firing walk. The win sequence started at the end
		// splits the time scale through divideTimeForWinSecuence.
		Time.timeScale = baseTimeValue*1.75f;
		while (co != fcol || (co == fcol && re >= 0)) {
			// The column advances only when the current one is exhausted and isn't the final
			// column. The final column just runs down until re goes negative and ends the loop.
			if (re < 0 && co != fcol) {
				co = rightBlock (co);
				re = ren - 1;
			}

			if (co != fcol || (co == fcol && re >= 0)) {
				if (blockGrid [re, co].GetComponent<Block> ().powerUpInstance != null) {
					
					// Normally each power-up fires along with a delayed chain. When skipping, it
					// is just removed, yet the 500 points are still added.
					if (skipEndingSecuenceFlag == false) {
						int powerType = blockGrid [re, co].GetComponent<Block> ().powerUpInstance.GetComponent<blockPowerUp> ().powerUpType;
						fireBlockPowerUp (blockGrid [re, co].GetComponent<Block> ().ren, blockGrid [re, co].GetComponent<Block> ().col, powerType,0);
						StartCoroutine(fireActualChainDelayed(powerType));
					} else {
						blockGrid [re, co].GetComponent<Block> ().resetPowerUp ();
					}
					GameControll.instance.actualPoints += 500;
					GameControll.instance.cameraControll.gameHuds.actualPoints.text = "" + GameControll.instance.actualPoints;
					if (skipEndingSecuenceFlag == false) {
						yield return new WaitForSeconds (endPUpFireRate*speedMultiplier);
					}
				}
				re--;
			}
		}
		// Runs once, after the full lap of columns is done.
		GameControll.instance.cameraControll.gameHuds.tigerControl.playOutBoard ();
		StartCoroutine (divideTimeForWinSecuence (2));
	}

	/// <summary>
	/// For each of three boosters flagged active in PlayerPrefs, it re-registers the booster's
	/// timed entry with 0 if available and sets the matching initialPU flag. It also clears the
	/// active flag, so the booster applies to one level start only, and reports its use.
	/// </summary>
	public void loadInitialPowerUps () {
		if (PlayerPrefs.GetInt ("ArrowPowerActive") == 1) {
			if (ItemsByTime.isItemAvailable("NumberArrowPowers")){
				ItemsByTime.registerTimeForItem("NumberArrowPowers",0);				
			}
			GameControll.instance.initialPU1 = 1;
			PlayerPrefs.SetInt ("ArrowPowerActive", 0);
			PlayerPrefs.SetInt ("NumberArrowPowers", PlayerPrefs.GetInt ("NumberArrowPowers"));
			GameControll.instance.GA_boosterUsed ("ARROW");
		}
		if (PlayerPrefs.GetInt ("BombPowerActive") == 1) {
			if (ItemsByTime.isItemAvailable("NumberBombsPowers")){
				ItemsByTime.registerTimeForItem("NumberBombsPowers",0);
			}
			GameControll.instance.initialPU2 = 1;
			PlayerPrefs.SetInt ("BombPowerActive", 0);
			PlayerPrefs.SetInt ("NumberBombsPowers", PlayerPrefs.GetInt ("NumberBombsPowers"));
			GameControll.instance.GA_boosterUsed ("BOMB");
		}
		if (PlayerPrefs.GetInt ("BoxPowerActive") == 1) {
			if (ItemsByTime.isItemAvailable("NumberBoxesPowers")){
				ItemsByTime.registerTimeForItem("NumberBoxesPowers",0);
			}
			GameControll.instance.initialPU3 = 1;
			PlayerPrefs.SetInt ("BoxPowerActive", 0);
			PlayerPrefs.SetInt ("NumberBoxesPowers", PlayerPrefs.GetInt ("NumberBoxesPowers"));
			GameControll.instance.GA_boosterUsed ("FIREWORK");
		}
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a player who has never bought a booster
	/// starts with 0 of each.
	/// </summary>
	public void loadInitialBuyPowerUps () {
		GameControll.instance.blockPUCounter = PlayerPrefs.GetInt ("BlockPowerUp");
		GameControll.instance.rowPUCounter = PlayerPrefs.GetInt ("RowPowerUp");
		GameControll.instance.colPUCounter = PlayerPrefs.GetInt ("ColPowerUp");
		GameControll.instance.areaPUCounter = PlayerPrefs.GetInt ("AreaPowerUp");
		GameControll.instance.colorPUCounter = PlayerPrefs.GetInt ("ColorPowerUp");
	}

	/// <summary>
	/// Each infinite flag mirrors whether the matching timed item is available now. The flag is
	/// cleared again on first use in the coroutines below.
	/// </summary>
	public void loadInfinitePowerUps () {
		if (ItemsByTime.isItemAvailable ("BlockPowerUp")) {
			GameControll.instance.infiniteWandOnLevel = true;
		} else {
			GameControll.instance.infiniteWandOnLevel = false;
		}
		if (ItemsByTime.isItemAvailable ("RowPowerUp")) {
			GameControll.instance.infinitePlaneOnLevel = true;
		} else {
			GameControll.instance.infinitePlaneOnLevel = false;
		}
		if (ItemsByTime.isItemAvailable ("ColPowerUp")) {
			GameControll.instance.infiniteHammerOnLevel = true;
		} else {
			GameControll.instance.infiniteHammerOnLevel = false;
		}
		if (ItemsByTime.isItemAvailable ("AreaPowerUp")) {
			GameControll.instance.infiniteTNTOnLevel = true;
		} else {
			GameControll.instance.infiniteTNTOnLevel = false;
		}
		if (ItemsByTime.isItemAvailable ("ColorPowerUp")) {
			GameControll.instance.infiniteUnicornOnLevel = true;
		} else {
			GameControll.instance.infiniteUnicornOnLevel = false;
		}
	}

	/// <summary>
	/// Plays the shovel effect on the chosen block, waits two seconds in total, then resolves the
	/// block by its type and consumes one use of the block booster.
	/// </summary>
	private IEnumerator executeBlockPUCoroutine (GameObject b) {
		Instantiate (GameControll.instance.vfxControll.shovel, b.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
		b.GetComponent<Block> ().setSafeAction ();

		yield return new WaitForSeconds (1f);

		yield return new WaitForSeconds (1f);
		Instantiate (GameControll.instance.vfxControll.particleBlockHit, b.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
		AudioSource.PlayClipAtPoint (GameControll.instance.soundControll.pinCushionPop, GameControll.instance.soundControll.transform.position);
		// Generator blocks (balloon, voodie balloon, ice) get the effect but start no chain. Plain
		// blocks fire the current chain directly.
		if (b.GetComponent<Block> ().isBallonGenerator () == false  && b.GetComponent<Block> ().isVoodieBallonGenerator () == false && b.GetComponent<Block> ().isIceGenerator () == false) {
			if (b.GetComponent<Block> ().isMatcher () == false && b.GetComponent<Block> ().isLaserManual () == false && b.GetComponent<Block> ().isLaserAuto () == false) {
				fireActualChain ();
			} else {
				// A matcher first records the match, and is added to the selection and fired only
				// when checkMatch succeeds.
				if (b.GetComponent<Block> ().isMatcher ()) {
					b.GetComponent<Block> ().winConditionInstance.GetComponent<WinCondition> ().match ();
					if (checkMatch ()) {
						selectedBlocks.Add (b);
						fireActualChain ();
					}
				} else {
					// A manual laser is charged by one and taken out of the selection before its
					// lasers and the chain fire.
					if (b.GetComponent<Block> ().isLaserManual ()) {
						b.GetComponent<Block> ().winConditionInstance.GetComponent<WinCondition> ().laserCharge(1);
						selectedBlocks.Remove (b);
						fireManualLasers ();
						fireActualChain ();
					} else {
						if (b.GetComponent<Block> ().isLaserAuto ()) {
						}
					}
				}
			}
		}

		GameControll.instance.cameraControll.gameHuds.blockPUButton.GetComponent<Outline>().enabled = false;
		GameControll.instance.cameraControll.gameHuds.blockPUSeection.gameObject.SetActive (false);
		GameControll.instance.cameraControll.gameHuds.tigerControl.playIdle ();
		GameControll.instance.executeBlockPU = false;
		// A stored booster is spent only outside the wand tutorial level and when no infinite wand
		// is active. Otherwise the timed entry is re-registered with 0 and the infinite flag
		// drops, so the next use spends a stored booster.
		if (GameControll.instance.maxLevel != GameControll.instance.tutorialWandOnLevel && GameControll.instance.infiniteWandOnLevel == false) {
			GameControll.instance.blockPUCounter--;
			PlayerPrefs.SetInt ("BlockPowerUp", GameControll.instance.blockPUCounter);
			GameControll.instance.GA_powerUpUsed ("AIRDRIER");
		} else {
			ItemsByTime.registerTimeForItem ("BlockPowerUp", 0);
			GameControll.instance.infiniteWandOnLevel = false;
			GameControll.instance.GA_powerUpUsed ("AIRDRIER_UNLIMITED");
		}
		// achivementPUCounter is shared with the hammer coroutine, and from the fourth use on
		// every use calls achivementFourPowerUps.
		achivementPUCounter++;
		if (achivementPUCounter >= 4) {
			GameControll.instance.dataBase.achivementFourPowerUps ();
		}
		GameControll.instance.dataBase.achivementAddAirDrier ();
	}

	/// <summary>
	/// Hits column co from row re down to row 0. Each level starts a new copy of this coroutine for
	/// the row below, and only the row 0 call finishes the booster.
	/// </summary>
	private IEnumerator executeHammerPUCoroutine (int re, int co, Transform hammerPart) {
		// The selection is cleared per cell, so each fireActualChain call acts only on what was
		// added for this cell.
		selectedBlocks.Clear ();
		blockGrid [re, co].GetComponent<Block> ().setSafeAction ();
		if (blockGrid [re, co].GetComponent<Block> ().isLaserManual ()) {
			blockGrid [re, co].GetComponent<Block> ().winConditionInstance.GetComponent<WinCondition> ().laserCharge(1);
			fireManualLasers();
		} else {
			addBlockPowerUp (blockGrid [re, co]);	
		}
		// Static blocks are struck with a quick 0.1 s drop and no chain. Each one adds to
		// hammerAcumulator, which lengthens later waits.
		if (blockGrid [re, co].GetComponent<Block> ().staticBlock) {
			hammerAcumulator++;
		}

		if (blockGrid [re, co].GetComponent<Block> ().staticBlock) {
			hammerPart.DOMoveY (blockGrid [re, co].GetComponent<Block> ().jumpPoint.position.y, 0.1f).SetEase(Ease.InQuart, 1f, -1f);
			yield return new WaitForSeconds (0.1f);
		} else {
			hammerPart.DOMoveY (blockGrid [re, co].GetComponent<Block> ().jumpPoint.position.y, 0.4f).SetEase(Ease.InQuart, 1f, -1f);
			Instantiate(GameControll.instance.vfxControll.powHitBlock2, blockGrid[re, co].GetComponent<Block> ().jumpPoint.position, Quaternion.identity);
			fireActualChain();
			// The wait grows with the static blocks already hit. For example, after 3 of them it
			// is 0.4 + 3 × 0.05 = 0.55 s.
			yield return new WaitForSeconds (0.4f+hammerAcumulator*0.05f);
		}
		if (re > 0) {
			// Calls updateLooseCondition with "moves" and -1 for each lower cell that is settled
			// and accepts power-ups.
			if (blockGrid [downBlock (re), co].GetComponent<Block> ().isBussyFalling == false && blockGrid [downBlock (re), co].GetComponent<Block> ().isValidForPU()) {
			    GameControll.instance.dataBase.updateLooseCondition ("moves", -1);
			}
			StartCoroutine (executeHammerPUCoroutine (downBlock (re), co, hammerPart));
		} else {
			GameControll.instance.cameraControll.gameHuds.colPUButton.GetComponent<Outline>().enabled = false;
			GameControll.instance.cameraControll.gameHuds.colPUSeection.gameObject.SetActive (false);
			GameControll.instance.cameraControll.gameHuds.tigerControl.playIdle ();
			GameControll.instance.executeColPU = false;
			// Uses the same spending rule as the block booster, keyed to the hammer tutorial
			// level, the infinite hammer flag and "ColPowerUp".
			if (GameControll.instance.maxLevel != GameControll.instance.tutorialHammerOnLevel && GameControll.instance.infiniteHammerOnLevel == false) {
				GameControll.instance.colPUCounter--;
				PlayerPrefs.SetInt ("ColPowerUp", GameControll.instance.colPUCounter);
				GameControll.instance.GA_powerUpUsed ("HAMMER");
			} else {
				ItemsByTime.registerTimeForItem ("ColPowerUp", 0);
				GameControll.instance.infiniteHammerOnLevel = false;
				GameControll.instance.GA_powerUpUsed ("HAMMER_UNLIMITED");
			}
			achivementPUCounter++;
			if (achivementPUCounter >= 4) {
				GameControll.instance.dataBase.achivementFourPowerUps ();
			}
			GameControll.instance.dataBase.achivementAddHammer ();
			destroyParticle (hammerPart);
		}

	}
}
