/*
 * Builds the block tower from level template data and handles the player's touch selection on it.
 * CreateCilinder fills blockGrid cell by cell from the database and scatters the random extras and
 * rings. It then starts a short coroutine that places static ornaments. Swipe, single-tap and
 * two-tap swap input each fill the shared selectedBlocks list, steered by lastSelectedBlock and by
 * the visited flags that the recursive flood fills set and resetVisits clears. Before each fill
 * the selection bounds (min/max row and virtual column) are reset, because the fills only ever
 * widen them; selectDecals reuses the same fills to preview group sizes.
 */
using UnityEngine;
using System.Collections;

public partial class TowerControll : MonoBehaviour
{

	/// <summary>
	/// Grows ren by one before allocating, so blockGrid, indexed [row, column], gets one row above
	/// the rows it had. Each cell's template value is split into a tens part and a units digit: 93
	/// gives frontData 9 and backData 3.
	/// </summary>
	private void CreateCilinder()
	{
		float angle = 360/col;

            // Uses ren before the increment below.
            crownInstance.position = new Vector3(0f,(ren+1)*colHeight,0f); 

		bool crownSetted = false;
                                    
		ren = ren + 1;
		blockGrid = new GameObject[ren,col];

		for(int i = 0; i < col; i ++)
		{
			for(int j = 0; j < ren; j++)
			{
				// A row the template does not mark valid gets a plain spawnBlock, and no grid data
				// is read for it.
				if(GameControll.instance.dataBase.validRowTemplate(j))
				{
					int frontData = GameControll.instance.dataBase.getGridData(j,i)/10;
					int backData = GameControll.instance.dataBase.getGridData(j,i)%10;

					// A zero units digit, or a tens part of 14, 32 or 11, calls spawnBlock without
					// a colour index.
					if(backData == 0 || frontData == 14 || frontData == 32 || frontData == 11)
					{
						spawnBlock(j,i);
					}
					else
					{
						// The colour index is backData minus one, wrapped by the material count:
						// backData 7 with 5 materials gives 6 % 5 = 1. The 9/8 pair is excluded
						// here and handled below. Pairs with both digits 9 or above, other than
						// 9/9 and 9/8, match no branch and spawn nothing in this method.
						if((frontData < 9 || backData < 9) && (frontData != 9 || backData != 8))
						{
							spawnBlock(j,i,((backData-1)%materials.Length));
						}
						else if(frontData == 9 && backData == 9)
						{
							spawnBlock (j, i);
							// 9/9 spawns a block and calls setStatic(false,false,true) on it, the
							// same call CreateStaticOrnaments uses on ornament footprint cells.
							blockGrid[j,i].GetComponent<Block>().setStatic(false,false,true);
						}
						else if(frontData == 9 && backData == 8)
						{
							spawnBlock (j, i);
							blockGrid[j,i].GetComponent<Block>().setStatic(false,false,true);
							// 9/8 does the same as 9/9 and also adds a block eater at this cell.
							addBlockEater(j,i,null,0);
						}
					}
					// Any non-zero tens part, or a units digit of 6 or more, also adds a condition
					// for the cell, except the 9/9 and 9/8 pairs handled above.
					if(frontData > 0 || backData >= 6)
					{
						if(frontData != 9 || backData != 9)
						{
							if(frontData != 9 || backData != 8)
							{
								addCondition(frontData,backData,j,i);
							}
						}
					}	
				}
				else
				{
					spawnBlock (j, i);
				}
				
				// crownSetted stays false, so in every column the block in the added top row gets
				// fixWinPoint and is deactivated.
				if(!crownSetted && j == ren - 1)
                {
                   blockGrid [j, i].GetComponent<Block> ().fixWinPoint();
                   blockGrid [j, i].gameObject.SetActive (false);
				}

			}
		}

		// These calls run only after every cell has been spawned, and checkGreen and
		// checkGreenRandomSecuencer run after all of them.
		addBubblesRandom ();
		addBallsRandom ();
		addLegosRandom ();
		addColorLegosRandom ();
		addIceRandom ();
		addJailRandom ();
		addPrisonerRandom ();
		addMoneyBoxRandom ();
		addBbombRandom ();
		addBchameleonRandom ();
		addRandBlockRandom ();
		addRandObjectRandom ();
		addToasterRandom ();
		addVoodieJailRandom ();
		addSewingMachineRandom ();
		addSandClockRandom ();
		addSecuencerRandom ();
		addRandomSecuencerRandom ();
		addMagnetRandom ();
		addMatcherRandom ();
		addPoolColorRandom ();
		addPool8Random ();
		addPup1Random ();
		addPup2Random ();
		addPup3Random ();
		addBallonRandom ();
		addVoodieBallonRandom ();
		addRandBObjectRandom ();
		addFlyingVoodieRandom ();
		addRewardsRandom ();
		addMolesRandom ();
		addClamsRandom ();
		addTargetsRandom ();
		addJellysRandom ();
		addUfosRandom ();
		addCurtainsRandom ();
		addHoneyCombsRandom ();
		addLightSeriesRandom ();

		checkGreen ();
		checkGreenRandomSecuencer ();

		// ringLeft is a bit mask over ring indices: bit k set calls addRing(false, k). Example: 5
		// is "101"; reading from the rightmost character, i = 1 gives addRing(false,0) and i = 3
		// gives addRing(false,2). A value of zero or less adds no ring.
		int ringLeft = (int)GameControll.instance.dataBase.getTemplateData ("ringLeft");
		if (ringLeft > 0) 
		{
			string binaryLeft = System.Convert.ToString (ringLeft,2);
			for(int i = 1; i <= binaryLeft.Length ;i++)
			{
				if(binaryLeft[binaryLeft.Length-i] == '1')
					addRing (false,i-1);
			}
		}

		// Same bit decoding for the right side, passing true.
		int ringRight = (int)GameControll.instance.dataBase.getTemplateData ("ringRight");
		if (ringRight > 0) 
		{
			string binaryRight = System.Convert.ToString (ringRight,2);
			for(int i = 1; i <= binaryRight.Length ;i++)
			{
				if(binaryRight[binaryRight.Length-i] == '1')
					addRing (true,i-1);
			}
		}
		// Ornament placement and fragmentation handling are left to this coroutine instead of
		// being done here.
		StartCoroutine(initTowerCoroutine());
	}

