/*
 * Handles power-ups on the tower grid, both the ones the player triggers from the HUD (row plane,
 * column hammer, TNT area, colour) and the ones stored in blocks. Both kinds pick cells through
 * addBlockPowerUp and then play particles, sounds and camera shake. executePowerUP reads the
 * GameControll.instance flags and runs the first armed power-up; the plane sweeps the row through
 * a self-restarting coroutine. For block power-ups, calcPowerCombo turns the selected blocks into
 * a numeric code and sets the shared targetColor field. fireBlockPowerUp then fires that code
 * through forceFirePowerUp, or only the selection half (forceFirePowerUpStage1) with
 * forceFirePowerUpStage2 playing the effects.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class TowerControll : MonoBehaviour {

	#region ExecutePowerUp

	/// <summary>
	/// Runs one hop of the plane sweep and then starts a new copy of itself for the next cell to
	/// the right. re is the row, co is the current column, oriCo is the starting column and
	/// planePart is the spawned plane. The last hop also disarms the power-up, uses it up and
	/// destroys the plane.
	/// </summary>
	private IEnumerator executePlanePUCoroutine(int re, int co, int oriCo, Transform planePart)
	{
		// The selection is emptied on every hop, so each fireActualChain call starts with only
		// this hop's cell or charged laser.
		selectedBlocks.Clear();
		blockGrid[re, co].GetComponent<Block>().setSafeAction();
		// A manual-laser block is not added to the selection. Instead it gets one charge and the
		// manual lasers are fired.
		if(blockGrid[re, co].GetComponent<Block>().isLaserManual())
		{
			blockGrid[re, co].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().laserCharge(1);
			safeFireManualLasers();
		}
		else
		{
			addBlockPowerUp(blockGrid[re, co]);
		}
		// Hit effects appear only on column indices divisible by 3, the same columns
		// selectPlanePowerUp marks with powHit.
		if(co%3 == 0)
		{
			Instantiate(GameControll.instance.vfxControll.powHitBlock,
				blockGrid[re, co].GetComponent<Block>().jumpPoint.position,
				Quaternion.identity);
		}
		silence = true;
		fireActualChain();
		// The tween and the wait below both last 0.1 s, so the next hop starts when the plane
		// reaches the next block.
		planePart.DOMove(blockGrid[re, rightBlock(co)].GetComponent<Block>().jumpPoint.position, 0.1f).SetEase(Ease.Linear, 1f, -1f);
		yield return new WaitForSeconds(0.1f);
		// The sweep ends on the hop whose column is leftBlock(oriCo). Example, if the two helpers
		// step one column around a ring of 10 and oriCo is 4: hops run on 4,5,…,9,0,…,3, and the
		// end branch runs on 3.
		if(co != leftBlock(oriCo))
		{
			// The first hop's moves update happens in executePowerUP. Later hops call it only when
			// the next block is not falling and isValidForPU accepts it.
			if(!blockGrid[re, rightBlock(co)].GetComponent<Block>().isBussyFalling && blockGrid[re, rightBlock(co)].GetComponent<Block>().isValidForPU())
			{
				GameControll.instance.dataBase.updateLooseCondition("moves", -1);
			}
			StartCoroutine(executePlanePUCoroutine(re, rightBlock(co), oriCo, planePart));
		}
		else
		{
			// Cleanup after the last hop: outline off, selection UI hidden, tiger idle, and
			// executeRowPU cleared so the plane cannot be armed again mid-use.
			GameControll.instance.cameraControll.gameHuds.rowPUButton.GetComponent<Outline>().enabled = false;
			GameControll.instance.cameraControll.gameHuds.rowPUSeection.gameObject.SetActive(false);
			GameControll.instance.cameraControll.gameHuds.tigerControl.playIdle();
			GameControll.instance.executeRowPU = false;
			// A stock charge is spent and saved to PlayerPrefs only outside the plane tutorial
			// level and when no unlimited plane is active. Otherwise the else branch calls
			// registerTimeForItem with 0 and clears the unlimited flag.
			if(GameControll.instance.maxLevel != GameControll.instance.tutorialPlaneOnLevel
				&& !GameControll.instance.infinitePlaneOnLevel)
			{
				GameControll.instance.rowPUCounter--;
				PlayerPrefs.SetInt("RowPowerUp", GameControll.instance.rowPUCounter);
				GameControll.instance.GA_powerUpUsed("PLANE");
			}
			else
			{
				ItemsByTime.registerTimeForItem("RowPowerUp", 0);
				GameControll.instance.infinitePlaneOnLevel = false;
				GameControll.instance.GA_powerUpUsed("PLANE_UNLIMITED");
			}
			// achivementFourPowerUps is called on every use once the counter reaches 4, not only
			// on the fourth use.
			achivementPUCounter++;
			if(achivementPUCounter >= 4)
			{
				GameControll.instance.dataBase.achivementFourPowerUps();
			}
			GameControll.instance.dataBase.achivementAddAirplane();
			destroyPlane(planePart);
		}
	}

	/// <summary>
	/// Applies the armed HUD power-up to the tapped block b. The flags are checked in the order
	/// block, row, column, area, colour, and only the first one set runs.
	/// </summary>
	public void executePowerUP(GameObject b)
	{
		GameControll.instance.cameraControll.gameHuds.hidePowerUpDescriptionWindow();
		// This runs before any flag is checked, so it also happens when no branch runs. It also
		// happens when the colour branch later returns without using the power-up.
		GameControll.instance.dataBase.updateLooseCondition("moves", -1);
		if (GameControll.instance.executeBlockPU) 
		{
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.airDrierPU, GameControll.instance.soundControll.transform.position);
			StartCoroutine(executeBlockPUCoroutine(b));
		}
		else if (GameControll.instance.executeRowPU) 
		{
			// The selection sizes are set before resetSelection, which runs once they are set: 10
			// wide and 0 tall for the plane, the reverse for the hammer.
			hSelectSize = 10;
			vSelectSize = 0;
			resetSelection();
			// The plane spawns at the tapped block's jump point. Its row and column serve as both
			// the start and oriCo, so the sweep returns around to this column.
			Transform pl = Instantiate(GameControll.instance.vfxControll.plane,
				blockGrid[b.GetComponent<Block>().ren,
					      b.GetComponent<Block>().col].GetComponent<Block>().jumpPoint.position,
				Quaternion.identity);
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.planePU, GameControll.instance.soundControll.transform.position);
			GameControll.instance.cameraControll.autoRotateTower(360, 3.0f, 4);
			StartCoroutine(executePlanePUCoroutine( 
				b.GetComponent<Block>().ren,
				b.GetComponent<Block>().col,
				b.GetComponent<Block>().col,
				pl));
		} 
		else if (GameControll.instance.executeColPU) 
		{
			hSelectSize = 0;
			vSelectSize = 10;
			resetSelection();
			// Here ren is the grid's row-count field, not b's row. The hammer starts at row ren-2,
			// the highest row index the vertical selections here ever reach.
			Transform han = Instantiate(GameControll.instance.vfxControll.hammer,
				blockGrid[ren-2,
					      b.GetComponent<Block>().col].GetComponent<Block>().jumpPoint.position,
				Quaternion.identity);
			AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.hammerPU, GameControll.instance.soundControll.transform.position);
			// The accumulator is zeroed before the hammer coroutine starts, so each hammer run
			// counts from zero.
			hammerAcumulator = 0;
			StartCoroutine(executeHammerPUCoroutine(
				ren-2,
				b.GetComponent<Block>().col,
				han));
		} 
		else if (GameControll.instance.executeAreaPU) 
		{
			// TNT fires at once as forced type 7 on the tapped cell. The manual lasers and the
			// delayed chain then resolve everything it selected.
			b.GetComponent<Block>().setSafeAction();
			resetSelection();
			forceFirePowerUp(b.GetComponent<Block>().ren,
				b.GetComponent<Block>().col, 7,
                b.GetComponent<Block>().originalColor);
			fireManualLasers();
			StartCoroutine(fireActualChainDelayed(7));
			GameControll.instance.cameraControll.gameHuds.areaPUButton.GetComponent<Outline>().enabled = false;
			GameControll.instance.cameraControll.gameHuds.areaPUSeection.gameObject.SetActive(false);
			GameControll.instance.cameraControll.gameHuds.tigerControl.playIdle();
			GameControll.instance.executeAreaPU = false;
			// The same consumption rule as the plane, using the TNT tutorial level, the unlimited
			// flag and the "AreaPowerUp" key.
			if(GameControll.instance.maxLevel != GameControll.instance.tutorialTNTOnLevel
				&& !GameControll.instance.infiniteTNTOnLevel)
			{
				GameControll.instance.areaPUCounter--;
				PlayerPrefs.SetInt("AreaPowerUp", GameControll.instance.areaPUCounter);
				GameControll.instance.GA_powerUpUsed("TNT");
			}
			else
			{
				ItemsByTime.registerTimeForItem("AreaPowerUp", 0);
				GameControll.instance.infiniteTNTOnLevel = false;
				GameControll.instance.GA_powerUpUsed("TNT_UNLIMITED");
			}
			GameControll.instance.cameraControll.shakeCameraPosition(0.01f);
			achivementPUCounter++;
			if(achivementPUCounter >= 4)
			{
				GameControll.instance.dataBase.achivementFourPowerUps();
			}
			GameControll.instance.dataBase.achivementAddTNT();
		} 
		else if (GameControll.instance.executeColorPU) 
		{
			// Colour branch. A matcher or manual-laser block is taken out of the selection and
			// handled through its WinCondition first. A block can be both, in which case both
			// branches run.
			b.GetComponent<Block>().setSafeAction();
			if(b.GetComponent<Block>().isMatcher())
			{
				selectedBlocks.Remove(b);
				b.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().match();
			}
			if(b.GetComponent<Block>().isLaserManual())
			{
				selectedBlocks.Remove(b);
				b.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().laserCharge(1);
				fireManualLasers();
				fireActualChain();
			}
			// When the tapped block is an auto laser, none of this runs: executeColorPU stays set
			// and no charge is spent.
			if(!b.GetComponent<Block>().isLaserAuto())
			{
				StartCoroutine(fireActualChainDelayed(8));
				GameControll.instance.cameraControll.gameHuds.colorPUButton.GetComponent<Outline>().enabled = false;
				GameControll.instance.cameraControll.gameHuds.colorPUSeection.gameObject.SetActive(false);
				GameControll.instance.cameraControll.gameHuds.tigerControl.playIdle();
				GameControll.instance.executeColorPU = false;
				if(GameControll.instance.maxLevel != GameControll.instance.tutorialUnicornOnLevel 
					&& !GameControll.instance.infiniteUnicornOnLevel)
				{
					GameControll.instance.colorPUCounter--;
					PlayerPrefs.SetInt("ColorPowerUp", GameControll.instance.colorPUCounter);
					GameControll.instance.GA_powerUpUsed("MEGAPHONE");
				}
				else
				{
					ItemsByTime.registerTimeForItem("ColorPowerUp", 0);
					GameControll.instance.infiniteUnicornOnLevel = false;
					GameControll.instance.GA_powerUpUsed("MEGAPHONE_UNLIMITED");
				}
				achivementPUCounter++;
				if(achivementPUCounter >= 4)
				{
					GameControll.instance.dataBase.achivementFourPowerUps();
				}
				GameControll.instance.dataBase.achivementAddUnicorn();
			}
		}
	}

	#endregion

	/// <summary>
	/// Builds the combo code poweredType*10 + firstLow from the blockPowerUp types of the selected
	/// blocks, and leaves targetColor set to the colour target of the block that won the highest
	/// type. re and co are not read. The selection must not be empty, because index 0 is read in
	/// both branches.
	/// </summary>
	public int calcPowerCombo(int re, int co)
	{
		int firstLow, poweredType;
		int auxPT;
		poweredType = firstLow = 0;
		if(selectedBlocks.Count > 1)
		{
			// poweredType keeps the highest type seen. A tie also replaces it, so the later
			// block's colour wins. The old highest value moves down into firstLow.
			foreach(GameObject cb in selectedBlocks)
			{
				if(poweredType <= cb.GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType)
				{
					firstLow = poweredType;
					poweredType = cb.GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType;
					targetColor = cb.GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().colorTarget;
				}
				else if(firstLow == 0)
				{
					firstLow = cb.GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType;
				}
			}
			// When both firstLow and the first selected block's type are below 3, firstLow becomes
			// the first block's type. Example, types [2,1]: the loop gives poweredType 2 and
			// firstLow 1, then this sets firstLow to 2, so the code is 22.
			if(firstLow < 3 && (selectedBlocks[0] as GameObject).GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType < 3)
			{
				firstLow = (selectedBlocks[0] as GameObject).GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType;
			}
			else if(poweredType == 3 && firstLow == 3 && (selectedBlocks[0] as GameObject).GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType < 3)
			{
				firstLow = (selectedBlocks[0] as GameObject).GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType;
			}
		}
		else
		{
			// With a single block, poweredType is 0, so the code is just that block's own type
			// (for example 3, not 30).
			poweredType = 0;
			firstLow = (selectedBlocks[0] as GameObject).GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType;
			targetColor = (selectedBlocks[0] as GameObject).GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().colorTarget;
		}
		// Example, types [1,3,2]: the loop ends with poweredType 3 and firstLow 1, the override
		// keeps 1, and the method returns 31.
		return poweredType * 10 + firstLow;
	}

	/// <summary>
	/// Fires the power-up at cell (pRen,pCol) as code pType in one go: selection, win-condition and
	/// challenge counting, particles, sound and shake. tColor is read only by codes 4, 8 and 41 to
	/// 44. A code with no case only calls firePowerUp on the block.
	/// </summary>
	public void forceFirePowerUp(int pRen, int pCol, int pType, int tColor)
	{
		blockGrid[pRen, pCol].GetComponent<Block>().firePowerUp();
		switch(pType)
		{
		// This pattern repeats for each counted piece. The win condition is updated only when
		// powerUps() is false, and the particle spawns only when that update returns true.
		// challengeCounter is called regardless.
		case 1:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			selectHorizontalBlockPowerUp(pRen, pCol);
			shootHorizontalParticles(pRen, pCol, GameControll.instance.vfxControll.particleArrow);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.arrowPU, 0.1f);
			break;
		case 2:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			selectVerticalBlockPowerUp(pRen, pCol);
			shootVerticalParticles(pRen, pCol, GameControll.instance.vfxControll.particleOilLamp);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.oilLampPU, 0);
			break;
		case 3:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup2.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup2);
			selectAreaBlockPowerUp(pRen, pCol);
			StartCoroutine(shootBombParticles(pRen, pCol));
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.bombPU, 0.05f);
			GameControll.instance.cameraControll.shakeCameraPosition(0.01f);
			break;
		case 4:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup3.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup3);
			selectColorBlockPowerUp(pRen, pCol, tColor);
			shootFireWorkParticles(blockGrid[pRen, pCol].GetComponent<Block>().jumpPoint.position, tColor);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.fireworkPU, 0.05f);
			GameControll.instance.cameraControll.shakeCameraPosition(0.02f);
			break;
		// Codes 5 and 6 do nothing beyond the firePowerUp call above.
		case 5:
			//Not used
			break;
		case 6:
			//Not used
			break;
		// Code 7 (from the HUD TNT) and code 8 update no win condition and no challenge counter.
		case 7:
			selectDoubleAreaBlockPowerUp(pRen, pCol);
			StartCoroutine(shootTNTParticles(pRen,pCol));
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.tntPU, 0.05f);
			GameControll.instance.cameraControll.shakeCameraPosition(0.03f);
			break;
		case 8:
			selectColorBlockPowerUp(pRen, pCol, tColor);
			shootUnicornParticles(blockGrid[pRen, pCol].GetComponent<Block>().jumpPoint.position);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.fireworkPU, 0.05f);
			GameControll.instance.cameraControll.shakeCameraPosition(0.02f);
			break;
		// Codes 11, 22 and 21 behave the same. Each counts pup1 twice and fires a row-plus-column
		// cross.
		case 11:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			selectCrossBlockPowerUp(pRen, pCol);
			shootCrossParticles(pRen, pCol, GameControll.instance.vfxControll.particleCross);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.crossComboPU, 0.05f);
			break;
		case 22:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			selectCrossBlockPowerUp(pRen, pCol);
			shootCrossParticles(pRen, pCol, GameControll.instance.vfxControll.particleCross);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.crossComboPU, 0.05f);
			break;
		case 21:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			selectCrossBlockPowerUp(pRen, pCol);
			shootCrossParticles(pRen, pCol, GameControll.instance.vfxControll.particleCross);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.crossComboPU, 0.05f);
			break;
		// Code 31 counts pup1 and pup2 and clears a three-row horizontal band. Code 32 below does
		// the same vertically.
		case 31:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup2.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup2);
			selectHorizontalTripleBlockPowerUp(pRen, pCol);
			shootHorizontalParticles(pRen, pCol, GameControll.instance.vfxControll.particleBigCross);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.bigCrossComboPU, 0.025f);
			break;
		case 32:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup2.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup2);
			selectVerticalTripleBlockPowerUp(pRen, pCol);
			shootVerticalParticles(pRen, pCol, GameControll.instance.vfxControll.particleBigCross);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.bigCrossComboPU, 0.025f);
			break;
		// Code 33 counts pup2 twice and fires the largest area selection, with the big-bomb
		// particles.
		case 33:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup2.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup2.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup2);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup2);
			selectTripleAreaBlockPowerUp(pRen, pCol);
			StartCoroutine(shootBigBombParticles(pRen, pCol));
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.bombBombComboPU, 0.2f);
			GameControll.instance.cameraControll.shakeCameraPosition(0.03f);
			break;
		// Codes 41 and 42 behave the same: a cross now, then a colour clear queued after 1.33 s.
		case 41:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup3.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup3);
			selectCrossBlockPowerUp(pRen, pCol);
			shootCrossParticles(pRen, pCol, GameControll.instance.vfxControll.particleCross);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.crossComboPU, 0.05f);
			// The colour part runs later through waitForColorBlockPowerUp, which also updates
			// moves and fires its own delayed chain.
			StartCoroutine(waitForColorBlockPowerUp(1.33f, pRen, pCol, tColor));
			GameControll.instance.cameraControll.shakeCameraPosition(0.02f);
			break;
		case 42:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup3.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup1);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup3);
			selectCrossBlockPowerUp(pRen, pCol);
			shootCrossParticles(pRen, pCol, GameControll.instance.vfxControll.particleCross);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.crossComboPU, 0.05f);
			StartCoroutine(waitForColorBlockPowerUp(1.33f, pRen, pCol, tColor));
			GameControll.instance.cameraControll.shakeCameraPosition(0.02f);
			break;
		// Code 43 pairs the triple area with a colour clear after 2 s. Code 44 below pairs the
		// triple cross with a colour clear after 2 s.
		case 43:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup2.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup3.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup2);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup3);
			selectTripleAreaBlockPowerUp(pRen, pCol);
			StartCoroutine(shootBigBombParticles(pRen, pCol));
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.bombBombComboPU, 0.02f);
			StartCoroutine(waitForColorBlockPowerUp(2, pRen, pCol, tColor));
			GameControll.instance.cameraControll.shakeCameraPosition(0.03f);
			break;
		case 44:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup3.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup3.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup3);
			GameControll.instance.challengeCounter(WinCondition.conditionType.pup3);
			selectTripleCrossBlockPowerUp(pRen, pCol);
			shootCrossParticles(pRen, pCol, GameControll.instance.vfxControll.particleBigCross);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.bigCrossComboPU, 0.025f);
			StartCoroutine(waitForColorBlockPowerUp(2, pRen, pCol, tColor));
			GameControll.instance.cameraControll.shakeCameraPosition(0.03f);
			break;
		// Before the row is selected, visited is reset on every column of that row. Code 52 skips
		// this reset.
		case 51:
			for(int c = 0; c < col; c++)
			{
				blockGrid[pRen, c].GetComponent<Block>().visited = false;
			}
			selectHorizontalBlockPowerUp(pRen, pCol);
			shootHorizontalParticles(pRen, pCol, GameControll.instance.vfxControll.particleLaserAuto);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.laserFire, 0.1f, 0.25f);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.laserRafage, 0.2f, 0.25f);
			break;
		case 52:
			selectHorizontalBlockPowerUp(pRen, pCol);
			shootHorizontalParticles(pRen, pCol, GameControll.instance.vfxControll.particleLaserManual);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.laserFire, 0.1f, 0.25f);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.laserRafage, 0.2f, 0.25f);
			break;
		// This reset stops at row ren-2, the same bound the vertical selection uses. Code 62 skips
		// it.
		case 61:
			for(int r = 0; r < (ren -1); r++)
			{
				blockGrid[r, pCol].GetComponent<Block>().visited = false;
			}
			selectVerticalBlockPowerUp(pRen, pCol);
			shootVerticalParticles(pRen, pCol, GameControll.instance.vfxControll.particleLaserAuto);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.laserFire, 0.1f, 0.25f);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.laserRafage, 0.2f, 0.25f);
			break;
		case 62:
			selectVerticalBlockPowerUp(pRen, pCol);
			shootVerticalParticles(pRen, pCol, GameControll.instance.vfxControll.particleLaserManual);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.laserFire, 0.1f, 0.25f);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.laserRafage, 0.2f, 0.25f);
			break;
		}
	}

	/// <summary>
	/// The selection half of a single power-up, types 1 to 4 only. It counts nothing and plays no
	/// effects. Any other code only calls firePowerUpStage1.
	/// </summary>
	public void forceFirePowerUpStage1(int pRen, int pCol, int pType, int tColor)
	{
		blockGrid[pRen, pCol].GetComponent<Block>().firePowerUpStage1();
		switch(pType)
		{
		case 1:
			selectHorizontalBlockPowerUp(pRen, pCol);
			break;
		case 2:
			selectVerticalBlockPowerUp(pRen, pCol);
			break;
		case 3:
			selectAreaBlockPowerUp(pRen, pCol);
			break;
		case 4:
			selectColorBlockPowerUp(pRen, pCol,tColor);
			break;
		}
	}

	/// <summary>
	/// The effects half for types 1 to 4: win-condition counting, particles, sound and shake.
	/// Unlike forceFirePowerUp, it calls no challengeCounter and selects nothing.
	/// </summary>
	public void forceFirePowerUpStage2(int pRen, int pCol, int pType)
	{
		blockGrid[pRen, pCol].GetComponent<Block>().firePowerUpStage2();
		switch(pType)
		{
		case 1:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			shootHorizontalParticles(pRen, pCol, GameControll.instance.vfxControll.particleArrow);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.arrowPU, 0.1f);
			break;
		case 2:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup1.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			shootVerticalParticles(pRen, pCol, GameControll.instance.vfxControll.particleOilLamp);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.oilLampPU, 0);
			break;
		case 3:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup2.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			StartCoroutine(shootBombParticles(pRen, pCol));
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.bombPU, 0.05f);
			GameControll.instance.cameraControll.shakeCameraPosition(0.01f);
			break;
		case 4:
			if(!GameControll.instance.powerUps() && GameControll.instance.dataBase.updateWinCondition(WinCondition.conditionType.pup3.ToString(), 1))
			{
				blockGrid[pRen, pCol].GetComponent<Block>().spawnUpdateConditionParticle();
			}
			// The fireworks use the block's own colour, since this stage takes no target-colour
			// argument.
			Block b = blockGrid[pRen, pCol].GetComponent<Block>();
			shootFireWorkParticles(b.jumpPoint.position, b.color);
			GameControll.instance.soundControll.playClipDelayed(GameControll.instance.soundControll.fireworkPU, 0.05f);
			GameControll.instance.cameraControll.shakeCameraPosition(0.02f);
			break;
		}
	}

	/// <summary>
	/// Fires the power-up stored in cell (pRen,pCol). Nothing happens when the cell has no
	/// powerUpInstance.
	/// </summary>
	public void fireBlockPowerUp(int pRen, int pCol, int pType, float delay)
	{
		if(blockGrid[pRen, pCol].GetComponent<Block>().powerUpInstance != null)
		{
			// For codes below 40, targetColor is refreshed from this block. For codes 40 and up,
			// the value calcPowerCombo stored in targetColor is kept.
			if(pType < 40)
			{
				targetColor = blockGrid[pRen, pCol].GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().colorTarget;
			}
			// delay is read only for its sign. Zero or less fires everything now. A positive value
			// runs only the selection half and leaves the effects to forceFirePowerUpStage2.
			if(delay <= 0)
			{
				forceFirePowerUp(pRen, pCol, pType, targetColor);
			}
			else
			{
				forceFirePowerUpStage1(pRen, pCol, pType, targetColor);
			}
		}
	}

	/// <summary>
	/// The deferred colour clear used by codes 41 to 44.
	/// </summary>
	private IEnumerator waitForColorBlockPowerUp(float time_to_wait, int pRen, int pCol, int targetColor)
	{
		// The jump point position is copied before the wait, so the fireworks appear where the
		// block was when the combo fired. The cell itself is read again from blockGrid after the
		// wait.
		var pos = new Vector3(blockGrid[pRen, pCol].GetComponent<Block>().jumpPoint.position.x,
			blockGrid[pRen, pCol].GetComponent<Block>().jumpPoint.position.y,
			blockGrid[pRen, pCol].GetComponent<Block>().jumpPoint.position.z);
		yield return new WaitForSeconds(time_to_wait);
		GameControll.instance.dataBase.updateLooseCondition("moves", -1);
		selectColorBlockPowerUp(pRen, pCol,targetColor);
		shootFireWorkParticles(pos, targetColor);
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.fireworkPU, GameControll.instance.soundControll.transform.position);
		// The colour clear resolves through its own delayed chain, started with argument 4.
		StartCoroutine(fireActualChainDelayed(4));
	}

	/// <summary>
	/// Selects the whole row of pRen. The walk starts at pCol and moves outward in both directions
	/// until the two pointers meet.
	/// </summary>
	public void selectHorizontalBlockPowerUp(int pRen, int pCol)
	{
		addBlockPowerUp(blockGrid[pRen, pCol]);
		var iR = rightBlock(pCol);
		var iL = leftBlock(pCol);
		// Example, if the helpers step one column around a ring of 10 and pCol is 0: the pairs
		// visited are (1,9), (2,8), (3,7) and (4,6), and the loop stops when both reach 5.
		while(iR != iL)
		{
			addBlockPowerUp(blockGrid[pRen, iR]);
			addBlockPowerUp(blockGrid[pRen, iL]);
			iR = rightBlock(iR);
			iL = leftBlock(iL);
		}
		// The meeting cell is never added inside the loop, so it is added here.
		addBlockPowerUp(blockGrid[pRen, iL]);
	}

	/// <summary>
	/// Marks the plane's row for selection with short opening times. The start cell always gets
	/// powHit, and the other cells get it only when their index is divisible by 3.
	/// </summary>
	public void selectPlanePowerUp(int pRen, int pCol)
	{
		addBlockPowerUp(blockGrid[pRen, pCol]);
		blockGrid[pRen, pCol].GetComponent<Block>().setTimeToOpen(0.1f,0.1f,0.06f);
		blockGrid[pRen, pCol].GetComponent<Block>().powHit = true;
		// The loop walks right from pCol until it comes back to pCol, so each other column in the
		// row is visited once.
		for(int iR = rightBlock(pCol); iR != pCol; iR = rightBlock(iR))
		{
			blockGrid[pRen, iR].GetComponent<Block>().setTimeToOpen(0.1f,0.1f,0.06f);
			if(iR%3 == 0)
			{
				blockGrid[pRen, iR].GetComponent<Block>().powHit = true;
			}
			addBlockPowerUp(blockGrid[pRen, iR]);
		}
	}

	/// <summary>
	/// Selects column pCol by growing down (iD) and up (iU) from pRen at the same time. Row ren-1
	/// is never reached, and pRen is added twice on the first pass.
	/// </summary>
	public void selectVerticalBlockPowerUp(int pRen, int pCol)
	{
		// Example, ren 8 and pRen 2: iD covers rows 2 to 6 and iU covers rows 2 to 0. The loop
		// makes five passes and stops when both pointers are out of range.
		for(int iD = pRen, iU = pRen; iD < (ren -1) || iU >= 0; iD++, iU--)
		{
			if(iD < (ren -1))
			{
				addBlockPowerUp(blockGrid[iD, pCol]);
			}
			if(iU >= 0)
			{
				addBlockPowerUp(blockGrid[iU, pCol]);
			}
		}
	}

	/// <summary>
	/// pRen is ignored. Every row from ren-2 down to 0 in pCol is selected, and rows divisible by 3
	/// get powHit.
	/// </summary>
	public void selectHammerPowerUp(int pRen, int pCol)
	{
		for(int iD = (ren -2); iD >= 0; iD--)
		{
			addBlockPowerUp(blockGrid[iD, pCol]);
			if(iD%3 == 0)
			{
				blockGrid[iD, pCol].GetComponent<Block>().powHit = true;
			}
		}
	}

	/// <summary>
	/// Selects the row and the column through pRen and pCol in one combined loop. It uses the row
	/// walk of selectHorizontalBlockPowerUp and the vertical growth of selectVerticalBlockPowerUp.
	/// </summary>
	public void selectCrossBlockPowerUp(int pRen, int pCol)
	{
		addBlockPowerUp(blockGrid[pRen, pCol]);
		int iR = rightBlock(pCol);
		int iL = leftBlock(pCol);
		// The loop keeps going while the row pointers have not met or either vertical pointer is
		// still in range. Row cells are added on every pass.
		for(int iD = pRen, iU = pRen; (iR != iL || (iD < (ren -1) || iU >= 0)); iR = rightBlock(iR), iL = leftBlock(iL), iD++, iU--)
		{
			addBlockPowerUp(blockGrid[pRen, iR]);
			addBlockPowerUp(blockGrid[pRen, iL]);
			if(iD < (ren -1))
			{
				addBlockPowerUp(blockGrid[iD, pCol]);
			}
			if(iU >= 0)
			{
				addBlockPowerUp(blockGrid[iU, pCol]);
			}
		}
		// As in the horizontal walk, the cell where the row pointers end up is added after the
		// loop.
		addBlockPowerUp(blockGrid[pRen, iL]);
	}

	/// <summary>
	/// The vertical selection widened to three columns, pCol plus one neighbour on each side.
	/// </summary>
	public void selectVerticalTripleBlockPowerUp(int pRen, int pCol)
	{
		for(int iD = pRen, iU = pRen; iD < (ren -1) || iU >= 0; iD++, iU--)
		{
			if(iD < (ren -1))
			{
				addBlockPowerUp(blockGrid[iD, rightBlock(pCol)]);
				addBlockPowerUp(blockGrid[iD, pCol]);
				addBlockPowerUp(blockGrid[iD, leftBlock(pCol)]);
			}
			if(iU >= 0)
			{
				addBlockPowerUp(blockGrid[iU, rightBlock(pCol)]);
				addBlockPowerUp(blockGrid[iU, pCol]);
				addBlockPowerUp(blockGrid[iU, leftBlock(pCol)]);
			}
		}
	}
}
