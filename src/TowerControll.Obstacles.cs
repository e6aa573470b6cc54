/*
 * Places goal and obstacle pieces on grid blocks and spreads ice and jelly from cell to cell
 * during play. Each add method loads its prefab from Resources once, fills in the block's
 * win-condition state, and attaches a fresh piece instance to the block. Each random placer calls
 * its add method on eligible blocks until the matching counter reaches zero. Ice and jelly blocks
 * are also kept in iceList and jellyList, which expandIce and expandJelly use to grow one new cell
 * per call. The destroyIce and destroyJelly methods remove an entry from its list and hold back
 * growth until the next expand call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TowerControll : MonoBehaviour
{
	/// <summary>
	/// Turns the block at row ro, column co into a brick piece that needs the given number of hits,
	/// and uses up one brick from legoCounter.
	/// </summary>
	void addLego(int ro, int co, int hits = 1)
	{
		// The prefab is loaded on first use and cached in the field, so later calls skip the
		// Resources lookup.
		if (legoPrefab == null)
		{
			legoPrefab = Resources.Load("Conditions/Lego", typeof(Transform)) as Transform;
		}
		// A hits value of 0 is treated as 1, so addLego(r, c, 0) still makes a piece that one hit
		// clears.
		if (hits == 0)
		{
			hits = 1;
		}
		// The random placer relies on this decrement to end its loop.
		legoCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionLego();
		// The piece is created at the block mesh's world position and rotation, then parented to
		// the block, so it starts on the cell and moves with the block afterwards.
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(legoPrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits = hits;
		// setPins runs only after ren, col and hits are assigned, so any of these values is
		// already in place when it runs.
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setPins();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;
	}

	/// <summary>
	/// Keeps picking random cells until legoCounter drops to zero, so the loop ends only if at
	/// least that many eligible blocks exist.
	/// </summary>
	void addLegosRandom()
	{
		while (legoCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			// Columns are drawn from 0 to col - 1, rows from a float between 0 and ren - 1,
			// truncated; with ren = 8 the rows drawn are almost always 0 to 6.
			int randomRen = (int)Random.Range(0f, ren - 1);
			// A cell qualifies only if it has no win condition, no power-up and is not static;
			// occupied cells are skipped and redrawn.
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
			{
				addLego(randomRen, randomCol);
			}
		}
	}


	/// <summary>
	/// Places a mole piece and records its block in moleList so hideMole and destroyMole can reach
	/// it later.
	/// </summary>
	void addMole(int ro, int co, int hits = 1)
	{
		if (molePrefab == null)
		{
			molePrefab = Resources.Load("Conditions/Mole", typeof(Transform)) as Transform;
		}
		// Every mole starts with 2 hits, whatever value the caller passed.
		hits = 2;
		moleCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionMole();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(molePrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits = hits;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setPins();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;

		// The list is created lazily on the first mole placed.
		if (moleList == null)
		{
			moleList = new ArrayList();
		}
		moleList.Add(blockGrid[ro, co]);
		
	}

	void addMolesRandom()
	{
		while (moleCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
			{
				addMole(randomRen, randomCol);
			}
		}
	}

	/// <summary>
	/// Asks every listed mole's piece to hide; each block in moleList must still hold its
	/// winConditionInstance when this runs.
	/// </summary>
	void hideMole()
	{
		if (moleList != null)
		{
			foreach (GameObject mole in moleList)
			{
				mole.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hideMole();
			}
		}
	}

	/// <summary>
	/// Drops a block from moleList once its mole is down to fewer than 2 hits, so hideMole no
	/// longer visits it.
	/// </summary>
	public void destroyMole(GameObject mole)
	{
		if (moleList != null)
		{
			if (moleList.Count > 0)
			{
				if (mole.GetComponent<Block>().isMole())
				{
					// A mole still on 2 hits stays in the list; with 1 hit left it is removed.
					if (mole.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits < 2)
					{
						if (moleList.Contains(mole))
						{
							moleList.Remove(mole);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same steps as addLego, using the honeycomb prefab and honeyCombCounter; a hits value of 0
	/// becomes 1.
	/// </summary>
	void addHoneyComb(int ro, int co, int hits = 1)
	{
		if (honeyCombPrefab == null)
		{
			honeyCombPrefab = Resources.Load("Conditions/HoneyComb", typeof(Transform)) as Transform;
        }
        if (hits == 0)
        {
            hits = 1;
        }
        honeyCombCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionHoneyComb();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(honeyCombPrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits = hits;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setPins();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;
	}

	/// <summary>
	/// Fills honeyCombCounter random eligible cells with honeycombs, using the same cell test and
	/// row range as addLegosRandom.
	/// </summary>
	void addHoneyCombsRandom()
	{
		while (honeyCombCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
			{
				addHoneyComb(randomRen, randomCol);
			}
		}
    }

    /// <summary>
    /// Same steps as addLego, using the light-string prefab and lightSerieCounter; a hits value of
    /// 0 becomes 1.
    /// </summary>
    void addLightSerie(int ro, int co, int hits = 1)
    {
        if (lightSeriePrefab == null)
        {
            lightSeriePrefab = Resources.Load("Conditions/LightSerie", typeof(Transform)) as Transform;
        }
        if (hits == 0)
        {
            hits = 1;
        }
        lightSerieCounter--;
        blockGrid[ro, co].GetComponent<Block>().setWinConditionLightSerie();
        blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(lightSeriePrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
        blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
        blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
        blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits = hits;
        blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setPins();
        blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;
    }

    void addLightSeriesRandom()
    {
        while (lightSerieCounter > 0)
        {
            int randomCol = Random.Range(0, col);
            int randomRen = (int)Random.Range(0f, ren - 1);
            if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
            {
                addLightSerie(randomRen, randomCol);
            }
        }
    }

	/// <summary>
	/// Places a coloured brick that needs one hit and stores in forceColorHit the colour that must
	/// hit it.
	/// </summary>
	void addColorLego(int ro, int co, int color)
	{
		if (colorLegoPrefab == null)
		{
			colorLegoPrefab = Resources.Load("Conditions/ColorLego", typeof(Transform)) as Transform;
		}
		colorLegoCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionColorLego();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(colorLegoPrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits = 1;
		// A positive colour is used as given; 0 or less falls back to the block's originalColor +
		// 1, so originalColor 2 with color 0 gives forceColorHit 3.
		if (color > 0)
		{
			blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().forceColorHit = color;
		}
		else
		{
			blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().forceColorHit = blockGrid[ro, co].GetComponent<Block>().originalColor + 1;
		}
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setPins();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;
	}

	/// <summary>
	/// Passes each chosen block's own originalColor + 1 as the colour argument to addColorLego.
	/// </summary>
	void addColorLegosRandom()
	{
		while (colorLegoCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
			{
				addColorLego(randomRen, randomCol, blockGrid[randomRen, randomCol].GetComponent<Block>().originalColor + 1);
			}
		}
	}

	/// <summary>
	/// Destroys the block at the cell if one is there, then clears that grid position.
	/// </summary>
	void addFallingBlock(int ro, int co)
	{
		if (blockGrid[ro, co] != null)
		{
			blockGrid[ro, co].GetComponent<Block>().destroyBlock();
		}
		clearBlockPosition(ro, co, blockGrid[ro, co]);
	}

	/// <summary>
	/// Places an ice source that joins iceList like plain ice but does not count against iceCounter
	/// and never receives setIce.
	/// </summary>
	void addIceGenerator(int ro, int co)
	{
		if (iceGeneratorPrefab == null)
		{
			iceGeneratorPrefab = Resources.Load("Conditions/IceGenerator", typeof(Transform)) as Transform;
		}
		// A block that is still falling is replaced through spawnBlock before anything is attached
		// to the cell.
		if (blockGrid[ro, co].GetComponent<Block>().isBussyFalling)
		{
			spawnBlock(ro, co);
		}
		// Any power-up on the block is reset first, because the piece takes over the cell.
		blockGrid[ro, co].GetComponent<Block>().resetPowerUp();
		blockGrid[ro, co].GetComponent<Block>().setWinConditionIce();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(iceGeneratorPrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;

		// Listing the block lets expandIce spread new ice from it.
		if (iceList == null)
		{
			iceList = new ArrayList();
		}
		iceList.Add(blockGrid[ro, co]);
	}

	/// <summary>
	/// Freezes the block at ro, co; when fx is true it also plays a sound, punches the block's
	/// scale and spawns a particle effect.
	/// </summary>
	void addIce(int ro, int co, bool fx)
	{
		if (icePrefab == null)
		{
			icePrefab = Resources.Load("Conditions/Ice", typeof(Transform)) as Transform;
		}
		// expandIce also calls this method, so the counter keeps falling below zero as ice spreads
		// during play.
		iceCounter--;
		if (blockGrid[ro, co].GetComponent<Block>().isBussyFalling)
		{
			spawnBlock(ro, co);
		}
		blockGrid[ro, co].GetComponent<Block>().resetPowerUp();
		blockGrid[ro, co].GetComponent<Block>().setWinConditionIce();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(icePrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;
		// setIce receives the block's originalColor once the piece is parented.
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setIce(blockGrid[ro, co].GetComponent<Block>().originalColor);

		if (iceList == null)
		{
			iceList = new ArrayList();
		}
		iceList.Add(blockGrid[ro, co]);

		// Random placement passes false, so setting up the board has no sound or effects;
		// spreading passes true.
		if (fx)
		{
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.blockUnestiched, GameControll.instance.soundControll.transform.position);
			blockGrid[ro, co].GetComponent<Block>().punchBlockScale();
			Instantiate(GameControll.instance.vfxControll.particleOnIceMake,
	blockGrid[ro, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Fills iceCounter random eligible cells with ice, using the same cell test and row range as
	/// addLegosRandom.
	/// </summary>
	void addIceRandom()
	{
		while (iceCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
			{
				addIce(randomRen, randomCol, false);
			}
		}
	}

	/// <summary>
	/// Removes the block at r, c from iceList if present; a cell that is not listed changes
	/// nothing.
	/// </summary>
	public void destroyIce(int r, int c)
	{
		if (iceList != null)
		{
			if (iceList.Count > 0)
			{
				if (iceList.Contains(blockGrid[r, c]))
				{
					iceList.Remove(blockGrid[r, c]);
					// Clearing this flag makes the next expandIce call skip spreading, so breaking
					// ice holds back growth for one turn.
					allowIceExpansion = false;
				}
			}
		}
	}

	/// <summary>
	/// Same as destroyIce(int, int) but takes the block object directly; expandIce uses it to drop
	/// blocks that lost their piece.
	/// </summary>
	public void destroyIce(GameObject ice)
	{
		if (iceList != null)
		{
			if (iceList.Count > 0)
			{
				if (iceList.Contains(ice))
				{
					iceList.Remove(ice);
					allowIceExpansion = false;
				}
			}
		}
	}

	/// <summary>
	/// A cell can take ice when it has no win condition and is not static; power-ups are allowed
	/// because addIce resets them.
	/// </summary>
	bool validForIcing(int r, int c)
	{
		if (blockGrid[r, c].GetComponent<Block>().winConditionInstance == null && blockGrid[r, c].GetComponent<Block>().staticBlock == false)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Stricter than validForIcing: the cell must also have no power-up.
	/// </summary>
	bool validForBalloon(int r, int c)
	{
		if (blockGrid[r, c].GetComponent<Block>().winConditionInstance == null && blockGrid[r, c].GetComponent<Block>().powerUpInstance == null && blockGrid[r, c].GetComponent<Block>().staticBlock == false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Spreads ice to at most one neighbouring cell per call, starting from a random ice block and
	/// trying the other blocks in turn.
	/// </summary>
	void expandIce()
	{
		bool iced = false;
		if (allowIceExpansion)
		{
			if (iceList != null)
			{
				if (iceList.Count > 0)
				{
					Transform thisIce, topIce;
					// The integer overload excludes the upper bound, so the start index is always
					// a valid list position.
					int randomIce = Random.Range(0, iceList.Count);
					
					for (int z = 0; z < iceList.Count && !iced; z++)
					{
						// The index wraps with modulo; with 3 blocks and a start of 2, blocks 2, 0
						// and 1 are visited in that order.
						thisIce = (iceList[(randomIce) % iceList.Count] as GameObject).transform;
						// Only blocks that still carry a piece can spread; a block whose piece is
						// gone goes to the else branch.
						if (thisIce.GetComponent<Block>().winConditionInstance != null)
						{
							// The first direction tried is random and the rest follow in order, so
							// a start of 3 tries right, then up, down and left.
							int randomChoice = Random.Range(0, 4);
							for (int tries2 = 0; tries2 < 4 && !iced; tries2++)
							{
								switch (randomChoice % 4)
								{
									case 0:
										if (thisIce != null)
										{
											if (validForIcing(upBlock(thisIce.GetComponent<Block>().ren), thisIce.GetComponent<Block>().col))
											{
												addIce(upBlock(thisIce.GetComponent<Block>().ren), thisIce.GetComponent<Block>().col, true);
												iced = true;
											}
										}
										break;
									case 1:
										if (thisIce != null)
										{
											if (validForIcing(downBlock(thisIce.GetComponent<Block>().ren), thisIce.GetComponent<Block>().col))
											{
												addIce(downBlock(thisIce.GetComponent<Block>().ren), thisIce.GetComponent<Block>().col, true);
												iced = true;
											}
										}
										break;
									case 2:
										if (thisIce != null)
										{
											if (validForIcing(thisIce.GetComponent<Block>().ren, leftBlock(thisIce.GetComponent<Block>().col)))
											{
												addIce(thisIce.GetComponent<Block>().ren, leftBlock(thisIce.GetComponent<Block>().col), true);
												iced = true;
											}
										}
										break;
									case 3:
										if (thisIce != null)
										{
											if (validForIcing(thisIce.GetComponent<Block>().ren, rightBlock(thisIce.GetComponent<Block>().col)))
											{
												addIce(thisIce.GetComponent<Block>().ren, rightBlock(thisIce.GetComponent<Block>().col), true);
												iced = true;
											}
										}
										break;
									default:
										break;
								}
								// Once a neighbour has frozen, the source block's piece runs
								// startFan, and both loops stop because iced is now true.
								if (iced)
								{
									thisIce.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().startFan();
								}
								randomChoice++;
							}
						}
						else
						{
							// The stale block is removed from the list, and z is stepped back so
							// the loop keeps its bound against the shorter list.
							z--;
							destroyIce(thisIce.gameObject);
						}
						randomIce++;
					}
				}
			}
		}
		// Reset on every call, including after removals made above, so a pause from destroyIce
		// lasts one call only.
		allowIceExpansion = true;
	}

	/// <summary>
	/// Same steps as addIce, but attaches a jelly piece, calls setJelly and records the block in
	/// jellyList.
	/// </summary>
	void addJelly(int ro, int co, bool fx)
	{
		if (jellyPrefab == null)
		{
			jellyPrefab = Resources.Load("Conditions/Jelly", typeof(Transform)) as Transform;
		}
		jellyCounter--;
		if (blockGrid[ro, co].GetComponent<Block>().isBussyFalling)
		{
			spawnBlock(ro, co);
		}
		blockGrid[ro, co].GetComponent<Block>().resetPowerUp();
		blockGrid[ro, co].GetComponent<Block>().setWinConditionJelly();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(jellyPrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setJelly(blockGrid[ro, co].GetComponent<Block>().originalColor);

		if (jellyList == null)
		{
			jellyList = new ArrayList();
		}
		jellyList.Add(blockGrid[ro, co]);

		if (fx)
		{
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.blockUnestiched, GameControll.instance.soundControll.transform.position);
			blockGrid[ro,co].GetComponent<Block>().punchBlockScale();
			Instantiate(GameControll.instance.vfxControll.particleOnIceMake,
			blockGrid[ro, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Fills jellyCounter random eligible cells with jelly, without effects, using the same cell
	/// test and row range as addLegosRandom.
	/// </summary>
	void addJellysRandom()
	{
		while (jellyCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
			{
				addJelly(randomRen, randomCol, false);
			}
		}
	}

	/// <summary>
	/// Removes the block at r, c from jellyList and pauses the next jelly spread, as destroyIce
	/// does for ice.
	/// </summary>
	public void destroyJelly(int r, int c)
	{
		if (jellyList != null)
		{
			if (jellyList.Count > 0)
			{
				if (jellyList.Contains(blockGrid[r, c]))
				{
					jellyList.Remove(blockGrid[r, c]);
					allowJellyExpansion = false;
				}
			}
		}
	}

	public void destroyJelly(GameObject jelly)
	{
		if (jellyList != null)
		{
			if (jellyList.Count > 0)
			{
				if (jellyList.Contains(jelly))
				{
					jellyList.Remove(jelly);
					allowJellyExpansion = false;
				}
			}
		}
	}

	/// <summary>
	/// Applies the same test as validForIcing: no win condition and not static.
	/// </summary>
	bool validForJelly(int r, int c)
	{
		if (blockGrid[r, c].GetComponent<Block>().winConditionInstance == null && blockGrid[r, c].GetComponent<Block>().staticBlock == false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Spreads jelly to at most one neighbouring cell per call, using the same random start,
	/// wrapping order and direction cycling as expandIce.
	/// </summary>
	void expandJelly()
	{
		bool iced = false;
		if (allowJellyExpansion)
		{
			if (jellyList != null)
			{
				if (jellyList.Count > 0)
				{
					Transform thisIce, topIce;
					int randomIce = Random.Range(0, jellyList.Count);

					for (int z = 0; z < jellyList.Count && !iced; z++)
					{
						thisIce = (jellyList[(randomIce) % jellyList.Count] as GameObject).transform;
						if (thisIce.GetComponent<Block>().winConditionInstance != null)
						{
							int randomChoice = Random.Range(0, 4);
							for (int tries2 = 0; tries2 < 4 && !iced; tries2++)
							{
								switch (randomChoice % 4)
								{
									case 0:
										if (thisIce != null)
										{
											// Neighbours are checked with validForIcing, so ice
											// and jelly use the same cell test.
											if (validForIcing(upBlock(thisIce.GetComponent<Block>().ren), thisIce.GetComponent<Block>().col))
											{
												addJelly(upBlock(thisIce.GetComponent<Block>().ren), thisIce.GetComponent<Block>().col, true);
												iced = true;
											}
										}
										break;
									case 1:
										if (thisIce != null)
										{
											if (validForIcing(downBlock(thisIce.GetComponent<Block>().ren), thisIce.GetComponent<Block>().col))
											{
												addJelly(downBlock(thisIce.GetComponent<Block>().ren), thisIce.GetComponent<Block>().col, true);
												iced = true;
											}
										}
										break;
									case 2:
										if (thisIce != null)
										{
											if (validForIcing(thisIce.GetComponent<Block>().ren, leftBlock(thisIce.GetComponent<Block>().col)))
											{
												addJelly(thisIce.GetComponent<Block>().ren, leftBlock(thisIce.GetComponent<Block>().col), true);
												iced = true;
											}
										}
										break;
									case 3:
										if (thisIce != null)
										{
											if (validForIcing(thisIce.GetComponent<Block>().ren, rightBlock(thisIce.GetComponent<Block>().col)))
											{
												addJelly(thisIce.GetComponent<Block>().ren, rightBlock(thisIce.GetComponent<Block>().col), true);
												iced = true;
											}
										}
										break;
									default:
										break;
								}
								if (iced)
								{
									thisIce.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().startFan();
								}
								randomChoice++;
							}
						}
						else
						{
							// A jelly block that lost its piece is removed here, with z stepped
							// back to match the shorter list.
							z--;
							destroyJelly(thisIce.gameObject);
						}
						randomIce++;
					}
				}
			}
		}
		// Reset on every call, so a pause set by destroyJelly lasts one call only.
		allowJellyExpansion = true;
	}

	/// <summary>
	/// Places a jail needing one hit, choosing forceColorHit by the same rule as addColorLego.
	/// </summary>
	void addJail(int ro, int co, int color)
	{
		if (jailPrefab == null)
		{
			jailPrefab = Resources.Load("Conditions/Jail", typeof(Transform)) as Transform;
		}
		jailCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionJail();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(jailPrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits = 1;
		// A positive colour is used directly; 0 or less falls back to originalColor + 1.
		if (color > 0)
		{
			blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().forceColorHit = color;
		}
		else
		{
			blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().forceColorHit = blockGrid[ro, co].GetComponent<Block>().originalColor + 1;
		}
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setPins();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;
	}

	/// <summary>
	/// Fills jailCounter random eligible cells with jails, using the same cell test and row range
	/// as addLegosRandom.
	/// </summary>
	void addJailRandom()
	{
		while (jailCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
			{
				// Passes originalColor + 1, which is positive whenever originalColor is 0 or more,
				// so the given colour is used rather than the fallback.
				addJail(randomRen, randomCol, blockGrid[randomRen, randomCol].GetComponent<Block>().originalColor + 1);
			}
		}
	}

	/// <summary>
	/// Places a prisoner piece; no hits value is set here, and setPins is called after the piece is
	/// parented to the block.
	/// </summary>
	void addPrisoner(int ro, int co)
	{
		if (prisonerPrefab == null)
		{
			prisonerPrefab = Resources.Load("Conditions/Prisoner_v2", typeof(Transform)) as Transform;
		}
		prisonerCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionPrisoner();
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance = Instantiate(prisonerPrefab, blockGrid[ro, co].GetComponent<Block>().blockMesh.position, blockGrid[ro, co].GetComponent<Block>().blockMesh.rotation);
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().ren = ro;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().col = co;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.parent = blockGrid[ro, co].transform;
		blockGrid[ro, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().setPins();
	}

	/// <summary>
	/// Fills prisonerCounter random eligible cells with prisoners, and the loop ends only once
	/// enough free cells exist.
	/// </summary>
	void addPrisonerRandom()
	{
		while (prisonerCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			// The row draw starts at 1, so row 0 never gets a prisoner.
			int randomRen = (int)Random.Range(1f, ren - 1);
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().winConditionInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().powerUpInstance == null && blockGrid[randomRen, randomCol].GetComponent<Block>().staticBlock == false)
			{
				addPrisoner(randomRen, randomCol);
			}
		}
	}
}
