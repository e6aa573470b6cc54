/*
 * Runs a hint system for stuck players. The helpSystem coroutine counts helpRequestIn down once
 * per second while the tutorial is disabled and no ending runs. At 10 it highlights a same-colored
 * group of playable blocks near two fixed start cells, and at 0 it shows the tutorial's
 * drag-the-tower hand. resetHelpSystem restarts that countdown when the player acts. The highlight
 * search starts in findNextMove, which picks a random nearby cell that isValidPlay accepts;
 * selectMoveBlocks then flood-fills its color group into nextMoveBlocks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public partial class TowerControll : MonoBehaviour {

	/// <summary>
	/// Outside arcadeMode 0, every listed key gets the same totalBlocksDestroyed count.
	/// </summary>
	public void increaseDecreaseFrecuency(){
		if (GameControll.instance.arcadeMode != 0) {
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("balls",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("prisoners",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("moneyBoxs",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("bbombs",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("bchameleons",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("randBlocks",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("randObjects",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("voodieJails",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("poolColors",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("pool8s",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("sewingMachines",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("sandClocks",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("secuencers",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("magnets",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("matchers",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("randomSecuencers",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("randBObjects",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("pup1",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("pup2",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("pup3",totalBlocksDestroyed);
			GameControll.instance.dataBase.increaseDecreaseFrecuency ("rewards",totalBlocksDestroyed);
		}
	}

	/// <summary>
	/// A full reset sets helpRequestIn to 20, so the highlight comes 10 counted ticks later and the
	/// hint 20 ticks later. With onlyDrag, the countdown is only raised to at least 9. A value of 4
	/// becomes 9, which is already below the highlight step, so only the hint is postponed; a value
	/// of 15 is left alone.
	/// </summary>
	public void resetHelpSystem(bool onlyDrag = false){
		if (onlyDrag == false) {
			helpRequestIn = 20;
			// The helpDrag flag checked here belongs to GameControll.instance.gameTutorial, while
			// the checks below read the HUD's gameTutorial.
			if ((nextMoveBlocks != null && nextMoveBlocks.Count > 0)||GameControll.instance.gameTutorial.helpDrag == true) {
				resetNextMoveBlocks ();
			}
			if (GameControll.instance.cameraControll.gameHuds.gameTutorial.helpDrag == true) {
				GameControll.instance.gameTutorial.stopHand();
			}
		} else {
			if (helpRequestIn < 9) {
				helpRequestIn = 9;
			}
			if (GameControll.instance.cameraControll.gameHuds.gameTutorial.helpDrag == true) {
				GameControll.instance.gameTutorial.stopHand();
			}
		}
	}

	/// <summary>
	/// Each pass starts a new copy of itself, so once started the loop runs for the rest of the
	/// scene. The counter keeps dropping below zero, and because the hint fires only at exactly 0,
	/// it fires once per countdown.
	/// </summary>
	IEnumerator helpSystem(){
		yield return new WaitForSeconds (1);
		if (GameControll.instance.cameraControll.gameHuds.gameTutorial.disableTutorial == true && GameControll.instance.towerControll.endSecuence == false) {
			helpRequestIn --;
		}
		if (helpRequestIn == 10) {
			this.markNextMoves (new Vector2Int (4, 0));
			this.markNextMoves (new Vector2Int (4, 15));
		}
		if (helpRequestIn == 0 && GameControll.instance.cameraControll.gameHuds.paused == false && GameControll.instance.winSecuenceFire == false) {
			GameControll.instance.gameTutorial.markDragTower();
		}
		StartCoroutine (helpSystem ());
	}

	public void resetNextMoveBlocks(){
		if (nextMoveBlocks != null && nextMoveBlocks.Count > 0) {
			foreach (GameObject block in nextMoveBlocks) {
				block.GetComponent<Block> ().deselectBlock();
			}
			nextMoveBlocks.Clear ();
		}
	}

	/// <summary>
	/// Colors 0 to 5 are tried in order, matching win conditions color1 to color6, but only where
	/// that condition's value is above 1. The first color that marks a group stops the search.
	/// </summary>
	public void markNextMoves(Vector2Int startPoint){
		bool succesMark = false;;
		if ((int)GameControll.instance.dataBase.winConditions ["color1"] > 1 && succesMark == false) {
			succesMark = markNextMove (0,startPoint);
		}
		if ((int)GameControll.instance.dataBase.winConditions ["color2"] > 1 && succesMark == false)  {
			succesMark = markNextMove (1,startPoint);
		}
		if ((int)GameControll.instance.dataBase.winConditions ["color3"] > 1 && succesMark == false) {
			succesMark = markNextMove (2,startPoint);
		}
		if ((int)GameControll.instance.dataBase.winConditions ["color4"] > 1 && succesMark == false) {
			succesMark = markNextMove (3,startPoint);
		}
		if ((int)GameControll.instance.dataBase.winConditions ["color5"] > 1 && succesMark == false) {
			succesMark = markNextMove (4,startPoint);
		}
		if ((int)GameControll.instance.dataBase.winConditions ["color6"] > 1 && succesMark == false) {
			succesMark = markNextMove (5,startPoint);
		}
	}

	public bool markNextMove(int colorMove, Vector2Int startPoint ){
		Vector2Int nextMove = findNextMove (startPoint.x, startPoint.y ,colorMove);
		// A result of (0, 0) means nothing was found, so a play at cell [0, 0] is never
		// highlighted.
		if (nextMove.x != 0 || nextMove.y != 0) {
			if (nextMoveBlocks == null) {
				nextMoveBlocks = new ArrayList ();
			}
			selectMoveBlocks (nextMove.x, nextMove.y, colorMove);
			// A group of a single block is not a move; its markers are removed and the next color
			// is tried.
			if (nextMoveBlocks.Count > 1) {
				return true;
			} else {
				deselectMoveBlocks ();
				return false;
			}
		} else {
			return false;
		}
	}

	void selectMoveBlocks(int r, int c, int colorB){
		// visited keeps the flood fill from adding or recursing into the same block twice.
		// Neighbours come from leftBlock, rightBlock, upBlock and downBlock.
		if (blockGrid [r, c] != null && blockGrid [r, c].GetComponent<Block> ().color == colorB && blockGrid [r, c].GetComponent<Block> ().visited == false && isPlayableBlock(r,c) && blockGrid [r, c].GetComponent<Block> ().isBussyFalling == false) {
			nextMoveBlocks.Add (blockGrid [r, c]);
			blockGrid [r, c].GetComponent<Block> ().addMarker (Instantiate<Transform> (selectionPrefab, blockGrid [r, c].GetComponent<Block> ().jumpPoint.position, blockGrid [r, c].GetComponent<Block> ().jumpPoint.rotation));
			blockGrid [r, c].GetComponent<Block> ().visited = true;
			selectMoveBlocks (r, leftBlock(c), colorB);
			selectMoveBlocks (r, rightBlock(c), colorB);
			selectMoveBlocks (upBlock(r), c, colorB);
			selectMoveBlocks (downBlock(r), c, colorB);
		}
	}

	void deselectMoveBlocks(){
		foreach (GameObject block in nextMoveBlocks) {
			block.GetComponent<Block> ().visited = false;
			block.GetComponent<Block> ().deselectBlock ();
		}
		nextMoveBlocks.Clear ();
	}


	public Vector2Int findNextMove(int ro, int co ,int color) {
		// Random.Range with ints excludes the maximum, so with nextMoveRadious 3 each offset is -3
		// to 2. The do-while loops below always take at least one step: 0 moves one column left, 2
		// moves two left, and -3 moves three right.
		int rowRadious = Random.Range(-1*nextMoveRadious, nextMoveRadious);
		int colRadious = Random.Range(-1*nextMoveRadious, nextMoveRadious);
		int rt = ro;
		int ct = co;
		if (colRadious >= 0) {
			do {
				colRadious--;
				ct = leftBlock (ct);
			} while(colRadious > 0);
		} else {
			do {
				colRadious++;
				ct = rightBlock (ct);
			} while(colRadious < 0);
		}
		if (rowRadious >= 0) {
			do {
				rowRadious--;
				rt = upBlock (rt);
			} while(rowRadious > 0);
		} else {
			do {
				rowRadious ++;
				rt = downBlock (rt);
			} while(rowRadious < 0);
		}

		if (isValidPlay (rt, ct, color)) {
			tryBlocksNM = 0;
			return new Vector2Int(rt,ct);
		} else {
			tryBlocksNM++;
			// tryBlocksNM counts failed tries across the recursive calls and is cleared on
			// success. Each retry draws new offsets around the original ro, co, up to
			// nextMoveRadious * 4 tries.
			if (tryBlocksNM < nextMoveRadious*4) {
				return findNextMove (ro, co, color);
			} else {
				
				return new Vector2Int (0, 0);
			}
		}
	}

	bool isValidPlay(int r, int c, int colorB){
		// A play needs the cell and at least one of its four neighbours to pass isValidBlock, that
		// is, two touching blocks of the color.
		if (isValidBlock (r, c, colorB) && (isValidBlock (r, leftBlock(c), colorB)||isValidBlock (r, rightBlock(c), colorB)||isValidBlock (upBlock(r), c, colorB)||isValidBlock (downBlock(r),c , colorB))) {
			return true;
		} else {
			return false;
		}
	}

	bool isValidBlock(int r, int c, int colorB){
		if (blockGrid [r, c] != null && blockGrid [r, c].GetComponent<Block> ().color == colorB && isPlayableBlock(r,c) && blockGrid [r, c].GetComponent<Block> ().isBussyFalling == false) {
			return true;
		} else {
			return false;
		}
	}
}
