/*
 * Moves the NPCs that walk blockGrid[row, column] and runs the round's endings. Each NPC owns an
 * NpcChars slot that is nulled when it dies or reaches the top. Outside typeGameplay 0, once every
 * slot is null a new wave starts while leftChars is above zero. Spawning grows NpcChars by one
 * and, after a delay, places the character on a block that is not falling; charCounter and
 * ironclad pick which spawns get the alternate type. Win, lose and extra-moves paths share
 * endSecuence, so only one runs. A self-restarting coroutine looks for three same-colored blocks
 * near each NPC and calls reconfigureTower when none exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TowerControll : MonoBehaviour {

    /// <summary>
    /// Returns ren - i for the first row i above r in column c whose block is detachable and open,
    /// or is falling, and returns 1000 when no such row exists. The result counts rows from the top
    /// of the tower, not from r: with ren = 10, r = 2 and a match at i = 6 it returns 4.
    /// </summary>
    private int distanceToDetachedBlockOnThisColumn(int r, int c)
    {
        int distance = 1000;
        for (int i = r+1; i < ren; i++) {
            // The ornament test reads block [i, c]. A static block therefore ends the scan with
            // 1000 only when it carries an ornament itself; otherwise the static block is tested
            // like any other.
            if (blockGrid[i,c].GetComponent<Block>().staticBlock && blockGrid[i, c].GetComponent<Block>().ornamentInstance != null)
            {
                return distance;
            }
            else if ((blockGrid[i, c].GetComponent<Block>().isDetachable && blockGrid[i, c].GetComponent<Block>().open) || blockGrid[i, c].GetComponent<Block>().isBussyFalling)
            {
                distance = ren - i;
                return distance;
            }
        }
        return distance;
    }


    /// <summary>
    /// Frees the dead NPC's slot so waveRemanent and later loops skip it. Outside typeGameplay 0,
    /// the last death of a wave starts the next wave when leftChars is above zero, and otherwise
    /// removes the spawn-point markers.
    /// </summary>
    public void aNpcDie(GameObject deadNpc)
    {
        if ((int)GameControll.instance.typeGameplay == 0)
        {
            NpcChars[deadNpc.GetComponent<NPC>().npcID] = null;
        }
        else
        {
            NpcChars[deadNpc.GetComponent<NPC>().npcID] = null;
            if (waveRemanent() == false && GameControll.instance.leftChars > 0)
            {
                StartCoroutine(newWave());
            }
            else if(waveRemanent() == false){
               
                deleteVoodiesSpawnPoints();
            }
        }
    }

    /// <summary>
    /// Stores the arriving NPC in NpcWinners at the next winner index and frees its NpcChars slot.
    /// actualWinner advances even when the store is skipped, so arrivals past the end of NpcWinners
    /// are counted but not kept.
    /// </summary>
    public void aNpcReachTop(GameObject deadNpc)
    {
        if ((int)GameControll.instance.typeGameplay == 0)
        {
            if (actualWinner < NpcWinners.Length && deadNpc.GetComponent<NPC>().npcID < NpcChars.Length)
            {
                NpcWinners[actualWinner] = NpcChars[deadNpc.GetComponent<NPC>().npcID];
            }
            actualWinner++;
            if (deadNpc.GetComponent<NPC>().npcID < NpcChars.Length)
                NpcChars[deadNpc.GetComponent<NPC>().npcID] = null;

            // In typeGameplay 0 the remaining NPCs get new paths half a second later through
            // otherPathsCoroutine. In other modes an arrival can end the wave the same way a death
            // does.
            StartCoroutine(otherPathsCoroutine());
        }
        else
        {
            if (actualWinner < NpcWinners.Length && deadNpc.GetComponent<NPC>().npcID < NpcChars.Length)
            {
                NpcWinners[actualWinner] = NpcChars[deadNpc.GetComponent<NPC>().npcID];
            }
            actualWinner++;
            if (deadNpc.GetComponent<NPC>().npcID < NpcChars.Length)
                NpcChars[deadNpc.GetComponent<NPC>().npcID] = null;
            if (waveRemanent() == false && GameControll.instance.leftChars > 0)
            {
                StartCoroutine(newWave());
            }
        }
    }

    /// <summary>
    /// Pushes every live NPC down by downBlocks rows, applying downBlock once per row. It then
    /// snaps each NPC to its new block with resetNPCPosition.
    /// </summary>
    public void getDownNpcsBy(int downBlocks)
    {
        // When winChars has reached towerHealt, towerHealt is raised to winChars and that many
        // NPCs are scheduled 1.3 s later, below the top five rows. They are added to leftChars and
        // winChars restarts at zero. Example: winChars 4 and towerHealt 3 give towerHealt 4, four
        // delayed spawns and leftChars up by 4.
        if (GameControll.instance.winChars >= GameControll.instance.towerHealt)
        {
            GameControll.instance.towerHealt = GameControll.instance.winChars;
            spawnRandNPCsDelayed(GameControll.instance.winChars, 5, 1.3f);
            GameControll.instance.leftChars += GameControll.instance.winChars;
            GameControll.instance.winChars = 0;
        }
        
        for (int i = 0; i < NpcChars.Length; i++)
        {
            if (NpcChars[i] != null)
            {
                int aux = NpcChars[i].GetComponent<NPC>().ren;
                for (int d = 0; d < downBlocks; d++)
                {
                    aux = downBlock(aux);
                }
                NpcChars[i].GetComponent<NPC>().ren = aux;
                NpcChars[i].GetComponent<NPC>().resetNPCPosition();
            }
        }
    }

    public void spawnRandNPCsDelayed(int npcsNum, int heighLimit, float delay)
    {
        StartCoroutine(spawnRandNPCsDelayedCoroutine(npcsNum, heighLimit, delay));
    }

    /// <summary>
    /// The delay is in scaled time, so it follows the current Time.timeScale.
    /// </summary>
    IEnumerator spawnRandNPCsDelayedCoroutine(int npcsNum, int heighLimit, float delay)
    {
        yield return new WaitForSeconds(delay);
        spawnRandNPCs(npcsNum, heighLimit);
    }

    /// <summary>
    /// Keeps drawing random cells until npcsNum characters are placed. It rejects blocks that hold
    /// a win condition or power-up, or are static. The same block may be drawn more than once.
    /// </summary>
    public void spawnRandNPCs(int npcsNum, int heighLimit)
    {
        while (npcsNum > 0)
        {
            int r2 = Random.Range(0, col);
            // The row is the truncation of a float from 0 to ren - 1 - heighLimit. For ren = 20
            // and heighLimit = 5, rows 15 to 19 are never picked.
            int r1 = (int)(Random.Range(0f, ren - 1 - heighLimit));
            if (blockGrid[r1, r2].GetComponent<Block>().winConditionInstance == null && blockGrid[r1, r2].GetComponent<Block>().powerUpInstance == null && !blockGrid[r1, r2].GetComponent<Block>().staticBlock)
            {
                // The four-argument spawnNewChar ignores its id argument and uses the slot it
                // appends, so passing NpcChars.Length has no effect.
                spawnNewChar(NpcChars.Length, r1, r2, 1);
                npcsNum--;
            }
        }
    }

    /// <summary>
    /// Waits half a second, then restarts NPC pathing through npcPathCoroutine.
    /// </summary>
    IEnumerator otherPathsCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(npcPathCoroutine());
    }

    /// <summary>
    /// Spawns a character at the given cell through the five-argument spawnNewChar, half a second
    /// after being started.
    /// </summary>
    IEnumerator respawnCoroutine(int idChar, int renNC, int colNC)
    {
        yield return new WaitForSeconds(0.5f);
        spawnNewChar(idChar, renNC, colNC, 0, 1);
    }

    public void forceSpawnCharOnBlock(Block b)
    {
        StartCoroutine(spawnNewCharOnBlockCoroutine(b));
    }

    /// <summary>
    /// Plays the spawn effect and sound at the block's walk point and waits 0.6 s in total. Only
    /// then does it give the new character its own NpcChars slot.
    /// </summary>
    IEnumerator spawnNewCharOnBlockCoroutine(Block b)
    {
        yield return new WaitForSeconds(0.3f);
        Instantiate(GameControll.instance.vfxControll.voodieSpawn, b.walkPoint.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.voodieSpawn, GameControll.instance.soundControll.transform.position);
        yield return new WaitForSeconds(0.3f);

        // An array holding just one empty slot is replaced with a fresh single slot instead of
        // being grown, so the first spawn does not leave a null slot ahead of it.
        if (NpcChars == null || (NpcChars.Length == 1 && NpcChars[0] == null))
        {
            NpcChars = new Transform[1];
        }
        else
        {
            Transform[] aux;
            aux = new Transform[NpcChars.Length + 1];
            NpcChars.CopyTo(aux, 0);
            NpcChars = aux;
        }

        // charCounter is shared with spawnNewCharCoroutine, so the ironclad cadence counts spawns
        // from both paths.
        charCounter++;

        //ironclad configuration.

        if (GameControll.instance.ironclad > 0 && (charCounter) % GameControll.instance.ironclad == 1)
        {
            spawnNewChar(NpcChars.Length - 1, b.ren, b.col, 0, 2);
        }
        else if (GameControll.instance.ironclad == 1)
        {
            spawnNewChar(NpcChars.Length - 1, b.ren, b.col, 0, 2);
        }
        else
        {
            spawnNewChar(NpcChars.Length - 1, b.ren, b.col, 1, 1);
        }
    }

    /// <summary>
    /// Appends one null slot to NpcChars, creating the array on first use, and starts the delayed
    /// spawn for that last slot. idChar is not used, and passing false means no spawn-point marker
    /// is placed.
    /// </summary>
    public void spawnNewChar(int idChar, int renNC, int colNC, int tChar)
    {
        
        if (NpcChars == null)
        {
            NpcChars = new Transform[1];
        }
        else
        {
            Transform[] aux;
            aux = new Transform[NpcChars.Length + 1];
            NpcChars.CopyTo(aux, 0);
            NpcChars = aux;
        }
        StartCoroutine(spawnNewCharCoroutine(NpcChars.Length - 1, renNC, colNC, tChar, false));
    }

    /// <summary>
    /// Spawns into slot idChar after finding a cell. Coordinates outside the grid do nothing, which
    /// leaves the slot null.
    /// </summary>
    IEnumerator spawnNewCharCoroutine(int idChar, int renNC, int colNC, int tChar, bool spawnFlag)
    {

        int cIndex = colNC;
        int rIndex = renNC;

        if (cIndex >= 0 && cIndex < col && rIndex >= 0 && rIndex < ren)
        {
            // While the target block is falling, the search steps one column left on each pass and
            // moves up a row whenever it returns to the starting column. It stops at the top row,
            // ren - 1, even if that block is still falling.
            while (blockGrid[rIndex, cIndex].GetComponent<Block>().isBussyFalling && rIndex < ren - 1)
            {
                cIndex = leftBlock(cIndex);
                if (cIndex == colNC)
                {
                    rIndex = upBlock(rIndex);
                }
            }

            // Spawn-point markers are placed only during the first wave, when leftWaves + 1 equals
            // waves, and only if spawnFlag is set. They are kept in voodiesSpawnPointsList for
            // deleteVoodiesSpawnPoints.
            if (GameControll.instance.leftWaves + 1 == GameControll.instance.waves && spawnFlag == true)
            {
                Transform vsp = Instantiate(voodieSpawnPoint, blockGrid[rIndex, cIndex].GetComponent<Block>().walkPoint.position, blockGrid[rIndex, cIndex].transform.rotation);
                voodiesSpawnPointsList.Add(vsp);
            }

            Instantiate(GameControll.instance.vfxControll.voodieSpawn, blockGrid[rIndex, cIndex].GetComponent<Block>().walkPoint.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.voodieSpawn, GameControll.instance.soundControll.transform.position);
            // The character is created 0.3 s after the effect and sound start.
            yield return new WaitForSeconds(0.3f);


            charCounter++;

            //ironclad configuration.

            if (GameControll.instance.ironclad > 0 && (charCounter) % GameControll.instance.ironclad == 1)
            {
                spawnNewChar(idChar, rIndex, cIndex, 0, 2);
            }
            else if (GameControll.instance.ironclad == 1)
            {
                spawnNewChar(idChar, rIndex, cIndex, 0, 2);
            }
            else
            {
                spawnNewChar(idChar, rIndex, cIndex, tChar, 1);
            }
        }

        
    }

    /// <summary>
    /// Destroys every recorded marker and then empties the list, so a later call does not reach the
    /// destroyed objects again.
    /// </summary>
    public void deleteVoodiesSpawnPoints()
    {
        foreach (Transform t in voodiesSpawnPointsList)
        {
            Destroy(t.gameObject);
        }
        voodiesSpawnPointsList.Clear();
    }

    /// <summary>
    /// Returns the highest world y of any live NPC model, or 0 when there are none. Because max
    /// starts at 0, models that are all below y = 0 also give 0.
    /// </summary>
    public float maxCharHeight()
    {
        float max = 0;
        for (int i = 0; i < NpcChars.Length; i++)
        {
            if (NpcChars[i] != null)
            {
                if(NpcChars[i].GetComponent<NPC>().npcModel.position.y > max)
                {
                    max = NpcChars[i].GetComponent<NPC>().npcModel.position.y;
                }
            }
        }

        return max;
    }

    public int getCol()
    {
        return col;
    }
    public int getRen()
    {
        return ren;
    }

    /// <summary>
    /// Returns the clip at the current index, then moves the index one step, reversing direction at
    /// either end of selectionAudioScale. With four clips and an increment of 1, the clips come out
    /// 0, 1, 2, 3, 2, 1, 0, 1.
    /// </summary>
    public AudioClip nextScaleClip()
    {
        // aux keeps the index from before the step, so the caller gets the current clip rather
        // than the next one.
        int aux = 0;
        aux = audioScaleIndex;
        if(audioScaleIndex + audioScaleIncrement >= GameControll.instance.soundControll.selectionAudioScale.Length)
        {
            audioScaleIncrement = -1;
        }
        if(audioScaleIndex + audioScaleIncrement < 0)
        {
            audioScaleIncrement = 1;
        }
        audioScaleIndex = audioScaleIndex + audioScaleIncrement;
        return GameControll.instance.soundControll.selectionAudioScale[aux];

    }

    /// <summary>
    /// Runs only once per round, because endSecuence also blocks looseSecuence and
    /// requestExtraMoves. It locks the exit script, pause button, power-up panels and kill box, and
    /// plays the win animation. It then starts the NPC animations and step 1 of the timed ending.
    /// </summary>
    public void winSecuence()
    {
        if (endSecuence == false)
        {
            endSecuence = true;
            if (GameControll.instance.ExitScript != null)
            {
                GameControll.instance.ExitScript.enabled = false;
            }
            GameControll.instance.cameraControll.gameHuds.pauseButton.interactable = false;
            GameControll.instance.cameraControll.gameHuds.disablePUPanels();
            GameControll.instance.cameraControll.disableKillBox();

            GameControll.instance.cameraControll.gameHuds.tigerControl.playWin();
            for (int i = 0; i < NpcChars.Length; i++)
            {
                if (i < NpcChars.Length)
                {
                    if (NpcChars[i] != null)
                    {
                        // In typeGameplay 0, NPCs still on the tower play winSecuenceByTime(i + 2)
                        // and winners play winSecuenceByTime(i). In other modes both lists play
                        // looseSecuence; looseSecuenceCoroutine uses the opposite mapping.
                        if ((int)GameControll.instance.typeGameplay == 0) {
                            NpcChars[i].GetComponent<NPC>().winSecuenceByTime(i + 2);
                        }
                        else
                        {
                            NpcChars[i].GetComponent<NPC>().looseSecuence();
                        }
                    }
                }
                if(i < NpcWinners.Length)
                {
                    if(NpcWinners[i] != null)
                    {
                        if ((int)GameControll.instance.typeGameplay == 0)
                        {
                            NpcWinners[i].GetComponent<NPC>().winSecuenceByTime(i);
                        }
                        else
                        {
                            NpcWinners[i].GetComponent<NPC>().looseSecuence();
                        }
                    }
                }
            }
            
            
            StartCoroutine(divideTimeForWinSecuence(1));
        }
    }

    /// <summary>
    /// Step 1 triggers the blast and waits delayForUpdate + 1 s. It then raises Time.timeScale to
    /// 1.33 times baseTimeValue, adds the ending power-up and sets winSecuenceFire. Step 2 restores
    /// baseTimeValue and computes stars, showing the skip prompt unless skipEndingSecuenceFlag is
    /// set. It then shows the win screen and updates star challenges.
    /// </summary>
    IEnumerator divideTimeForWinSecuence(int step)
    {
        if(step == 1) {
            GameControll.instance.cameraControll.gameHuds.doWoolyBlast();
            yield return new WaitForSeconds(GameControll.instance.cameraControll.gameHuds.delayForUpdate + 1);
            // WaitForSeconds runs on scaled time, so the 0.1 s wait after this line passes faster
            // in real time.
            Time.timeScale = baseTimeValue * 1.33f;
            addEndingPup();
            yield return new WaitForSeconds(0.1f);

            GameControll.instance.winSecuenceFire = true;
        } else if (step == 2)
        {
            Time.timeScale = baseTimeValue;
            GameControll.instance.calcStars();
            if (skipEndingSecuenceFlag == false) {
                GameControll.instance.cameraControll.gameHuds.skipEnding();
            }
            yield return new WaitForSeconds(0.1f);

            GameControll.instance.cameraControll.gameHuds.onWin();
            updateStarChallenge();
        }

        
    }

    /// <summary>
    /// Reports one star challenge for each star above lastPlayStars. For example, lastPlayStars 1
    /// and stars 3 give two calls; there are none when stars is not higher.
    /// </summary>
    public void updateStarChallenge()
    {
        for (int i = GameControll.instance.lastPlayStars; i < GameControll.instance.stars; i++)
        {
            GameControll.instance.challengeCounter(WinCondition.conditionType.star);
        }
    }

    /// <summary>
    /// Setting endSecuence here keeps winSecuence and looseSecuence from running while the
    /// extra-moves offer is up. The HUD prompt appears one second after the sad animation starts.
    /// </summary>
    public void requestExtraMoves()
    {
        if (endSecuence == false)
        {
            endSecuence = true;

            GameControll.instance.cameraControll.gameHuds.tigerControl.playSad();
            StartCoroutine(requestExtraMovesCoroutine());
            
        }
    }


    IEnumerator requestExtraMovesCoroutine() {
        yield return new WaitForSeconds(1);
        GameControll.instance.cameraControll.gameHuds.requestExtraMoves();
    }

    /// <summary>
    /// endSecuence must be cleared before looseSecuence is called, because looseSecuence does
    /// nothing while the flag is set.
    /// </summary>
    public void cancelExtraMoves() {
        GameControll.instance.stop = true;
        endSecuence = false;
        looseSecuence();
    }

    /// <summary>
    /// Raises the moves loss condition to at least 5 rather than adding to it: 2 becomes 5, and 7
    /// stays 7. Clearing endSecuence and stop resumes play and lets a later ending run.
    /// </summary>
    public void addExtraMoves()
    {
        if ((int)GameControll.instance.dataBase.looseConditions["moves"] < 5)
        {
            GameControll.instance.dataBase.looseConditions["moves"] = 5;
        }
        endSecuence = false;
        GameControll.instance.stop = false;
        GameControll.instance.cameraControll.gameHuds.tigerControl.playIdle();
    }

    public void addExtraPUP()
    {
    }

    /// <summary>
    /// Runs once per round through endSecuence. It disables the exit script and pause button, then
    /// plays the loss ending.
    /// </summary>
    public void looseSecuence()
    {
        if (endSecuence == false)
        {
            endSecuence = true;
            if (GameControll.instance.ExitScript != null)
            {
                GameControll.instance.ExitScript.enabled = false;
            }

            GameControll.instance.cameraControll.gameHuds.pauseButton.interactable = false;
            StartCoroutine(looseSecuenceCoroutine());

        }
    }

    /// <summary>
    /// Starts the crown's win box loss sequence first. After 0.1 s it disables the kill box and
    /// plays the NPC animations with winSecuence's mapping reversed: in typeGameplay 0 all NPCs
    /// play looseSecuence, and elsewhere tower NPCs use winSecuenceByTime(i + 2) and winners use
    /// winSecuenceByTime(i).
    /// </summary>
    IEnumerator looseSecuenceCoroutine()
    {
        crownInstance.GetComponent<CrownControll>().winBox.GetComponent<WinBox>().looseSecuence();

        yield return new WaitForSeconds(0.1f);

        GameControll.instance.cameraControll.disableKillBox();
        for (int i = 0; i < NpcChars.Length; i++)
        {
            
            if (i < NpcChars.Length)
            {
                if (NpcChars[i] != null)
                {
                    if ((int)GameControll.instance.typeGameplay == 0)
                    {
                        NpcChars[i].GetComponent<NPC>().looseSecuence();
                    }
                    else
                    {
                        NpcChars[i].GetComponent<NPC>().winSecuenceByTime(i + 2);
                    }
                }
            }
            if (i < NpcWinners.Length)
            {
                if (NpcWinners[i] != null)
                {
                    if ((int)GameControll.instance.typeGameplay == 0)
                    {
                        NpcWinners[i].GetComponent<NPC>().looseSecuence();
                    }
                    else
                    {
                        NpcWinners[i].GetComponent<NPC>().winSecuenceByTime(i);
                    }
                }
            }
        }

        StartCoroutine(divideTimeForLooseSecuence(1));
    }

    /// <summary>
    /// After 0.3 s, clears winSecuenceFire and shows the loss screen; any step other than 1 does
    /// nothing.
    /// </summary>
    IEnumerator divideTimeForLooseSecuence(int step)
    {
        if (step == 1)
        {
            yield return new WaitForSeconds(0.3f);

            GameControll.instance.winSecuenceFire = false;
            GameControll.instance.cameraControll.gameHuds.onLoose();
        }
        
    }

    /// <summary>
    /// True while at least one NpcChars slot holds an NPC; false for an array that is empty or all
    /// null.
    /// </summary>
    public bool waveRemanent()
    {
        for (int i = 0; i < NpcChars.Length; i++)
        {
            if (NpcChars[i] != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Waits one second, spawns the floor characters and waits another second. It starts invader
    /// pathing only if the game has not been stopped in the meantime.
    /// </summary>
    public IEnumerator newWave()
    {
        float timeToRespawn = 1.0f;
        
        yield return new WaitForSeconds(timeToRespawn);

        spawnCharsFloor();

        yield return new WaitForSeconds(1f);
        
        if (GameControll.instance.stop == false)
        {
            StartCoroutine(invaderPathCoroutine());
        }
    }

    /// <summary>
    /// Wraps a column that is at most one tower width out of range. With col = 6, -1 becomes 5 and
    /// 6 becomes 0, but -7 becomes -1 and 12 becomes 6.
    /// </summary>
    public int mapColumn(int c)
    {
        if(c < 0)
        {
            return col + c;
        }
        else if(c >= col)
        {
            return c - col;
        }
        return c;
    }

    /// <summary>
    /// Runs as a chain: each pass ends by starting a new copy of itself. While tutorialIndex is 0
    /// it polls every 0.1 s. Otherwise each pass waits a second and raises fireSuggestionCounter
    /// until it equals suggestionFrecuency, and the next pass then searches.
    /// </summary>
    private IEnumerator findNpcsNextMoveCoroutine()
    {
        while (GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialIndex == 0) {
            yield return new WaitForSeconds(0.1f);
        }


        // Example: with suggestionFrecuency 3 and the counter at 0, three one-second passes bring
        // it to 3. The fourth pass clears old highlights, waits a second and searches.
        if (fireSuggestionCounter == suggestionFrecuency)
        {
            bool finded = false;
            clearLastBlinkingBlocks();

            yield return new WaitForSeconds(1f);

            finded = findNpcsNextMove();
            if (!finded)
            {
                // With no match the tower is reshuffled and the failure is counted; noPlayCounter
                // is reset only by resetFireSuggestionCounter.
                reconfigureTower();
                noPlayCounter++;
            }

            // Because of the short-circuit, the second search runs only once noPlayCounter has
            // reached noPlayCounterLimit. It checks the reshuffled tower and rebuilds
            // blinkingBlocks; if it still finds nothing, the remaining NPCs are killed.
            if (noPlayCounter >= noPlayCounterLimit && !findNpcsNextMove())
            {
                killRemainingNPCs();
            }

            fireSuggestionCounter = 0;
            StartCoroutine(findNpcsNextMoveCoroutine());
        }
        else
        {
            yield return new WaitForSeconds(1f);
            if (fireSuggestionCounter < suggestionFrecuency)
            {
                fireSuggestionCounter++;
            }
            StartCoroutine(findNpcsNextMoveCoroutine());
        }

    }

    /// <summary>
    /// Drops the current highlights and restarts both the suggestion countdown and the no-play
    /// count.
    /// </summary>
    void resetFireSuggestionCounter()
    {
        clearLastBlinkingBlocks();
        fireSuggestionCounter = 0;
        noPlayCounter = 0;
    }

    /// <summary>
    /// Clears alreadyBlinking on every recorded block before replacing the list. Before the first
    /// search, while the list is null, it does nothing.
    /// </summary>
    void clearLastBlinkingBlocks()
    {
        if (blinkingBlocks != null)
        {
            foreach (GameObject b in blinkingBlocks)
            {
                b.GetComponent<Block>().alreadyBlinking = false;
            }
            blinkingBlocks = new ArrayList();
        }
    }
    

    /// <summary>
    /// Asks minimunBlockCombination for a triple for every live NPC below the top row and adds each
    /// one found to blinkingBlocks. Blocks shared by two NPCs' solutions therefore appear twice.
    /// Returns true if any NPC has a triple.
    /// </summary>
    private bool findNpcsNextMove() {

        blinkingBlocks = new ArrayList();

        bool posible = false;

        GameObject[] solution = null;

        for (int i = 0; i < NpcChars.Length; i++)
        {
            if (NpcChars[i] != null && NpcChars[i].GetComponent<NPC>().ren < ren -1)
            {
                solution = minimunBlockCombination(NpcChars[i].GetComponent<NPC>().ren, NpcChars[i].GetComponent<NPC>().col, NpcChars[i].GetComponent<NPC>().typeNpc);
                if (solution != null)
                {

                    posible = true;

                    blinkingBlocks.Add(solution[0]);
                    blinkingBlocks.Add(solution[1]);
                    blinkingBlocks.Add(solution[2]);
                    
                }
            }
            
        }
        return posible;
    }

    /// <summary>
    /// Returns the first triple found, or null, by walking from column c along the NPC's row r,
    /// first leftward and then rightward.
    /// </summary>
    public GameObject[] minimunBlockCombination(int r, int c, NPC.npcType npcT)
    {
        GameObject[] solution = null;
        int _c = c;

        int i = 0;

        // The walk continues while the block in row r is not open and the block below it is open,
        // or r is 0. At each column passed it tries minimunBlockCombinationLeft, and it stops at
        // the first column that fails the test.
        for(;i<col; _c = leftBlock(_c), i++)
        {
            if (blockGrid[downBlock(r), _c].GetComponent<Block>().open || r == 0)
            {
                if (blockGrid[r, _c].GetComponent<Block>().open)
                {
                    break;
                }
            }
            else
            {
                break;
            }
            solution = minimunBlockCombinationLeft(r, _c, false);
            if (solution != null)
            {
                return solution;
            }
        }
        // The column where the walk stopped is tried as well.
        solution = minimunBlockCombinationLeft(r, _c, false);
        if (solution != null)
        {
            return solution;
        }

        // One column past the stop, only non-floor NPCs are checked. justJump is set there, so
        // only patterns anchored on the block below count.
        _c = leftBlock(_c);
        if (npcT != NPC.npcType.floor){
            solution = minimunBlockCombinationLeft(r, _c, true);
            if (solution != null)
            {
                return solution;
            }
        }

        
        
        // The rightward pass mirrors the leftward one, using rightBlock and
        // minimunBlockCombinationRight.
        _c = c;
        for (i = 0; i < col; _c = rightBlock(_c), i++)
        {
            if (blockGrid[downBlock(r), _c].GetComponent<Block>().open || r == 0)
            {
                if (blockGrid[r, _c].GetComponent<Block>().open)
                {
                    break;
                }
            }
            else
            {
                break;
            }
            solution = minimunBlockCombinationRight(r, _c, false);
            if (solution != null)
            {
                return solution;
            }
        }
        solution = minimunBlockCombinationRight(r, _c, false);
        if (solution != null)
        {
            return solution;
        }

        _c = rightBlock(_c);

        if (npcT != NPC.npcType.floor)
        {
            solution = minimunBlockCombinationRight(r, _c, true);
            if (solution != null)
            {
                return solution;
            }
        }
        

        return null;
    }

    /// <summary>
    /// Looks for three same-colored, non-open blocks forming a line or an L, mostly in column c and
    /// the columns to its left, and returns the first match in a fixed order. The first group is
    /// anchored on [r, c] and is skipped when justJump is set or that block is open or static. The
    /// second group is anchored on the block below, downBlock(r). Within a group, an earlier i
    /// wins.
    /// </summary>
    public GameObject[] minimunBlockCombinationLeft(int r, int c, bool justJump)
    {
        GameObject[] solution = new GameObject[3];
        if (!blockGrid[r, c].GetComponent<Block>().open && !justJump && !blockGrid[r, c].GetComponent<Block>().staticBlock)
        {
            solution[0] = blockGrid[r, c];

            // All six patterns in this group also need the block above [r, c] to be non-open.
            for (int i = 1; i < 7;i++) {
                // i = 1 pairs [r, c-1] with the block above it and also needs r < ren - 2. i = 2
                // is row r across c, c-1 and c-2. i = 3 pairs [r, c-1] with the block below it.
                if (i == 1
                    && !blockGrid[r, leftBlock(c)].GetComponent<Block>().open
                    && !blockGrid[upBlock(r), leftBlock(c)].GetComponent<Block>().open
                    && r < ren - 2 && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[r, leftBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[upBlock(r), leftBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[r, leftBlock(c)];
                    solution[2] = blockGrid[upBlock(r), leftBlock(c)];
                    return solution;
                }

                if (i == 2
                    && !blockGrid[r, leftBlock(c)].GetComponent<Block>().open
                    && !blockGrid[r, leftBlock(leftBlock(c))].GetComponent<Block>().open
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[r, leftBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[r, leftBlock(leftBlock(c))].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[r, leftBlock(c)];
                    solution[2] = blockGrid[r, leftBlock(leftBlock(c))];
                    return solution;
                }

                if (i == 3
                    && !blockGrid[r, leftBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().open
                    && r > 0
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[r, leftBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[r, leftBlock(c)];
                    solution[2] = blockGrid[downBlock(r), leftBlock(c)];
                    return solution;
                }

                // i = 4 uses the block below plus [r, c-1], i = 5 uses the two blocks below c and
                // c-1, and i = 6 uses the two blocks below in column c. The r > 0 and r > 1 terms
                // reject these patterns near the bottom row.
                if (i == 4
                    && !blockGrid[downBlock(r), c].GetComponent<Block>().open
                    && !blockGrid[r, leftBlock(c)].GetComponent<Block>().open
                    && r > 0
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[downBlock(r), c].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[r, leftBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), c];
                    solution[2] = blockGrid[r, leftBlock(c)];
                    return solution;
                }

                if (i == 5
                    && !blockGrid[downBlock(r), c].GetComponent<Block>().open
                    && !blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().open
                    && r > 0
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[downBlock(r), c].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), c];
                    solution[2] = blockGrid[downBlock(r), leftBlock(c)];
                    return solution;
                }

                if (i == 6
                    && !blockGrid[downBlock(r), c].GetComponent<Block>().open
                    && !blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().open
                    && r > 1
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[downBlock(r), c].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), c];
                    solution[2] = blockGrid[downBlock(downBlock(r)), c];
                    return solution;
                }

            }

        }
        // If the first group finds nothing, solution[0] is overwritten with the block below. The
        // second group then tries seven patterns around it, reaching down to three rows below r.
        if (!blockGrid[downBlock(r), c].GetComponent<Block>().open && !blockGrid[downBlock(r), c].GetComponent<Block>().staticBlock)
        {
            solution[0] = blockGrid[downBlock(r), c];
            for (int i = 1; i < 8; i++)
            {
                // Only i = 1 in this group still needs the block above [r, c] to be non-open; the
                // others check just the blocks in the triple.
                if (i == 1
                    && !blockGrid[r, leftBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().open
                    && r > 0
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[r, leftBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[r, leftBlock(c)];
                    solution[2] = blockGrid[downBlock(r), leftBlock(c)];
                    return solution;
                }

                if (i == 2
                    && !blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(r), leftBlock(leftBlock(c))].GetComponent<Block>().open
                    && r > 0
                    && blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(r), leftBlock(leftBlock(c))].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), leftBlock(c)];
                    solution[2] = blockGrid[downBlock(r), leftBlock(leftBlock(c))];
                    return solution;
                }

                if (i == 3
                    && !blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(downBlock(r)), leftBlock(c)].GetComponent<Block>().open
                    && r > 1
                    && blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(downBlock(r)), leftBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), leftBlock(c)];
                    solution[2] = blockGrid[downBlock(downBlock(r)), leftBlock(c)];
                    return solution;
                }

                if (i == 4
                    && !blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().open
                    && r > 1
                    && blockGrid[downBlock(r), leftBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), leftBlock(c)];
                    solution[2] = blockGrid[downBlock(downBlock(r)), c];
                    return solution;
                }

                // i = 5 reaches right with rightBlock; it is the only pattern here that uses a
                // column to the right of c.
                if (i == 5
                    && !blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().open
                    && !blockGrid[downBlock(downBlock(r)), rightBlock(c)].GetComponent<Block>().open
                    && r > 1
                    && blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(downBlock(r)), rightBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(downBlock(r)), c];
                    solution[2] = blockGrid[downBlock(downBlock(r)), rightBlock(c)];
                    return solution;
                }

                if (i == 6
                    && !blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().open
                    && !blockGrid[downBlock(downBlock(r)), leftBlock(c)].GetComponent<Block>().open
                    && r > 1
                    && blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(downBlock(r)), leftBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(downBlock(r)), c];
                    solution[2] = blockGrid[downBlock(downBlock(r)), leftBlock(c)];
                    return solution;
                }

                // i = 7 is a vertical run down column c from the block below, reaching three rows
                // below r, so it needs r > 2.
                if (i == 7
                    && !blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().open
                    && !blockGrid[downBlock(downBlock(downBlock(r))), c].GetComponent<Block>().open
                    && r > 2
                    && blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(downBlock(downBlock(r))), c].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(downBlock(r)), c];
                    solution[2] = blockGrid[downBlock(downBlock(downBlock(r))), c];
                    return solution;
                }

            }
            
        }
        // Reached only when neither group matched, so a partly filled solution is never returned.
        return null;
    }
}
