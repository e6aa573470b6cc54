/*
 * Turns the player's selection of blocks on the tower grid into game effects. Touch input goes to
 * a selection routine chosen by gameplay mode. fireActualChain then reads the shared
 * selectedBlocks list: it clears obstacles on each block, scores and rewards the chain, advances
 * the board's obstacles and NPCs, and records a move. Helpers test how two blocks sit relative to
 * each other, pick a power-up prefab or decal index from a combination size, and collect matching
 * win-condition blocks next to the selection into conditionList.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class TowerControll : MonoBehaviour{


	private void selectContiguousConditions(int colorB){
		// Does nothing, and leaves the previous conditionList in place, when the selection is
		// missing or smaller than minimunNumBlockSelection.
		if(selectedBlocks!=null && selectedBlocks.Count >= minimunNumBlockSelection){
			conditionList = new ArrayList();
			// Each selected block checks its four neighbours in the same way. The visited flag
			// stops a neighbour shared by two selected blocks from being added twice. This method
			// never clears the flag.
			foreach (GameObject b in selectedBlocks){
				int ro = b.GetComponent<Block>().ren;
				int co = b.GetComponent<Block>().col;
				
				
				// A neighbour that is still falling is skipped, so only settled blocks are
				// gathered.
				if(blockGrid[upBlock(ro),co]!=null && !blockGrid[upBlock(ro),co].GetComponent<Block>().isBussyFalling){
					if(!blockGrid[upBlock(ro),co].GetComponent<Block>().visited){
						if(blockGrid[upBlock(ro),co].GetComponent<Block>().isValidWinCondition(colorB)){
							blockGrid[upBlock(ro),co].GetComponent<Block>().visited = true;
							conditionList.Add(blockGrid[upBlock(ro),co]);
						}
					}
				}
				if(blockGrid[downBlock(ro),co]!=null && !blockGrid[downBlock(ro),co].GetComponent<Block>().isBussyFalling){
					if(!blockGrid[downBlock(ro),co].GetComponent<Block>().visited){
						if(blockGrid[downBlock(ro),co].GetComponent<Block>().isValidWinCondition(colorB)){
							blockGrid[downBlock(ro),co].GetComponent<Block>().visited = true;
							conditionList.Add(blockGrid[downBlock(ro),co]);
						}
					}
				}
				
				if(blockGrid[ro,rightBlock(co)]!=null && !blockGrid[ro,rightBlock(co)].GetComponent<Block>().isBussyFalling){
					if(!blockGrid[ro,rightBlock(co)].GetComponent<Block>().visited){
						if(blockGrid[ro,rightBlock(co)].GetComponent<Block>().isValidWinCondition(colorB)){
							blockGrid[ro,rightBlock(co)].GetComponent<Block>().visited = true;
							conditionList.Add(blockGrid[ro,rightBlock(co)]);
						}
					}
				}
				if(blockGrid[ro,leftBlock(co)]!=null  && !blockGrid[ro,leftBlock(co)].GetComponent<Block>().isBussyFalling){
					if(!blockGrid[ro,leftBlock(co)].GetComponent<Block>().visited){
						if(blockGrid[ro,leftBlock(co)].GetComponent<Block>().isValidWinCondition(colorB)){
							blockGrid[ro,leftBlock(co)].GetComponent<Block>().visited = true;
							conditionList.Add(blockGrid[ro,leftBlock(co)]);
						}
					}
				}
			}
		}
	}
	
	
	public bool isPlayableBlock(int ro, int co){
		// Expects a block in this cell. A plain block is playable. A block carrying a win
		// condition is playable only if that condition is a BBomb or a chameleon.
		if(blockGrid[ro,co].GetComponent<Block>().winConditionInstance!=null){
			if(blockGrid[ro,co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isBBomb() || blockGrid[ro,co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isBChameleon()){
				return true;
			}else{
				return false;
			}
		}
		return true;
	}
	
	
	private void On_TouchDown (Gesture gesture) { 
		// Input is ignored during the touch cooldown and once the "moves" loss counter is no
		// longer above zero. Gameplay types other than these three get no selection.
		if(touchCoolDown){
			if((int)GameControll.instance.dataBase.looseConditions["moves"]>0){
				if(GameControll.instance.typeGameplay == GameControll.gamplayType.Game){
					swipeSelection(gesture);
				}else if(GameControll.instance.typeGameplay == GameControll.gamplayType.Defend){
					oneTapSelection(gesture);
				}else if(GameControll.instance.typeGameplay == GameControll.gamplayType.Match){
					matchSelection(gesture);
				}
			}
		}
		
	}
	
	public bool isDiagonal(GameObject b1, GameObject b2){
		// Only checks that both row and column differ, not the distance. Cells (0,0) and (3,5)
		// also count as diagonal, so pair this with isAdjacent.
		if(b1.GetComponent<Block>().ren != b2.GetComponent<Block>().ren && b1.GetComponent<Block>().col != b2.GetComponent<Block>().col){
			return true;
		}else{
			return false;
		}
	}
	
	public bool isAdjacent(GameObject b1, GameObject b2){
		// A gap of at least col-1 also counts as adjacent, which joins the first and last columns.
		// With col at 8, columns 0 and 7 differ by 7 and pass. A block is also adjacent to itself.
		if(Mathf.Abs(b1.GetComponent<Block>().ren - b2.GetComponent<Block>().ren) <= 1){
			if(Mathf.Abs(b1.GetComponent<Block>().col - b2.GetComponent<Block>().col) <= 1 || Mathf.Abs(b1.GetComponent<Block>().col - b2.GetComponent<Block>().col) >= (col-1)){
				return true;
			}
		}
		return false;
	}
	
	
	public void spawnPowerUp(GameObject b, int powerUpType){
		// Static, non-detachable blocks and combinations below the arrow threshold get no
		// power-up.
		if(powerUpType >= minCombinationForArrows && b.GetComponent<Block>().isDetachable && !b.GetComponent<Block>().staticBlock){
			b.GetComponent<Block>().isDetachableDummy = true;
			// The original block is marked as a dummy and a fresh block of the same colour is
			// spawned in its cell. The next lines read the grid cell again, so they act on
			// whatever spawnBlock left there.
			spawnBlock(b.GetComponent<Block>().ren,b.GetComponent<Block>().col,b.GetComponent<Block>().color);
			blockGrid[b.GetComponent<Block>().ren,b.GetComponent<Block>().col].GetComponent<Block>().setPowerUp( translatePowerUpType(powerUpType), b.GetComponent<Block>().color);
			blockGrid[b.GetComponent<Block>().ren,b.GetComponent<Block>().col].GetComponent<Block>().playPower();
		}
	}
	
	public  Transform translatePowerUpType(int powerUpType){
		// Thresholds are read as ascending: arrows, then bombs, then fireworks. Below the bomb
		// threshold, a selection wider than it is tall gives prefab 0, and anything else, ties
		// included, gives prefab 1.
		if(powerUpType<minCombinationForBombs){
			if(hSelectSize>vSelectSize){
				return blockPowerUps[0];
			}else{
				return blockPowerUps[1];
			}
		}else if(powerUpType<minCombinationForFireworks){
			return blockPowerUps[2];
		}else{
			return blockPowerUps[3];
		}
	}
	
	public int translatePowerUpDecal(int powerUpType){
		// Uses the same thresholds as translatePowerUpType, but also returns 0 for sizes below
		// arrows. For the other sizes it returns the prefab index plus one.
		if(powerUpType<minCombinationForArrows){
			return 0;
		}else if(powerUpType<minCombinationForBombs){
			if(hSelectSize>vSelectSize){
				return 1;
			}else{
				return 2;
			}
		}else if(powerUpType<minCombinationForFireworks){
			return 3;
		}else{
			return 4;
		}
	}
	
	
	public  void fireActualChain(){
		// contador gives each non-static block its 1-based order in the chain. That order is used
		// as the open/close delay and as the combo size.
		int contador = 0;
		int actualPoints = minSelectSize;
		int highestGemValue = 0;
			
		// Runs before the emptiness check, so blocks added here are fired along with the player's
		// selection.
		addMatchBlocks();
		
		if(selectedBlocks!=null && selectedBlocks.Count>0){
			resetFireSuggestionCounter();
			GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialCleanSelectionPath();
			GameControll.instance.actualChainCounter = 0;
			(selectedBlocks[0] as GameObject).GetComponent<Block>().playSound = true;
			foreach (GameObject b in selectedBlocks){
				if(!b.GetComponent<Block>().staticBlock){
					contador++;
						
					if(b.GetComponent<Block>().winConditionInstance==null){
						destroyBubble(b.GetComponent<Block>().ren,b.GetComponent<Block>().col);
					}else{
						if(b.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits<=1){
							destroyBubble(b.GetComponent<Block>().ren,b.GetComponent<Block>().col);
						}
					}
					destroyIce(b);
					destroyJelly(b);
					destroySecuencer(b);
					destroyRandomSecuencer(b);
					destroyMole(b);
					destroyClam(b);
					destroyTarget(b);
					// A block's gem value grows with its row. With minSelectSize 3, a block in row
					// 5 gets 5-3+1 = 3.
					b.GetComponent<Block>().gemValue = b.GetComponent<Block>().ren - actualPoints + 1;
				
					// The block with the highest value so far keeps it and is recorded as the top
					// of the selection. Blocks below it, and blocks lower than an equal or higher
					// block above them, are set to -1.
					if(b.GetComponent<Block>().gemValue >= highestGemValue){
						highestGemValue = b.GetComponent<Block>().gemValue;
						if(b.GetComponent<Block>().ren>0)	blockGrid[downBlock(b.GetComponent<Block>().ren),b.GetComponent<Block>().col].GetComponent<Block>().gemValue = -1;
						lastSelectionHigerColumn = b.GetComponent<Block>().col;
						lastSelectionHigerRenglon = b.GetComponent<Block>().ren;
					}else{
						if(blockGrid[upBlock(b.GetComponent<Block>().ren),b.GetComponent<Block>().col].GetComponent<Block>().gemValue >= b.GetComponent<Block>().gemValue){
							b.GetComponent<Block>().gemValue = -1;
						}
						blockGrid[downBlock(b.GetComponent<Block>().ren),b.GetComponent<Block>().col].GetComponent<Block>().gemValue = -1;
					}
					
					if(!GameControll.instance.allowOnePush){
						// Hits are counted with the colour of the first selected block. Only a
						// block whose hits reach zero advances the win conditions and opens.
						if(b.GetComponent<Block>().updateConditionHits((selectedBlocks[0] as GameObject).GetComponent<Block>().color)<=0){
							 
							if(b.GetComponent<Block>().winConditionInstance==null){
								// A plain block of colour 0 counts toward "color1". A block with a
								// win condition counts toward its type name plus "s". Balloons and
								// voodie balloons are left out here.
								if(GameControll.instance.dataBase.updateWinCondition("color"+(b.GetComponent<Block>().color+1),1)){
									b.GetComponent<Block>().spawnUpdateConditionParticle();
								}
							}else if(!b.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isBallon() && !b.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isVoodieBallon()){
								if(GameControll.instance.dataBase.updateWinCondition(b.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().typeCondition +"s",1)){
									b.GetComponent<Block>().spawnUpdateConditionParticle();
								}
							}
							// With the row power-up active, every block gets the same count of 1
							// instead of the chain length.
							if(GameControll.instance.executeRowPU){
								b.GetComponent<Block>().OpenCloseDelayed(contador,1);
							}else{
								b.GetComponent<Block>().OpenCloseDelayed(contador,selectedBlocks.Count);
							}
						}
					}else if(GameControll.instance.allowOnePush && b.GetComponent<Block>().open){
						b.GetComponent<Block>().OpenCloseDelayed(contador,selectedBlocks.Count);
					}
					
					if(b.GetComponent<Block>().gemValue>1){
						blockGrid[b.GetComponent<Block>().ren-1,b.GetComponent<Block>().col].GetComponent<Block>().gemValue = 0;
					}
				}else{
					// If a static block comes before any normal block, the counter jumps to 2.
					// That delay and every later count start from there.
					if(contador<1){
						contador = 2;
					}
					b.GetComponent<Block>().KillVoodieDelayed(contador,selectedBlocks.Count);
				}
			}
			if(!GameControll.instance.towerControll.endSecuence){
				// The combo score comes from contador, so static blocks in the chain affect it
				// only through that jump.
				GameControll.instance.actualPoints += (int)GameControll.instance.dataBase.calcComboValue(contador);
				GameControll.instance.cameraControll.gameHuds.actualPoints.text = string.Empty+GameControll.instance.actualPoints;
			}
			if(!endSecuence){
				GameControll.instance.cameraControll.gameHuds.tigerControl.playCombo(contador);
			}
			// Obstacles and NPCs advance only on a normal move, not while a power-up runs or the
			// laser is ready.
			if(!GameControll.instance.powerUps() && !isLaserReady){
				expandIce();
				expandJelly();
				inflateBallon();
				inflateVoodieBallon();
				changeChameleonsColor();
				reduceBBombsTimer();
				flyingVoodiesFly();
				increaseDecreaseFrecuency();
				blockEaterEat();
				checkDangerousNPC();
				hideMole();
				hideClam();
				switchTarget();
			}
			// The one-push allowance lasts for this one chain.
			GameControll.instance.allowOnePush = false;

			if(GameControll.instance.typeGameplay == GameControll.gamplayType.Game && !GameControll.instance.powerUps()){
				StartCoroutine(npcPathCoroutine());
			}
			if(GameControll.instance.typeGameplay == GameControll.gamplayType.Defend && !endSecuence && !GameControll.instance.powerUps()){
				StartCoroutine(invaderPathCoroutine());
				// In Defend and Match modes, the combo label and triggerCombo show the selection
				// size instead of the gem value.
				highestGemValue = selectedBlocks.Count;
			}
			if(GameControll.instance.typeGameplay == GameControll.gamplayType.Match && !endSecuence && !GameControll.instance.powerUps()){
				StartCoroutine(invaderPathCoroutine());
				highestGemValue = selectedBlocks.Count;
			}
				if(GameControll.instance.maxCombo<selectedBlocks.Count){
				GameControll.instance.maxCombo = selectedBlocks.Count;
			}
			GameControll.instance.numCombo++;
			GameControll.instance.totalCombo += selectedBlocks.Count;
			// Integer average of chain sizes: a total of 17 over 4 combos gives 4.
			GameControll.instance.midCombo = GameControll.instance.totalCombo/GameControll.instance.numCombo;
			triggerCombo(highestGemValue);
			if(selectedBlocks.Count>0){
				comboLabel.playVanishingLabel(((GameObject)selectedBlocks[selectedBlocks.Count-1]).GetComponent<Block>().jumpPoint.position,highestGemValue);
			}
				
			// Records the move on the same "moves" counter that On_TouchDown checks before
			// accepting input.
			GameControll.instance.dataBase.updateLooseCondition("moves",1);
			GameControll.instance.cameraControll.gameHuds.hitMoves();
			GameControll.instance.checkConditionsDelayed();
			if(!GameControll.instance.cameraControll.gameHuds.gameTutorial.disableTutorial){
				GameControll.instance.cameraControll.gameHuds.gameTutorial.showTutorialDefend();
			}

			GameControll.instance.calcStars();
			resetHelpSystem(false);
		}
	}
	
	public  void playStar(){
		
		// Only the first selected block plays the star, and only when the selection is not empty.
		if(selectedBlocks.Count>0){
			(selectedBlocks[0] as GameObject).GetComponent<Block>().playStar();
		}
	}
	
	public void increaseTotalBlocksDestroyed(int column, int displacement){
		totalBlocksDestroyed++;
		// Every destroyed block also gives spawnObstacleConditions a chance to act on its column
		// and displacement.
		spawnObstacleConditions(column,displacement);
	}

}