    /// <summary>
    /// Walks the rows from NpcChars.Length + 2 up to the row below the added top row, counting
    /// cells in tm, and anchors an ornament on every ornamentFrecuency-th cell. The ornament's
    /// OrnamentSize gives an sx by sy footprint, marked static from the anchor downward in rows and
    /// leftward in columns. Example: sx 2 and sy 2 at (i,j) mark (i,j), (i,leftBlock(j)), (i-1,j)
    /// and (i-1,leftBlock(j)).
    /// </summary>
    private void CreateStaticOrnaments()
    {
        int tm = 0;
        bool t = false;
        int freeRow = -1;

        int npcRow = NpcChars.Length + 2;

        for (int i = npcRow; i < ren - 1; i++)
        {
            for (int j = 0; j < col; j++)
            {
                tm++;
                // tm is not reset per row. With ornamentFrecuency 4 and col 6, anchors fall on
                // cells 4, 8 and 12 of the sweep: column 3 of the first row, then columns 1 and 5
                // of the next.
                if(tm % ornamentFrecuency == 0)
                {
                    blockGrid[i,j].GetComponent<Block>().setStatic(false,true,true);
                    t = blockGrid[i,j].GetComponent<Block>().ornamentInstance.GetComponent<OrnamentSize>().block;
                    freeRow = blockGrid[i,j].GetComponent<Block>().ornamentInstance.GetComponent<OrnamentSize>().freeRow;
                    for (int y = blockGrid[i,j].GetComponent<Block>().ornamentInstance.GetComponent<OrnamentSize>().sy - 1; y >= 0; y--)
                    {
                        for (int h = blockGrid[i,j].GetComponent<Block>().ornamentInstance.GetComponent<OrnamentSize>().sx - 1; h >= 0; h--)
                        {
                            int col = j;
                            // Steps left h times through leftBlock to reach this footprint column.
                            for (int x = h; x > 0; x--)
                            {
                                col = leftBlock(col);
                            }
                            blockGrid[i - y,col].GetComponent<Block>().setStatic(false,false,true);
                            // When the ornament's block flag is set, every footprint row is opened
                            // except the one at offset freeRow - 1. A freeRow of 0 or less
                            // excludes no row, since y is never negative.
                            if(t && y != freeRow - 1)
                            {
                                blockGrid[i - y,col].GetComponent<Block>().open = true;
                            }
                        }
                    }
                }
            }
        }
    }


	/// <summary>
	/// Waits 0.1 s and gives selectedBlocks a fresh list. CLASSIC gameplay then calls
	/// reduceFragmentation before placing ornaments; other modes disable the camera kill box first
	/// instead.
	/// </summary>
	IEnumerator initTowerCoroutine()
	{
		yield return new WaitForSeconds (.1f);
		selectedBlocks = new ArrayList();
		if (GameControll.instance.typeGameplay == GameControll.GameplayType.CLASSIC) {
		            reduceFragmentation ();
					CreateStaticOrnaments ();
		} else {
			GameControll.instance.cameraControll.disableKillBox ();
			CreateStaticOrnaments ();
		}
	}
	
