/*
 * Applies power-up effects to the block tower grid and plays their visual effects. The select
 * methods work out which cells of blockGrid a power-up covers and pass each one to
 * addBlockPowerUp. That method either sets off another power-up through fireBlockPowerUp or
 * appends the block to the shared selectedBlocks list, and it marks the block visited either way.
 * The shoot methods create particle objects and move them along rows, columns or paths with
 * DOTween, sizing distances and durations from ren, col and blockHeight, then hand them to
 * destroyParticle for delayed removal. The firework, megaphone and unicorn effects read
 * selectedBlocks, so a selection must already be built when they run. printMatrix and colorTag
 * write the grid's colors to the console.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public partial class TowerControll : MonoBehaviour {

	/// <summary>
	/// Selects a horizontal band three rows tall (the row above pRen, pRen, and the row below),
	/// starting at pCol and growing outward in both directions at once. The same cell may be passed
	/// in more than once; addBlockPowerUp's visited and Contains checks keep it from being added
	/// twice.
	/// </summary>
	public void selectHorizontalTripleBlockPowerUp(int pRen, int pCol){

		addBlockPowerUp(blockGrid[upBlock(pRen),pCol]);
		addBlockPowerUp(blockGrid[pRen,pCol]);
		addBlockPowerUp(blockGrid[downBlock(pRen),pCol]);

		int auxCollRight = rightBlock(pCol);
		int auxCollLeft = leftBlock(pCol);
		
		// The right and left walkers each take one step per pass, and the walk stops when both
		// land on the same column index.
		while(auxCollRight != auxCollLeft){
			addBlockPowerUp(blockGrid[upBlock(pRen),auxCollRight]);
			addBlockPowerUp(blockGrid[pRen,auxCollRight]);
			addBlockPowerUp(blockGrid[downBlock(pRen),auxCollRight]);

			addBlockPowerUp(blockGrid[upBlock(pRen),auxCollLeft]);
			addBlockPowerUp(blockGrid[pRen,auxCollLeft]);
			addBlockPowerUp(blockGrid[downBlock(pRen),auxCollLeft]);

			auxCollRight = rightBlock(auxCollRight);
			auxCollLeft = leftBlock(auxCollLeft);
		}

		// The loop exits as soon as the two walkers meet, before that column is added, so the
		// meeting column is handled here.
		addBlockPowerUp(blockGrid[upBlock(pRen),auxCollLeft]);
		addBlockPowerUp(blockGrid[pRen,auxCollLeft]);
		addBlockPowerUp(blockGrid[downBlock(pRen),auxCollLeft]);
	}

	/// <summary>
	/// Selects a three-row horizontal band, as selectHorizontalTripleBlockPowerUp does, and adds a
	/// three-column vertical band through pCol that grows up and down from pRen on each pass.
	/// </summary>
	public void selectTripleCrossBlockPowerUp(int pRen, int pCol){

		int auxCollRight = rightBlock(pCol);
		int auxCollLeft = leftBlock(pCol);

		int changedRowSuperior = pRen;
		int changedRowInferior = pRen;

		// The loop keeps running while the columns have not met, or while either row counter is
		// still in range, so the taller of the two bands sets the number of passes. Passes after
		// the columns meet only revisit cells that are already marked visited.
		while(auxCollRight != auxCollLeft || (changedRowSuperior < ren - 1 || changedRowInferior >= 0)){

			addBlockPowerUp(blockGrid[upBlock(pRen),auxCollRight]);
			addBlockPowerUp(blockGrid[pRen,auxCollRight]);
			addBlockPowerUp(blockGrid[downBlock(pRen),auxCollRight]);

			addBlockPowerUp(blockGrid[upBlock(pRen),auxCollLeft]);
			addBlockPowerUp(blockGrid[pRen,auxCollLeft]);
			addBlockPowerUp(blockGrid[downBlock(pRen),auxCollLeft]);

			// The upward counter stops below ren - 1, so the top row (index ren - 1) is never
			// reached by the vertical band.
			if(changedRowSuperior < ren - 1){

				addBlockPowerUp(blockGrid[changedRowSuperior,rightBlock(pCol)]);
				addBlockPowerUp(blockGrid[changedRowSuperior,pCol]);
				addBlockPowerUp(blockGrid[changedRowSuperior,leftBlock(pCol)]);
			}

			// The downward counter reaches row 0, and the band also includes row 0 itself.
			if(changedRowInferior >= 0){

				addBlockPowerUp(blockGrid[changedRowInferior,rightBlock(pCol)]);
				addBlockPowerUp(blockGrid[changedRowInferior,pCol]);
				addBlockPowerUp(blockGrid[changedRowInferior,leftBlock(pCol)]);
			}

			auxCollRight = rightBlock(auxCollRight);
			auxCollLeft = leftBlock(auxCollLeft);

			changedRowSuperior++;
			changedRowInferior--;
		}

		addBlockPowerUp(blockGrid[upBlock(pRen),auxCollLeft]);
		addBlockPowerUp(blockGrid[pRen,auxCollLeft]);
		addBlockPowerUp(blockGrid[downBlock(pRen),auxCollLeft]);
	}

	/// <summary>
	/// Selects a diamond of radius two around the cell: the centre, its four direct neighbours, the
	/// four diagonals, and the cells two steps away in each straight direction, which is 13 cells
	/// in total.
	/// </summary>
	public void selectAreaBlockPowerUp(int pRen, int pCol){
		
		addBlockPowerUp(blockGrid[pRen,pCol]);

		addBlockPowerUp(blockGrid[pRen,leftBlock(pCol)]);
		addBlockPowerUp(blockGrid[pRen,rightBlock(pCol)]);
		
		addBlockPowerUp(blockGrid[upBlock(pRen),pCol]);
		addBlockPowerUp(blockGrid[downBlock(pRen),pCol]);

		addBlockPowerUp(blockGrid[upBlock(pRen),leftBlock(pCol)]);
		addBlockPowerUp(blockGrid[upBlock(pRen),rightBlock(pCol)]);

		addBlockPowerUp(blockGrid[downBlock(pRen),leftBlock(pCol)]);
		addBlockPowerUp(blockGrid[downBlock(pRen),rightBlock(pCol)]);

		addBlockPowerUp(blockGrid[pRen,leftBlock(leftBlock(pCol))]);
		addBlockPowerUp(blockGrid[pRen,rightBlock(rightBlock(pCol))]);

		addBlockPowerUp(blockGrid[upBlock(upBlock(pRen)),pCol]);
		addBlockPowerUp(blockGrid[downBlock(downBlock(pRen)),pCol]);
	}


	/// <summary>
	/// Runs four radius-two diamonds centred on the four direct neighbours. The centre cell is
	/// covered because it lies within one step of each of those diamonds.
	/// </summary>
	public void selectDoubleAreaBlockPowerUp(int pRen, int pCol){

		selectAreaBlockPowerUp(pRen, leftBlock(pCol));
		selectAreaBlockPowerUp(pRen, rightBlock(pCol));
		selectAreaBlockPowerUp(upBlock(pRen), pCol);
		selectAreaBlockPowerUp(downBlock(pRen), pCol);
	}

	/// <summary>
	/// Runs four diamonds centred two steps away in each direction. Each diamond reaches back to
	/// the centre, so the area stays joined.
	/// </summary>
	public void selectTripleAreaBlockPowerUp(int pRen, int pCol){
		
		selectAreaBlockPowerUp(pRen, leftBlock(leftBlock(pCol)));
		selectAreaBlockPowerUp(pRen, rightBlock(rightBlock(pCol)));
		selectAreaBlockPowerUp(upBlock(upBlock(pRen)), pCol);
		selectAreaBlockPowerUp(downBlock(downBlock(pRen)), pCol);
	}

	/// <summary>
	/// Selects every non-falling block on the board whose originalColor matches sourceColor, then
	/// starts a three-second cooldown for that color.
	/// </summary>
	public void selectColorBlockPowerUp(int pRen, int pCol, int sourceColor){
		
		blockGrid[pRen, pCol].GetComponent<Block>().resetScale();
		// Rows run from 0 to ren - 2, so the top row is skipped here, the same row the cross
		// power-up leaves out.
		for(int c = 0; c < ren - 1; c++){
			for(int co = 0; co < col; co++){


				// Blocks with color -1 are skipped, and so are blocks with a color of 98 or above.
				// The match is tested on originalColor, not on the current color.
				if(blockGrid[c,co].GetComponent<Block>().color != -1 && blockGrid[c,co].GetComponent<Block>().color < 98
				   && blockGrid[c,co].GetComponent<Block>().originalColor == sourceColor && !blockGrid[c,co].GetComponent<Block>().isBussyFalling){

					addBlockPowerUp(blockGrid[c,co]);
				}
			}
		}
		// The coroutine runs on this component, so the cooldown timer stops if the component's
		// GameObject is disabled or destroyed.
		StartCoroutine(colorCoolDownCoroutine(sourceColor));
	}

	/// <summary>
	/// Holds colorCoolDown at the given color for three seconds, then sets it back to -1. Each call
	/// runs its own timer, so if two calls overlap, the earlier timer sets -1 even while the later
	/// one is still running.
	/// </summary>
	private IEnumerator colorCoolDownCoroutine(int targetColorToCool){
		colorCoolDown = targetColorToCool;
		yield return new WaitForSeconds(3f);
		colorCoolDown = -1;
	}

	/// <summary>
	/// Scans every row, including the top one, and turns each block whose originalColor matches
	/// sourceColor, and whose color is neither -1 nor 99, into a type 5 power-up and a selected
	/// block.
	/// </summary>
	public void replaceColorBlockPowerUp(int pRen, int pCol, int sourceColor){

		for(int c = 0; c < ren; c++){
			for(int co = 0; co < col; co++){
				
				
				if(blockGrid[c,co].GetComponent<Block>().color != -1 && blockGrid[c,co].GetComponent<Block>().color != 99
				   && blockGrid[c,co].GetComponent<Block>().originalColor == sourceColor){
					
					// addBlockDummy is used here rather than addBlockPowerUp, so the block just
					// given a power-up is selected without firing it and without the isValidForPU
					// test.
					spawnPowerUp(blockGrid[c,co], 5);
					addBlockDummy(blockGrid[c,co]);
				}
			}
		}
	}



	/// <summary>
	/// Routes one block into the current selection. A block that holds a power-up, and is neither
	/// falling nor static, fires that power-up instead of being selected. Only the selection branch
	/// checks visited.
	/// </summary>
	public void addBlockPowerUp(GameObject obj){

		if(obj.GetComponent<Block>().powerUpInstance != null  && !obj.GetComponent<Block>().isBussyFalling && !obj.GetComponent<Block>().staticBlock){

			// The chained power-up is delayed by half the current selection size times 0.1
			// seconds. For example, 10 selected blocks give (10 / 2) * 0.1 = 0.5 s, so later links
			// in a chain go off progressively later.
			fireBlockPowerUp(obj.GetComponent<Block>().ren, obj.GetComponent<Block>().col, obj.GetComponent<Block>().powerUpInstance.GetComponent<blockPowerUp>().powerUpType, (selectedBlocks.Count / 2.0f) * 0.1f);

		} else if(!obj.GetComponent<Block>().visited && !obj.GetComponent<Block>().isBussyFalling && obj.GetComponent<Block>().isValidForPU() && !selectedBlocks.Contains(obj)){

			selectedBlocks.Add(obj);
			
		}

		// The block is marked visited whichever branch ran, including when neither did, so later
		// select passes will not select it.
		obj.GetComponent<Block>().visited = true;
	}

	/// <summary>
	/// Selects the block while skipping the power-up, isValidForPU and Contains checks. Duplicates
	/// are blocked only by the visited flag.
	/// </summary>
	public void addBlockDummy(GameObject obj){
		
		if(!obj.GetComponent<Block>().visited && !(obj.GetComponent<Block>().staticBlock) && !(obj.GetComponent<Block>().isBussyFalling)){
			selectedBlocks.Add(obj);
		}
		
		obj.GetComponent<Block>().visited = true;
	}
	

	/// <summary>
	/// Fires two copies of the particle from the block, one up past the top of the tower and one
	/// down below the bottom. Each copy is oriented only if its prefab has an
	/// ArrowParticleOrientation.
	/// </summary>
	public void shootVerticalParticles(int re, int co, Transform particleToSpawn){

		Transform upPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().particleSpawnPoint.position, Quaternion.identity);

        if (upPart.GetComponent<ArrowParticleOrientation>() != null)
        {
            upPart.GetComponent<ArrowParticleOrientation>().arrowTop();
        }

        Transform downPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().particleSpawnPoint.position, Quaternion.identity);

        if (downPart.GetComponent<ArrowParticleOrientation>() != null)
        {
            downPart.GetComponent<ArrowParticleOrientation>().arrowDown();
        }

		// The upward copy goes to y = (ren + 2) * blockHeight, and its duration grows with the
		// rows above it. For example, with ren 10, re 3 and blockHeight 1, it reaches y 12 in 7 *
		// 0.25 = 1.75 s.
		upPart.DOMoveY((ren + 2) * blockGrid[re, co].GetComponent<Block>().blockHeight, (blockGrid[re, co].GetComponent<Block>().blockHeight * (ren - re)) * 0.25f, false).OnComplete(() => {destroyParticle(upPart);}).SetEase((Ease.InQuart));
		// The downward copy goes to y = -2 * blockHeight over re * blockHeight * 0.25 seconds, so
		// at re 0 the duration is zero and the move finishes at once.
		downPart.DOMoveY((-2) * blockGrid[re, co].GetComponent<Block>().blockHeight, blockGrid[re, co].GetComponent<Block>().blockHeight * re * 0.25f, false).OnComplete(() => {destroyParticle(downPart);}).SetEase((Ease.InQuart));
	}

	 /// <summary>
	 /// Drops one particle from the jump point of row ren - 2 in column co. It uses the same
	 /// downward target and the same re-based duration as the vertical shot.
	 /// </summary>
	 public void shootHammerParticles(int re, int co, Transform particleToSpawn){
		
		Transform downPart = Instantiate(particleToSpawn, blockGrid[ren - 2,  co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);
		
		downPart.DOMoveY((-2) * blockGrid[re, co].GetComponent<Block>().blockHeight, blockGrid[re, co].GetComponent<Block>().blockHeight * re * 0.25f, false).OnComplete(() => {destroyParticle(downPart);}).SetEase((Ease.InQuart));
	}
	
	public void shootHorizontalParticles(int re, int co, Transform particleToSpawn){

		Transform leftPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().particleSpawnPoint.position, Quaternion.identity);

        if (leftPart.GetComponent<ArrowParticleOrientation>() != null)
        {
            leftPart.GetComponent<ArrowParticleOrientation>().arrowLeft();
        }

        Transform rightPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().particleSpawnPoint.position, Quaternion.identity);

        if (rightPart.GetComponent<ArrowParticleOrientation>() != null)
        {
            rightPart.GetComponent<ArrowParticleOrientation>().arrowRight();
        }

        // Only the first col / 2 entries are filled by the loop below. The last two are left at
        // their default of Vector3.zero, so each path finishes at the world origin.
        Vector3[] pathLeft = new Vector3[(col / 2) + 2];
        Vector3[] pathRight = new Vector3[(col / 2) + 2];

        int aux = co;
        int aux2 = co;

        for (int i = 0; i < col / 2; i++) {
            aux = leftBlock(aux);
            aux2 = rightBlock(aux2);

            // When the block at the next column is falling, the previous waypoint is repeated (or
            // the start position on the first step), so the path pauses there instead of using the
            // moving block's position.
            if (!blockGrid[re, aux].GetComponent<Block>().isBussyFalling)
            {
                pathLeft[i] = blockGrid[re, aux].GetComponent<Block>().particleSpawnPoint.position;
            }
            else {
                pathLeft[i] = (i > 0) ? pathLeft[i - 1] : leftPart.position;
            }

            if (!blockGrid[re, aux2].GetComponent<Block>().isBussyFalling)
            {
                pathRight[i] = blockGrid[re, aux2].GetComponent<Block>().particleSpawnPoint.position;
            }
            else
            {
                pathRight[i] = (i > 0) ? pathRight[i - 1] : rightPart.position;
            }
        }

		// The duration is blockHeight * (col / 2 + 2) * 0.15. With col 8 and blockHeight 1, that
		// is 6 * 0.15 = 0.9 s.
		leftPart.DOPath(pathLeft, blockGrid[re, co].GetComponent<Block>().blockHeight * ((col/2) + 2) * 0.15f, PathType.CatmullRom, PathMode.Full3D, 5).OnComplete(() => {destroyParticle(leftPart);}).SetEase((Ease.InQuart));
		rightPart.DOPath(pathRight, blockGrid[re, co].GetComponent<Block>().blockHeight * ((col/2) + 2) * 0.15f, PathType.CatmullRom, PathMode.Full3D, 5).OnComplete(() => {destroyParticle(rightPart);}).SetEase((Ease.InQuart));

	}

	/// <summary>
	/// Flies one particle rightward past col columns along the row's jump points, using a linear
	/// ease, then hands it to destroyPlane.
	/// </summary>
	public void shootPlaneParticles(int re, int co, Transform particleToSpawn){

		Transform rightPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);

		// This path has exactly col waypoints and every entry is filled, unlike the horizontal
		// paths, which leave their last two entries at the origin.
		Vector3[] pathRight = new Vector3[col];
		
		int aux2 = co;
		
		for (int i = 0; i < col; i++) {

			aux2 = rightBlock(aux2);

			if (!blockGrid[re, aux2].GetComponent<Block>().isBussyFalling)
			{
				pathRight[i] = blockGrid[re, aux2].GetComponent<Block>().jumpPoint.position;
			}
			else
			{
				pathRight[i] = (i > 0) ? pathRight[i - 1] : rightPart.position;
			}
		}

		rightPart.DOPath(pathRight, blockGrid[re, co].GetComponent<Block>().blockHeight * col * 0.315f, PathType.CatmullRom, PathMode.Full3D, 5).OnComplete(() => {destroyPlane(rightPart);}).SetEase((Ease.Linear));

		// The camera turns a full 360 degrees over the same blockHeight * col * 0.315 seconds as
		// the flight. With col 8 and blockHeight 1, both take 2.52 s.
		GameControll.instance.cameraControll.autoRotateTower(360, blockGrid[re, co].GetComponent<Block>().blockHeight * col * 0.315f, 4);
	}

	/// <summary>
	/// Sends the plane from where it is through estraPowPoint1 to estraPowPoint2 in 0.5 s, then
	/// removes it.
	/// </summary>
	public void destroyPlane(Transform plane)
	{

		Vector3[] pathRight = new Vector3[3];
		pathRight[0] =  new Vector3(plane.position.x, plane.position.y, plane.position.z);
		pathRight[1] = estraPowPoint1.position;
		pathRight[2] = estraPowPoint2.position;
		// The look-at behaviour is switched off before the exit path starts.
		plane.GetComponent<lookAtTower>().disableLookAtTower(0.001f);

		plane.DOPath(pathRight, 0.5f, PathType.CatmullRom, PathMode.Full3D, 5).OnComplete(() => {destroyParticle(plane);}).SetEase((Ease.Linear));

	}
	
	/// <summary>
	/// Does the vertical and horizontal shots at once from the same block, using the same targets,
	/// paths and durations as shootVerticalParticles and shootHorizontalParticles.
	/// </summary>
	public void shootCrossParticles(int re, int co, Transform particleToSpawn){
		
		Transform upPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().particleSpawnPoint.position, Quaternion.identity);

        if (upPart.GetComponent<ArrowParticleOrientation>() != null)
        {
            upPart.GetComponent<ArrowParticleOrientation>().arrowTop();
        }

        Transform downPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().particleSpawnPoint.position, Quaternion.identity);

        if (downPart.GetComponent<ArrowParticleOrientation>() != null)
        {
            downPart.GetComponent<ArrowParticleOrientation>().arrowDown();
        }

		upPart.DOMoveY((ren + 2) * blockGrid[re, co].GetComponent<Block>().blockHeight, (blockGrid[re, co].GetComponent<Block>().blockHeight * (ren - re)) * 0.25f, false).OnComplete(() => {destroyParticle(upPart);}).SetEase((Ease.InQuart));
		downPart.DOMoveY((-2) * blockGrid[re, co].GetComponent<Block>().blockHeight, blockGrid[re, co].GetComponent<Block>().blockHeight * re * 0.25f, false).OnComplete(() => {destroyParticle(downPart);}).SetEase((Ease.InQuart));
		
		Transform leftPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().particleSpawnPoint.position, Quaternion.identity);

        if (leftPart.GetComponent<ArrowParticleOrientation>() != null)
        {
            leftPart.GetComponent<ArrowParticleOrientation>().arrowLeft();
        }

        Transform rightPart = Instantiate(particleToSpawn, blockGrid[re, co].GetComponent<Block>().particleSpawnPoint.position, Quaternion.identity);

        if (rightPart.GetComponent<ArrowParticleOrientation>() != null)
        {
            rightPart.GetComponent<ArrowParticleOrientation>().arrowRight();
        }

        Vector3[] pathLeft = new Vector3[(col / 2) + 2];
        Vector3[] pathRight = new Vector3[(col / 2) + 2];

        int aux = co;
        int aux2 = co;

        for (int i = 0; i < col / 2; i++)
        {
            aux = leftBlock(aux);
            aux2 = rightBlock(aux2);

            if (!blockGrid[re, aux].GetComponent<Block>().isBussyFalling)
            {
                pathLeft[i] = blockGrid[re, aux].GetComponent<Block>().particleSpawnPoint.position;
            }
            else
            {
                pathLeft[i] = (i > 0) ? pathLeft[i - 1] : leftPart.position;
            }

            if (!blockGrid[re, aux2].GetComponent<Block>().isBussyFalling)
            {
                pathRight[i] = blockGrid[re, aux2].GetComponent<Block>().particleSpawnPoint.position;
            }
            else
            {
                pathRight[i] = (i > 0) ? pathRight[i - 1] : rightPart.position;
            }
        }

 

		leftPart.DOPath(pathLeft, blockGrid[re, co].GetComponent<Block>().blockHeight * ((col/2) + 2) * 0.15f, PathType.CatmullRom, PathMode.Full3D, 5).OnComplete(() => {destroyParticle(leftPart);}).SetEase((Ease.InQuart));
		rightPart.DOPath(pathRight, blockGrid[re, co].GetComponent<Block>().blockHeight * ((col/2) + 2) * 0.15f, PathType.CatmullRom, PathMode.Full3D, 5).OnComplete(() => {destroyParticle(rightPart);}).SetEase((Ease.InQuart));

	}

	/// <summary>
	/// Creates the bomb object at the block's jump point, then creates the explosion particle 0.3 s
	/// later. Neither object is destroyed by this coroutine.
	/// </summary>
	private IEnumerator shootBombParticles(int re, int co){
		
		Transform bombPart = Instantiate(GameControll.instance.vfxControll.bombPlane, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);

		yield return new WaitForSeconds(0.3f);

		Transform particle = Instantiate(GameControll.instance.vfxControll.particleBomb, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);

	}

	private IEnumerator shootBigBombParticles(int re, int co){
		
		
		// Works the same way as the bomb shot, but uses the big-bomb prefabs.
		Transform bombPart = Instantiate(GameControll.instance.vfxControll.bigBombPlane, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);

		yield return new WaitForSeconds(0.3f);

		Transform particle = Instantiate(GameControll.instance.vfxControll.particleBigBomb, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);


	}
	
	/// <summary>
	/// Places the TNT, then after 0.75 s spawns an opening burst and a big-bomb particle, then a
	/// second burst 0.35 s later, and removes the TNT after another 0.35 s. In total the TNT exists
	/// for 1.45 s.
	/// </summary>
	private IEnumerator shootTNTParticles(int re, int co){

		
		// The rotation used is the jump point's localRotation, not its world rotation.
		Transform tntPart = Instantiate(GameControll.instance.vfxControll.tnt, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, blockGrid[re, co].GetComponent<Block>().jumpPoint.localRotation);

		yield return new WaitForSeconds(0.75f);


		Transform explosionPart1 = Instantiate(GameControll.instance.vfxControll.particleOpenBbomb, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);
		Transform particle = Instantiate(GameControll.instance.vfxControll.particleBigBomb, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);


		yield return new WaitForSeconds(0.35f);

		Transform explosionPart2 = Instantiate(GameControll.instance.vfxControll.particleOpenBbomb, blockGrid[re, co].GetComponent<Block>().jumpPoint.position, Quaternion.identity);

		yield return new WaitForSeconds(0.35f);

		Destroy(tntPart.gameObject);
		
	}

    public void shootFireWorkParticles (Vector3 pos, int color) {

        print("getting color index of: " + color) ;

        Transform firePart = Instantiate(GameControll.instance.vfxControll.particleFireWorkStart, pos, Quaternion.Euler(0,0,0));
        // The color is passed to the CajaFuegos component on the spawned effect's first child, so
        // the prefab must have that child.
        firePart.GetChild(0).GetComponent<CajaFuegos>().newColor = color;

        // Only selected blocks that are not occluded get enableFireParticle, so selectedBlocks
        // must already be filled when this runs.
        foreach (GameObject g in selectedBlocks) {

            if (!g.GetComponent<Block>().isOcluded()) {
                g.GetComponent<Block>().enableFireParticle = true;
            }
        }
    }

    /// <summary>
    /// Plays the megaphone animation on one tiger HUD object and the blank animation on the other,
    /// then flags the visible selected blocks the same way the firework does.
    /// </summary>
    public void shootMegaphoneParticles(Vector3 pos)
    {
        GameControll.instance.cameraControll.gameHuds.tigerHudControl.playTigerMegaphone();
        GameControll.instance.cameraControll.gameHuds.tigerControl.playBlank();

        foreach (GameObject g in selectedBlocks) {

            if (!g.GetComponent<Block>().isOcluded()) {
                g.GetComponent<Block>().enableFireParticle = true;
            }
        }
    }

    public void shootUnicornParticles(Vector3 pos) {

		// The effect is placed at the world origin and turned to match the main camera's rotation.
		Transform unicornPart = Instantiate(GameControll.instance.vfxControll.particleUnicornStart, new Vector3(0,0,0), Camera.main.transform.rotation);

		// Both clips play at the sound controller's position, not at pos.
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.megaphonePU, GameControll.instance.soundControll.transform.position);
		AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.unicornPU, GameControll.instance.soundControll.transform.position);

        foreach (GameObject g in selectedBlocks) {

            if (!g.GetComponent<Block>().isOcluded()) {
                g.GetComponent<Block>().enableFireParticle = true;
            }
        }
    }
	
	/// <summary>
	/// Removes the particle 0.33 s after it is handed over. The coroutine belongs to this
	/// component, so it stops if this component's GameObject is disabled or destroyed first.
	/// </summary>
	public void destroyParticle(Transform prt){
		
		StartCoroutine(destroyParticleCoroutine(prt));
	}


	private IEnumerator destroyParticleCoroutine(Transform prt){
		yield return new WaitForSeconds(0.33f);
		Destroy(prt.gameObject);
	}
	
	//Logs:
	
	public void printMatrix(){

		// Writes the grid to the console with the top row first and the columns in reverse order.
		// The lines use rich-text color tags.
		Debug.Log("---------------------------------------------------------------------------------------------------------------------------------");
		
		// Row labels are one-based: c runs from ren down to 1, and the grid is indexed with c - 1.
		for(int c = ren; c > 0; c--){			

			string str;
			// Labels below 10 get a leading zero, so c = 7 prints "r07: | " and the columns line
			// up.
			if(c < 10){
				str = "r0" + c + ": | ";
			}else{
				str = "r" + c + ": | ";
			}

			
			for(int co = col; co > 0; co--){
				// Each cell shows abs(color) % 10 inside its tag, so -1 prints as a gray 1 and 99
				// as a black 9.
				str += colorTag(blockGrid[c - 1,co - 1].GetComponent<Block>()) + Mathf.Abs(blockGrid[c - 1,co - 1].GetComponent<Block>().color) % 10 + "</color> | ";
			}
			
			Debug.Log (str);
		}
	}
	
	/// <summary>
	/// Returns the opening rich-text tag for a block's current color. Colors -1 through 5 each have
	/// their own tag, and any other value, such as 98 or 99, gets black.
	/// </summary>
	public string colorTag(Block b){
		
		switch(b.color){
		case -1:
			return "<color=gray>";
		case 0:
			return "<color=yellow>";
		case 1:
			return "<color=red>";
		case 2:
			return "<color=blue>";
		case 3:
			return "<color=purple>";
		case 4:
			return "<color=green>";
		case 5:
			return "<color=orange>";
		default:
			return "<color=black>";
		}
	}
	
}