	/// <summary>
	/// Removing before adding leaves one subscription per handler across disable and re-enable
	/// cycles; removing a handler that was never added has no effect on a C# event.
	/// </summary>
	private void OnEnable()
	{
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;

	}
	/// <summary>
	/// The EasyTouch events are static, so without this the destroyed component would stay
	/// subscribed.
	/// </summary>
	private void OnDestroy(){
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	/// <summary>
	/// Builds a chain as the finger moves. The first block starts the list, and each adjacent,
	/// non-diagonal block of the same colour extends it. A colour change is allowed while
	/// actualChainCounter is above zero and spends one credit. Moving onto something that is not a
	/// Block, or onto a block that fails every test, fires the chain when it holds at least
	/// minimunNumBlockSelection blocks and allowChains is set; either way it resets the selection.
	/// </summary>
	private void swipeSelection(Gesture gesture)
	{
		if(!EasyTouch.GetAutoUpdatePickedObject() && !GameControll.instance.stop && GameControll.instance.gameStarted)
		{
			GameObject currentSelected = gesture.GetCurrentPickedObject();

			if(currentSelected != null && currentSelected.GetComponent<Block>() != null)
			{
				// With allowOnePush, each block under the finger first gets
				// resetStaticOnOpenBlock.
				if(GameControll.instance.allowOnePush)
				{
					currentSelected.GetComponent<Block>().resetStaticOnOpenBlock();
				}
				
				// Staying on the same block does nothing, so a block is tested once each time the
				// finger enters it.
				if(lastSelectedBlock != currentSelected)
				{					
					if(lastSelectedBlock == null)
					{
						lastSelectedBlock = currentSelected;
						
						selectedBlocks = new ArrayList();
						
						lastSelectedBlock.GetComponent<Block>().selectBlock();
						selectedBlocks.Add(lastSelectedBlock);
						
						Instantiate(selectParticle,lastSelectedBlock.GetComponent<Block>().jumpPoint.position,Quaternion.Euler(new Vector3(0,0,0)));
						lastSelectedBlock.GetComponent<Block>().addMarker(Instantiate(selectionPrefab,lastSelectedBlock.GetComponent<Block>().jumpPoint.position,lastSelectedBlock.GetComponent<Block>().jumpPoint.rotation));
					}
					else
					{
						// Extension test. The tail must be neither static nor falling. The new
						// block must be adjacent, not diagonal, and not static, detached or
						// already selected. Either the colours match or a chain credit remains.
						if((!lastSelectedBlock.GetComponent<Block>().staticBlock && !lastSelectedBlock.GetComponent<Block>().isBussyFalling) && (lastSelectedBlock.GetComponent<Block>().color == currentSelected.GetComponent<Block>().color || GameControll.instance.actualChainCounter > 0) &&
							!currentSelected.GetComponent<Block>().staticBlock && !currentSelected.GetComponent<Block>().isDetached && !currentSelected.GetComponent<Block>().alreadySelected && !isDiagonal(lastSelectedBlock,currentSelected) && isAdjacent(lastSelectedBlock,currentSelected))
						{
							// A colour change costs one credit: with actualChainCounter at 2, a
							// red-to-blue step leaves 1.
							if(lastSelectedBlock.GetComponent<Block>().color != currentSelected.GetComponent<Block>().color)
							{
								AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.chainSound,GameControll.instance.soundControll.transform.position);
								Instantiate(chainParticle,currentSelected.GetComponent<Block>().jumpPoint.position,Quaternion.Euler(new Vector3(0,0,0)));     
								GameControll.instance.actualChainCounter --;
							}	
							
							lastSelectedBlock = currentSelected;
							
							lastSelectedBlock.GetComponent<Block>().selectBlock();
							selectedBlocks.Add(lastSelectedBlock);
							lastSelectedBlock.GetComponent<Block>().addMarker(Instantiate(selectionPrefab,lastSelectedBlock.GetComponent<Block>().jumpPoint.position,lastSelectedBlock.GetComponent<Block>().jumpPoint.rotation));                                       
						}
                        else if((lastSelectedBlock.GetComponent<Block>().color == currentSelected.GetComponent<Block>().color || GameControll.instance.actualChainCounter > 0) &&
							!currentSelected.GetComponent<Block>().staticBlock && !currentSelected.GetComponent<Block>().isDetached && !isDiagonal(lastSelectedBlock,currentSelected) && isAdjacent(lastSelectedBlock,currentSelected))
                        {
							// Backtracking branch, tried when the extension test fails, for
							// example because the new block is already selected. A colour change
							// here gives back one credit.
							if(lastSelectedBlock.GetComponent<Block>().color != currentSelected.GetComponent<Block>().color)
                            {
                                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.chainSound, GameControll.instance.soundControll.transform.position);
                                GameControll.instance.actualChainCounter++;                                                                              
                            }
							// The tail is dropped from the list and deselected, and the block
							// under the finger becomes the tail without being added again.
							selectedBlocks.Remove(lastSelectedBlock);                                    
							lastSelectedBlock.GetComponent<Block>().deselectBlockWithSound();
							lastSelectedBlock = currentSelected;
						}
						else if(selectedBlocks.Count >= minimunNumBlockSelection && allowChains)
						{
							// Any other block ends the swipe: fire if long enough and chains are
							// allowed, then reset.
							fireActualChain();	
							resetSelection();
						}
						else
						{
							resetSelection();
						}
					}
				}
			}
			else if(selectedBlocks.Count >= minimunNumBlockSelection && allowChains)
			{
				// No picked object, or one without a Block, ends the swipe the same way.
				fireActualChain();	
				resetSelection();
			}
			else
			{
				resetSelection();
			}
		}
	}

	/// <summary>
	/// A tap on a new, non-static, non-falling block clears the previous selection and visited
	/// flags, then flood-fills the same-coloured group from it. In power-up mode only the tapped
	/// block is selected, and a block whose win condition is a prisoner selects nothing.
	/// </summary>
	private void oneTapSelection(Gesture gesture)
	{
		if(!EasyTouch.GetAutoUpdatePickedObject() && !GameControll.instance.stop && GameControll.instance.gameStarted && touchCoolDown)
		{
			GameObject currentSelected = gesture.GetCurrentPickedObject();

			if(currentSelected != null && currentSelected.GetComponent<Block>() != null && 
				currentSelected != lastSelectedBlock && 
				!currentSelected.GetComponent<Block>().staticBlock && 
				!currentSelected.GetComponent<Block>().isBussyFalling && 
				selectedBlocks != null)
			{
				resetSelection();
				// resetVisits must run before the fill, because selectContiguousBlocks skips
				// visited blocks.
				resetVisits(ren);
			}

			if(currentSelected != null && currentSelected.GetComponent<Block>() != null && 
				currentSelected != lastSelectedBlock && 
				!currentSelected.GetComponent<Block>().staticBlock && 
				!currentSelected.GetComponent<Block>().isBussyFalling)
			{
				lastSelectedBlock = currentSelected;

				selectedBlocks = new ArrayList();
				conditionList = new ArrayList();

				Instantiate(selectParticle,lastSelectedBlock.GetComponent<Block>().jumpPoint.position,Quaternion.Euler(new Vector3(0,0,0)));
					
				// Bounds start inverted (minimums at ren or col, maximums at 0 or -col) so the
				// first filled cell sets them; maxSelectCol starts at -col because virtual columns
				// can go below zero.
				hSelectSize = 0;
				vSelectSize = 0;
				maxSelectSize = 0;
				minSelectSize = ren;
				maxSelectCol = -1 * col;
				minSelectCol = col;

				if(!GameControll.instance.powerUps())
				{
					selectContiguousBlocks(lastSelectedBlock.GetComponent<Block>().ren,
                        lastSelectedBlock.GetComponent<Block>().col,
                        lastSelectedBlock.GetComponent<Block>().color,
										   lastSelectedBlock.GetComponent<Block>().col);

					// Conditions are gathered after the fill, for the tapped block's colour.
					selectContiguousConditions(lastSelectedBlock.GetComponent<Block>().color);

					// A lone block forms no group and only gets inversePunchBlockScale.
					if(selectedBlocks.Count <= 1)
					{
						lastSelectedBlock.GetComponent<Block>().inversePunchBlockScale();
					}
				}
				else
				{
					if(lastSelectedBlock.GetComponent<Block>().winConditionInstance != null && lastSelectedBlock.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isPrisoner())
					{
						return;
					}
					
					selectedBlocks.Add(lastSelectedBlock);				
				}
			}
		}
	}

	/// <summary>
	/// Two-tap swap. matchState is 0 after the first tap stores firstMatch, 1 after an accepted
	/// second tap, and 2 when the swap leaves fewer than minimunNumBlockSelection blocks in total.
	/// An invalid second tap clears the markers and starts over with no first block.
	/// </summary>
	private void matchSelection(Gesture gesture)
	{
		if(!EasyTouch.GetAutoUpdatePickedObject() && !GameControll.instance.stop && GameControll.instance.gameStarted && touchCoolDown)
		{
			GameObject currentSelected = gesture.GetCurrentPickedObject();
			
			if(currentSelected != null && currentSelected.GetComponent<Block>() != null && 
				currentSelected != lastSelectedBlock && 
				!currentSelected.GetComponent<Block>().staticBlock && 
				!currentSelected.GetComponent<Block>().isBussyFalling && 
				selectedBlocks != null)
			{
				resetSelection();
				resetVisits(ren);
			}

			if(currentSelected != null && currentSelected.GetComponent<Block>() != null && 
				currentSelected != lastSelectedBlock && 
				!currentSelected.GetComponent<Block>().staticBlock && 
				!currentSelected.GetComponent<Block>().isBussyFalling && 
				firstMatch == null)
			{
				lastSelectedBlock = currentSelected;

				if (firstMatch == null) 
				{
					firstMatch = currentSelected;
					matchState = 0;
				}
			}
			else if(currentSelected != null && currentSelected.GetComponent<Block>() != null && 
				currentSelected != lastSelectedBlock && 
				!currentSelected.GetComponent<Block>().staticBlock && 
				!currentSelected.GetComponent<Block>().isBussyFalling && 
				firstMatch != null)
			{				
				// Only a non-static up, down, left or right neighbour of firstMatch is accepted.
				if(isValidMatch(currentSelected))
				{
					matchState = 1;

					lastSelectedBlock = currentSelected;					
					
					selectedBlocks = new ArrayList();
					conditionList = new ArrayList();
					
					Instantiate(selectParticle,lastSelectedBlock.GetComponent<Block>().jumpPoint.position,Quaternion.Euler(new Vector3(0,0,0)));
					
					hSelectSize = 0;
					vSelectSize = 0;
					maxSelectSize = 0;
					minSelectSize = ren;
					maxSelectCol = -1 * col;
					minSelectCol = col;

					// Neighbour markers are cleared before the swap.
					disableMatchOptions();

					if(!GameControll.instance.powerUps())
					{
						// Grid entries are exchanged before the fills, so the fills read the
						// swapped grid.
						swapMatchBlocks();

						selectContiguousBlocks(lastSelectedBlock.GetComponent<Block>().ren,
                            lastSelectedBlock.GetComponent<Block>().col,
                            lastSelectedBlock.GetComponent<Block>().color,
											   lastSelectedBlock.GetComponent<Block>().col);
						
						// Each group counts only if it reaches the minimum on its own. Example
						// with a minimum of 3: a first group of 2 is dropped (list emptied, firstC
						// 0), while a second group of 4 gives secondC 4 and is kept, so matchState
						// stays 1.
						int firstC	= selectedBlocks.Count;
						
						if(firstC >= minimunNumBlockSelection)
						{
							selectContiguousConditions(lastSelectedBlock.GetComponent<Block>().color);
						}
						else
						{
							selectedBlocks = new ArrayList();
							firstC = 0;
						}
						
						selectContiguousBlocks(firstMatch.GetComponent<Block>().ren,
                            firstMatch.GetComponent<Block>().col,
                            firstMatch.GetComponent<Block>().color,
                               firstMatch.GetComponent<Block>().col);
						
						// secondC is what the second fill appended after the first group.
						int secondC	= selectedBlocks.Count - firstC;
						
						if(secondC >= minimunNumBlockSelection)
						{
							selectContiguousConditions(firstMatch.GetComponent<Block>().color);

							if(lastSelectedBlock == null)
							{
								lastSelectedBlock = selectedBlocks[selectedBlocks.Count - 1] as GameObject;
							}
						}
						else
						{
							// A short second group is removed from the end of the list, where the
							// fill appended it.
							for(int y = 0 ; y < secondC ; y++)
							{
								selectedBlocks.RemoveAt(selectedBlocks.Count - 1);
							}
						}

						if(selectedBlocks.Count < minimunNumBlockSelection)
						{
							matchState = 2;
						}

					}
					else
					{
						if(lastSelectedBlock.GetComponent<Block>().winConditionInstance != null && lastSelectedBlock.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isPrisoner())
						{
							return;
						}
						
						selectedBlocks.Add(lastSelectedBlock);				
					}
				}
				else
				{
					disableMatchOptions();
					firstMatch = null;
					matchState = 0;
				}
			}
		}
	}

	/// <summary>
	/// Reads both coordinates before writing either cell, then exchanges the grid entries and
	/// starts each block moving toward the other's cell.
	/// </summary>
	public void swapMatchBlocks()
	{
		int firstRen = firstMatch.GetComponent<Block>().ren;
		int firstCol = firstMatch.GetComponent<Block>().col;

		int secondRen = lastSelectedBlock.GetComponent<Block>().ren;
		int secondCol = lastSelectedBlock.GetComponent<Block>().col;
		
		blockGrid[firstRen,firstCol] = lastSelectedBlock;
		blockGrid[secondRen,secondCol] = firstMatch;

		firstMatch.GetComponent<Block>().startSwap(lastSelectedBlock,secondRen,secondCol);
		lastSelectedBlock.GetComponent<Block>().startSwap(firstMatch,firstRen,firstCol);
	}

	/// <summary>
	/// Writes each block into the cell given by the other block's current ren and col, then calls
	/// cancelSwap on both. It reads firstMatch and lastSelectedBlock, so both must still hold the
	/// swapped pair.
	/// </summary>
	public void cancelSwapMatchBlocks()
	{
		int firstRen = firstMatch.GetComponent<Block>().ren;
		int firstCol = firstMatch.GetComponent<Block>().col;
		
		int secondRen = lastSelectedBlock.GetComponent<Block>().ren;
		int secondCol = lastSelectedBlock.GetComponent<Block>().col;
		
		blockGrid[firstRen,firstCol] = lastSelectedBlock;
		blockGrid[secondRen,secondCol] = firstMatch;

		firstMatch.GetComponent<Block>().cancelSwap();
		lastSelectedBlock.GetComponent<Block>().cancelSwap();
	}

	/// <summary>
	/// Puts a selection marker on each non-static up, down, right and left neighbour of firstMatch,
	/// skipping a lookup that lands on firstMatch itself. Does nothing without firstMatch.
	/// </summary>
	public void activateMatchOptions()
	{
		if(firstMatch != null)
		{
			GameObject b;

			int fR 	= firstMatch.GetComponent<Block>().ren;
			int fC	= firstMatch.GetComponent<Block>().col;

			b = blockGrid[upBlock(fR),fC];
			if(b != firstMatch && !b.GetComponent<Block>().staticBlock)
			{
                b.GetComponent<Block>().addMarker(Instantiate(selectionPrefab,b.GetComponent<Block>().jumpPoint.position,b.GetComponent<Block>().jumpPoint.rotation));
			}

			b = blockGrid[downBlock(fR),fC];
			if(b != firstMatch && !b.GetComponent<Block>().staticBlock)
			{
                b.GetComponent<Block>().addMarker(Instantiate(selectionPrefab,b.GetComponent<Block>().jumpPoint.position,b.GetComponent<Block>().jumpPoint.rotation));
			}

			b = blockGrid[fR,rightBlock(fC)];
			if(b != firstMatch && !b.GetComponent<Block>().staticBlock)
			{
                b.GetComponent<Block>().addMarker(Instantiate(selectionPrefab,b.GetComponent<Block>().jumpPoint.position,b.GetComponent<Block>().jumpPoint.rotation));
			}

			b = blockGrid[fR,leftBlock(fC)];
			if(b != firstMatch && !b.GetComponent<Block>().staticBlock)
			{
                b.GetComponent<Block>().addMarker(Instantiate(selectionPrefab,b.GetComponent<Block>().jumpPoint.position,b.GetComponent<Block>().jumpPoint.rotation));
			}

		}
	}

	/// <summary>
	/// Deselects the same four neighbours that activateMatchOptions marks, then firstMatch, and
	/// also lastSelectedBlock when it is set.
	/// </summary>
	public void disableMatchOptions()
	{
		if(firstMatch != null)
		{
			GameObject b;
			
			int fR	= firstMatch.GetComponent<Block>().ren;
			int fC	= firstMatch.GetComponent<Block>().col;
			
			b = blockGrid[upBlock(fR),fC];
			if(b != firstMatch && !b.GetComponent<Block>().staticBlock)
			{
				b.GetComponent<Block>().deselectBlock();
			}

			b = blockGrid[downBlock(fR),fC];
			if(b != firstMatch && !b.GetComponent<Block>().staticBlock)
			{
				b.GetComponent<Block>().deselectBlock();
			}

			b = blockGrid[fR,rightBlock(fC)];
			if(b != firstMatch && !b.GetComponent<Block>().staticBlock)
			{
				b.GetComponent<Block>().deselectBlock();
			}

			b = blockGrid[fR,leftBlock(fC)];
			if(b != firstMatch && !b.GetComponent<Block>().staticBlock)
			{
				b.GetComponent<Block>().deselectBlock();
			}

			firstMatch.GetComponent<Block>().deselectBlock();
		}

		if(lastSelectedBlock != null)
		{
			lastSelectedBlock.GetComponent<Block>().deselectBlock();
		}
	}

	/// <summary>
	/// Returns true only when matchGO is one of the four non-static neighbours of firstMatch;
	/// returns false when firstMatch is null.
	/// </summary>
	public bool isValidMatch(GameObject matchGO)
	{
		if(firstMatch != null)
		{
			GameObject b;
			
			int fR	= firstMatch.GetComponent<Block>().ren;
			int fC	= firstMatch.GetComponent<Block>().col;

			
			b = blockGrid[upBlock(fR),fC];
			if(matchGO == b && !b.GetComponent<Block>().staticBlock)
			{
				return true;
			}
			
			b = blockGrid[downBlock(fR),fC];
			if(matchGO == b && !b.GetComponent<Block>().staticBlock)
			{
				return true;
			}
			
			b = blockGrid[fR,rightBlock(fC)];
			if(matchGO == b && !b.GetComponent<Block>().staticBlock)
			{
				return true;
			}
			
			b = blockGrid[fR,leftBlock(fC)];
			if(matchGO == b && !b.GetComponent<Block>().staticBlock)
			{
				return true;
			}

		}

		return false;
	}

	/// <summary>
	/// Clears both ends of a pending swap after removing their markers.
	/// </summary>
	public void resetMatch()
	{
		disableMatchOptions();
		firstMatch = null;
		lastSelectedBlock = null;
	}

	/// <summary>
	/// Previews every group on the board: each unvisited, playable, non-falling cell below the top
	/// row starts a silent flood fill, and each group member gets a decal picked from the group
	/// size. Power-up cells group with adjacent power-ups instead and are set to combo when more
	/// than one. Visited flags keep a group from being filled twice in one pass and are cleared at
	/// the end.
	/// </summary>
	private void selectDecals()
	{
		if(touchCoolDown)
		{	
			for(int j = 0; j < col; j ++)
			{
				for(int i = 0; i < ren - 1; i++)
				{
					if(blockGrid[i,j] != null && !blockGrid[i,j].GetComponent<Block>().visited && isPlayableBlock(i,j) && !blockGrid[i,j].GetComponent<Block>().isBussyFalling)
					{						
						hSelectSize = 0;
						vSelectSize = 0;
						maxSelectSize = 0;
						minSelectSize = ren;
						maxSelectCol = -1 * col;
						minSelectCol = col;

						selectedBlocks = new ArrayList();
						
						if(blockGrid[i,j].GetComponent<Block>().powerUpInstance == null)
						{
							selectContiguousBlocksAuto(i,j,blockGrid[i,j].GetComponent<Block>().color,j);
							
							foreach(GameObject g in selectedBlocks)
							{
								int r 	= g.GetComponent<Block>().ren;
								int c 	= g.GetComponent<Block>().col;
								
								// Blocks with a win condition or a power-up get no decal.
								if(blockGrid[r,c] != null && blockGrid[r,c].GetComponent<Block>().winConditionInstance == null && blockGrid[r,c].GetComponent<Block>().powerUpInstance == null && !blockGrid[r,c].GetComponent<Block>().isBussyFalling)
								{	
									blockGrid[r,c].GetComponent<Block>().selectDecal(translatePowerUpDecal(selectedBlocks.Count));
								}
							}

						}
						else
						{
							selectContiguousPowerUpsAuto(i,j,j);

							foreach(GameObject g in selectedBlocks)
							{
								int r 	= g.GetComponent<Block>().ren;
								int c 	= g.GetComponent<Block>().col;
								
								if(blockGrid[r,c] != null && blockGrid[r,c].GetComponent<Block>().winConditionInstance == null && !blockGrid[r,c].GetComponent<Block>().isBussyFalling)
								{					
									if(selectedBlocks.Count > 1)
									{
										blockGrid[r,c].GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().setCombo();
									}
									else
									{
										blockGrid[r,c].GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().setIndividual();
									}
								}
							}
						}
					}
				}
			}
			
			resetSelection();
			resetVisits(ren);
		}
	}

	/// <summary>
	/// Recursive depth-first fill over same-coloured, unvisited, playable, non-falling cells; the
	/// visited flag stops it from re-entering a cell. virtualCol moves by one per horizontal step,
	/// whatever column leftBlock or rightBlock returns: starting at 5, one step left and two steps
	/// right span 4 to 7, so hSelectSize is 3. Rows use the real index.
	/// </summary>
	private void selectContiguousBlocks(int r,int c,int colorB,int virtualCol)
	{
		if(blockGrid[r,c] != null && blockGrid[r,c].GetComponent<Block>().color == colorB && 
		   !blockGrid[r,c].GetComponent<Block>().visited && isPlayableBlock(r,c) && !blockGrid[r,c].GetComponent<Block>().isBussyFalling)
		{
			if(lastSelectedBlock != null)
			{
				lastSelectedBlock.GetComponent<Block>().selectBlock();
			}

			
			selectedBlocks.Add(blockGrid[r,c]);

			blockGrid[r,c].GetComponent<Block>().addMarker(Instantiate(selectionPrefab,blockGrid[r,c].GetComponent<Block>().jumpPoint.position,blockGrid[r,c].GetComponent<Block>().jumpPoint.rotation));
				
			blockGrid[r,c].GetComponent<Block>().visited = true;

			if(virtualCol > maxSelectCol){
				maxSelectCol = virtualCol;
			}
			
			if(virtualCol < minSelectCol){
				minSelectCol = virtualCol;
			}
			
			hSelectSize = maxSelectCol - minSelectCol;
			
			if(r > maxSelectSize){
				maxSelectSize = r;
			}
			
			if(r < minSelectSize){
				minSelectSize = r;
			}
			
			vSelectSize = maxSelectSize - minSelectSize;
			
			selectContiguousBlocks(r , leftBlock(c) , colorB, virtualCol - 1);
			selectContiguousBlocks(r , rightBlock(c) , colorB, virtualCol + 1);
			selectContiguousBlocks(upBlock(r) , c , colorB, virtualCol);
			selectContiguousBlocks(downBlock(r) , c , colorB, virtualCol);
		}
	}

	/// <summary>
	/// Same fill and bounds tracking as selectContiguousBlocks, but without markers or selectBlock
	/// calls, for the selectDecals preview.
	/// </summary>
	private void selectContiguousBlocksAuto(int r,int c,int colorB,int virtualCol)
	{
		if(blockGrid[r,c] != null && blockGrid[r,c].GetComponent<Block>().color == colorB && 
		   !blockGrid[r,c].GetComponent<Block>().visited && isPlayableBlock(r,c) && !blockGrid[r,c].GetComponent<Block>().isBussyFalling)
		{
			selectedBlocks.Add(blockGrid[r,c]);
			
			blockGrid[r,c].GetComponent<Block>().visited = true;
			
			if(virtualCol > maxSelectCol){
				maxSelectCol = virtualCol;
			}
			
			if(virtualCol < minSelectCol){
				minSelectCol = virtualCol;
			}
			
			hSelectSize = maxSelectCol - minSelectCol;
			
			if(r > maxSelectSize){
				maxSelectSize = r;
			}
			
			if(r < minSelectSize){
				minSelectSize = r;
			}
			
			vSelectSize = maxSelectSize - minSelectSize;

			selectContiguousBlocksAuto(r , leftBlock(c) , colorB, virtualCol - 1);
			selectContiguousBlocksAuto(r , rightBlock(c) , colorB, virtualCol + 1);
			selectContiguousBlocksAuto(upBlock(r) , c , colorB, virtualCol);
			selectContiguousBlocksAuto(downBlock(r) , c , colorB, virtualCol);
		}
	}

	/// <summary>
	/// Groups adjacent cells that hold a power-up, whatever their colour, skipping blocks with a
	/// win condition.
	/// </summary>
	private void selectContiguousPowerUpsAuto(int r,int c,int virtualCol)
	{
		if(blockGrid[r,c] != null && blockGrid[r,c].GetComponent<Block>().powerUpInstance != null && 
		   !blockGrid[r,c].GetComponent<Block>().visited && blockGrid[r,c].GetComponent<Block>().winConditionInstance == null && !blockGrid[r,c].GetComponent<Block>().isBussyFalling)
		{
			selectedBlocks.Add(blockGrid[r,c]);
			
			blockGrid[r,c].GetComponent<Block>().visited = true;
			
			if(virtualCol > maxSelectCol){
				maxSelectCol = virtualCol;
			}
			
			if(virtualCol < minSelectCol){
				minSelectCol = virtualCol;
			}
			
			hSelectSize = maxSelectCol - minSelectCol;
			
			if(r > maxSelectSize){
				maxSelectSize = r;
			}
			
			if(r < minSelectSize){
				minSelectSize = r;
			}
			
			vSelectSize = maxSelectSize - minSelectSize;
			
			selectContiguousPowerUpsAuto(r , leftBlock(c) , virtualCol - 1);
			selectContiguousPowerUpsAuto(r , rightBlock(c) , virtualCol + 1);
			selectContiguousPowerUpsAuto(upBlock(r) , c , virtualCol);
			selectContiguousPowerUpsAuto(downBlock(r) , c , virtualCol);
		}
	}

}
