/*
 * Decides what a touch release does and which objects spawn into a grid row. On_TouchUp reads
 * selectedBlocks, the current gameplay mode and the global power-up flags. It then starts a
 * power-up combo, fires a chain, applies a global power-up or steps through the match-mode states.
 * Each path also starts a cooldown coroutine, and the handler ignores touches while touchCoolDown
 * is false. spawnObstacleConditions fills cells of one row of blockGrid from frequency checks
 * against totalBlocksDestroyed. The reset helpers clear path values, visit flags and power-ups
 * that the combo and chain code leaves on blocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using DG.Tweening;

public partial class TowerControll : MonoBehaviour
{
    /// <summary>
    /// Works on the single row ren - displacement. The row loops elsewhere use ren as the row
    /// count, so displacement must be between 1 and ren for the index to stay in bounds. Conditions
    /// are tried in a fixed order, and several can spawn in one call. After each placement the
    /// column moves to leftBlock(column). If that cell already holds a win condition or power-up,
    /// it jumps to rightBlock(rightBlock(column)) instead. The next condition's own guard re-checks
    /// whichever cell that lands on.
    /// </summary>
    public void spawnObstacleConditions(int column, int displacement)
    {
        // If the starting cell is already occupied, nothing spawns at all in this call, whatever
        // the frequency checks would say.
        if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
        {
            // The occupancy test is repeated in every block because column may have changed after
            // an earlier placement in this same call.
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("balls", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addBall(ren - displacement, column, 1);
                // Moving the column after a placement stops the next condition from landing on the
                // cell just filled.
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("prisoners", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addPrisoner(ren - displacement, column);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("moneyBoxs", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addMoneyBox(ren - displacement, column, 1);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("bbombs", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addBbomb(ren - displacement, column, 1);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("bchameleons", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addBchameleon(ren - displacement, column, 1);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("randBlocks", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addRandBlock(ren - displacement, column, 1);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("randObjects", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addRandObject(ren - displacement, column, 0);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("voodieJails", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addVoodieJail(ren - displacement, column, 0);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("sewingMachines", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addSewingMachine(ren - displacement, column);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("sandClocks", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addSandClock(ren - displacement, column);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("secuencers", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addSecuencer(ren - displacement, column, 0);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("randomSecuencers", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addRandomSecuencer(ren - displacement, column, 0);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("magnets", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addMagnet(ren - displacement, column);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            // Unlike the other conditions, a matcher can also be forced by forceMatcher2, whatever
            // the frequency check says. The occupancy check sits inside so the force flags change
            // only when a matcher is actually placed.
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("matchers", totalBlocksDestroyed) || (forceMatcher2))
            {
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
                {
                    addMatcher(ren - displacement, column, 0);
                    column = leftBlock(column);
                    if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                        column = rightBlock(rightBlock(column));
                    // Trace: start with forceMatcher true and forceMatcher2 false. A
                    // frequency-driven matcher turns them into false and true. The next call with
                    // a free cell then places a matcher regardless of frequency and clears
                    // forceMatcher2. If the cell is occupied, neither flag changes and the force
                    // carries over.
                    if (forceMatcher2)
                        forceMatcher2 = false;
                    if (forceMatcher)
                    {
                        forceMatcher = false;
                        forceMatcher2 = true;
                    }
                }
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("poolColors", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addPoolColor(ren - displacement, column, 0);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("pool8s", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addPool8(ren - displacement, column);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("randBObjects", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addRandBObject(ren - displacement, column, 0);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            // The three pup conditions are skipped once GameControll.instance.winSecuenceFire is
            // set. Every other condition still spawns during that state.
            if (!GameControll.instance.winSecuenceFire && GameControll.instance.dataBase.matchFrecuencyForCondition("pup1", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addPup1(ren - displacement, column, false);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (!GameControll.instance.winSecuenceFire && GameControll.instance.dataBase.matchFrecuencyForCondition("pup2", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addPup2(ren - displacement, column, false);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (!GameControll.instance.winSecuenceFire && GameControll.instance.dataBase.matchFrecuencyForCondition("pup3", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addPup3(ren - displacement, column, false);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("rewards", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addReward(ren - displacement, column, 1);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("ufos", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addUfo(ren - displacement, column);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("clams", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addClam(ren - displacement, column, 1);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
            if (GameControll.instance.dataBase.matchFrecuencyForCondition("targets", totalBlocksDestroyed) && blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance == null && blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance == null)
            {
                addTarget(ren - displacement, column, 1);
                column = leftBlock(column);
                if (blockGrid[ren - displacement, column].GetComponent<Block>().winConditionInstance != null || blockGrid[ren - displacement, column].GetComponent<Block>().powerUpInstance != null)
                    column = rightBlock(rightBlock(column));
            }
        }
    }

    /// <summary>
    /// silence mutes only the next combo sound. It is cleared on every call, so each time silence
    /// is set it suppresses exactly one playComboSound.
    /// </summary>
    public void triggerCombo(int maxGemValue)
    {
        if (!silence)
            GameControll.instance.soundControll.playComboSound(maxGemValue);
        silence = false;
    }

    /// <summary>
    /// Classic starts npcPathCoroutine, while Defend and Match both start invaderPathCoroutine. Any
    /// other gameplay type starts nothing.
    /// </summary>
    public void recalculateNPCPaths()
    {
        if (GameControll.instance.typeGameplay == GameControll.gamplayType.Classic)
            StartCoroutine(npcPathCoroutine());
        if (GameControll.instance.typeGameplay == GameControll.gamplayType.Defend)
            StartCoroutine(invaderPathCoroutine());
        if (GameControll.instance.typeGameplay == GameControll.gamplayType.Match)
            StartCoroutine(invaderPathCoroutine());
    }

    /// <summary>
    /// Assumes each conditionList entry has a Block with a non-null winConditionInstance carrying a
    /// WinCondition. Matchers fire immediately and manual lasers gain one charge. Everything else
    /// is appended to selectedBlocks, so it is still in the selection when On_TouchUp calls
    /// fireActualChain next.
    /// </summary>
    void addConditionsToSelectedBlocks()
    {
        if (conditionList != null && conditionList.Count > 0)
        {
            foreach (GameObject obj in conditionList)
            {
                if (obj.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isMatcher())
                    obj.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().match();
                else if (obj.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isLaserManual())
                    obj.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().laserCharge(1);
                else
                    selectedBlocks.Add(obj);
            }
        }
    }

    /// <summary>
    /// EasyTouch touch-release handler. The whole body is skipped while the game is stopped or
    /// touchCoolDown is false, so releases during a cooldown do nothing.
    /// </summary>
    void On_TouchUp(Gesture gesture)
    {
        if (!GameControll.instance.stop && touchCoolDown)
        {
            if (GameControll.instance.typeGameplay == GameControll.gamplayType.Classic || GameControll.instance.typeGameplay == GameControll.gamplayType.Defend)
            {
                // Power-up combo branch: the first selected block carries a power-up and no global
                // power-up is armed. This branch is tested before the minimum-size check, so one
                // power-up block is enough to trigger it.
                if ((selectedBlocks.Count >= 1) && ((selectedBlocks[0] as GameObject).GetComponent<Block>().powerUpInstance != null) && !GameControll.instance.powerUps())
                {
                    // targetColor is reset to -1 before the combo.
                    targetColor = -1;
                    int rOffirstBlock = (selectedBlocks[0] as GameObject).GetComponent<Block>().ren;
                    int cOffirstBlock = (selectedBlocks[0] as GameObject).GetComponent<Block>().col;
                    // The combo code from calcPowerCombo picks the cooldown. Exact codes are
                    // matched first, then the ranges. For example, 12 gives 22 but 13 falls
                    // through to "< 30" and gives 12. 3 gives 11, 42 gives 36, 43 gives 44, and
                    // anything from 44 up gives 46. This int argument is a different unit from the
                    // seconds passed to touchCoolDownBySecondsCoroutine.
                    int mixedCombo = calcPowerCombo(rOffirstBlock, cOffirstBlock);
                    if (mixedCombo == 2)
                        StartCoroutine(touchCoolDownCoroutine(15));
                    else if (mixedCombo == 12 || mixedCombo == 21 || mixedCombo == 22)
                        StartCoroutine(touchCoolDownCoroutine(22));
                    else if (mixedCombo == 4 || mixedCombo == 23 || mixedCombo == 32)
                        StartCoroutine(touchCoolDownCoroutine(24));
                    else if (mixedCombo < 10)
                        StartCoroutine(touchCoolDownCoroutine(11));
                    else if (mixedCombo < 30)
                        StartCoroutine(touchCoolDownCoroutine(12));
                    else if (mixedCombo < 40)
                        StartCoroutine(touchCoolDownCoroutine(21));
                    else if (mixedCombo < 43)
                        StartCoroutine(touchCoolDownCoroutine(36));
                    else if (mixedCombo < 44)
                        StartCoroutine(touchCoolDownCoroutine(44));
                    else
                        StartCoroutine(touchCoolDownCoroutine(46));
                    // The combo coroutine runs on its own timeline, so fireManualLasers fires at
                    // once rather than after the combo's delays.
                    StartCoroutine(comboMixCoroutine(rOffirstBlock, cOffirstBlock, mixedCombo));
                    fireManualLasers();
                }
                else if (selectedBlocks.Count >= minimunNumBlockSelection && !GameControll.instance.powerUps())
                {
                    // Cooldown grows with the allowed selection range. For example, minSelectSize
                    // 3 and maxSelectSize 8 give 8 - 3 + 2 = 7.
                    StartCoroutine(touchCoolDownCoroutine(maxSelectSize - minSelectSize + 2));
                    // spawnPowerUp runs before addConditionsToSelectedBlocks appends condition
                    // blocks. Its selectedBlocks.Count therefore counts only the blocks the player
                    // chose. resetSelection has to come last because every earlier call reads the
                    // selection.
                    spawnPowerUp((selectedBlocks[0] as GameObject), selectedBlocks.Count);
                    addConditionsToSelectedBlocks();
                    fireManualLasers();
                    fireActualChain();
                    resetSelection();
                }
                else if (selectedBlocks.Count >= 1 && GameControll.instance.powerUps())
                {
                    // Each armed global power-up gets its own cooldown in seconds: block 2.5, row
                    // 3.5, column 4.2, area 2. The color power-up uses the int-based cooldown of
                    // 22, and any other case uses 10.
                    if (GameControll.instance.executeBlockPU)
                        StartCoroutine(touchCoolDownBySecondsCoroutine(2.5f));
                    else if (GameControll.instance.executeRowPU)
                        StartCoroutine(touchCoolDownBySecondsCoroutine(3.5f));
                    else if (GameControll.instance.executeColPU)
                        StartCoroutine(touchCoolDownBySecondsCoroutine(4.2f));
                    else if (GameControll.instance.executeAreaPU)
                        StartCoroutine(touchCoolDownBySecondsCoroutine(2f));
                    else if (GameControll.instance.executeColorPU)
                        StartCoroutine(touchCoolDownCoroutine(22));
                    else
                        StartCoroutine(touchCoolDownCoroutine(10));
                    // One-tile power-up: the first selected block is made detachable. A non-static
                    // block goes through OpenCloseDelayed(1, 1), while a static block loses its
                    // static flag and is detached directly. The global power-up state is then
                    // reset.
                    if (GameControll.instance.executeOneTile)
                    {
                        (selectedBlocks[0] as GameObject).GetComponent<Block>().isDetachable = true;
                        if (!(selectedBlocks[0] as GameObject).GetComponent<Block>().staticBlock)
                            (selectedBlocks[0] as GameObject).GetComponent<Block>().OpenCloseDelayed(1, 1);
                        else
                        {
                            (selectedBlocks[0] as GameObject).GetComponent<Block>().staticBlock = false;
                            (selectedBlocks[0] as GameObject).GetComponent<Block>().detachBlock();
                        }
                        GameControll.instance.resetPowerUps();
                    }
                    // All-tiles power-up: a swap particle and sound play at the first block. Then
                    // every block sharing its originalColor has its material swapped.
                    if (GameControll.instance.executeAllTiles)
                    {
                        Instantiate(swapParticle, ((selectedBlocks[0] as GameObject).GetComponent<Block>().jumpPoint.position), Quaternion.Euler(new Vector3(-90, 0, 0)));
                        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, GameControll.instance.soundControll.transform.position);
                        swapMaterial((selectedBlocks[0] as GameObject).GetComponent<Block>().originalColor);
                        GameControll.instance.resetPowerUps();
                    }
                    // For an auto laser, executePowerUP is skipped and only the selection is
                    // cleared.
                    if (!(selectedBlocks[0] as GameObject).GetComponent<Block>().isLaserAuto())
                        executePowerUP(selectedBlocks[0] as GameObject);
                    else
                        resetSelection();
                }
                else
                {
                    // Too few blocks and no armed power-up: the selection is discarded with no
                    // effect and no cooldown.
                    resetSelection();
                }
            }
            else if (GameControll.instance.typeGameplay == GameControll.gamplayType.Match)
            {
                // matchState drives match mode. 0 opens the match options. 2 cancels the pending
                // swap and clears all match and selection state. 1 commits the match as a chain.
                // Any other value leaves everything unchanged.
                if (matchState == 0)
                {
                    activateMatchOptions();
                }
                else if (matchState == 2)
                {
                    cancelSwapMatchBlocks();
                    disableMatchOptions();
                    resetMatch();
                    resetSelection();
                }
                else if (matchState == 1)
                {
                    // This commit path mirrors the Classic chain branch but without
                    // fireManualLasers. It also clears firstMatch so the next match starts fresh.
                    StartCoroutine(touchCoolDownBySecondsCoroutine(2f));
                    spawnPowerUp((selectedBlocks[0] as GameObject), selectedBlocks.Count);
                    addConditionsToSelectedBlocks();
                    fireActualChain();
                    resetSelection();
                    firstMatch = null;
                }
            }
        }
    }

    /// <summary>
    /// t is the combo code from calcPowerCombo. Codes above 10 first play feedback: a combo effect
    /// on each selected block, the chain sound, and a combo-mix effect at the origin block. Each
    /// stage waits 0.33 s, about 0.66 s in total before the power-up fires.
    /// </summary>
    IEnumerator comboMixCoroutine(int ro, int co, int t)
    {
        if (t > 10)
        {
            foreach (GameObject obj in selectedBlocks)
                Instantiate(GameControll.instance.vfxControll.achiveComboPrefab, obj.GetComponent<Block>().decalPoint.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.chainSound, GameControll.instance.soundControll.transform.position);
            yield return new WaitForSeconds(0.33f);
            Instantiate(GameControll.instance.vfxControll.puComboMixPrefab, blockGrid[ro, co].GetComponent<Block>().jumpPoint.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
            yield return new WaitForSeconds(0.33f);
        }
        // Power-ups on the other selected blocks are cleared so only the origin block's combined
        // power-up fires. This step reads selectedBlocks, so it must run before resetSelection.
        resetContiguousPowerUps(ro, co);
        resetPath();
        resetSelection();
        // Pass the combo code t as the power-up type so fireBlockPowerUp applies the mixed effect;
        // fireActualChainDelayed is then scheduled with the same code to time the chain.
        fireBlockPowerUp(ro, co, t, 0);
        StartCoroutine(fireActualChainDelayed(t));
    }

    /// <summary>
    /// Waits by power-up type before firing the chain: 1 s for types 4 and 7, and 0.31 s for
    /// everything not listed. Type 8 first forces a type-8 power-up at lastSelectedBlock's cell
    /// with its color, then waits 1 s, so lastSelectedBlock must be set for that case.
    /// </summary>
    IEnumerator fireActualChainDelayed(int pType)
    {
        if (pType == 4)
            yield return new WaitForSeconds(1f);
        else if (pType == 7)
            yield return new WaitForSeconds(1f);
        else if (pType == 8)
        {
            forceFirePowerUp(lastSelectedBlock.GetComponent<Block>().ren, lastSelectedBlock.GetComponent<Block>().col, 8, lastSelectedBlock.GetComponent<Block>().color);
            yield return new WaitForSeconds(1f);
        }
        else
            yield return new WaitForSeconds(0.31f);
        fireActualChain();
        resetSelection();
    }

    /// <summary>
    /// Scans the whole grid and matches on originalColor rather than the current color. Blocks
    /// whose color is -1 are skipped.
    /// </summary>
    void swapMaterial(int color)
    {
        for (int r = 0; r < ren; r++)
            for (int c = 0; c < col; c++)
                if (blockGrid[r, c].GetComponent<Block>().color != -1 && blockGrid[r, c].GetComponent<Block>().originalColor == color)
                    blockGrid[r, c].GetComponent<Block>().swapMaterial();
    }

    /// <summary>
    /// Returns the lowest row index among the selected blocks. With an empty selection it returns
    /// the 1000 sentinel.
    /// </summary>
    int minOnActualSelection()
    {
        int val = 1000;
        foreach (GameObject b in selectedBlocks)
            if (val > b.GetComponent<Block>().ren)
                val = b.GetComponent<Block>().ren;
        return val;
    }

    /// <summary>
    /// Public entry that starts resetDecalsIn as a coroutine on this component, so callers do not
    /// have to run the coroutine themselves.
    /// </summary>
    public void startDecalReplasement()
    {
        StartCoroutine(resetDecalsIn());
    }

    /// <summary>
    /// decalReplasementOnTheGo lets only one replacement wait at a time. A call made during the
    /// wait ends immediately without doing anything.
    /// </summary>
    IEnumerator resetDecalsIn()
    {
        if (!decalReplasementOnTheGo)
        {
            decalReplasementOnTheGo = true;
            // Waits the block-fall time plus 0.1 s before selectDecals runs.
            yield return new WaitForSeconds(GameControll.instance.timeForBlockFall + 0.1f);
            selectDecals();
            decalReplasementOnTheGo = false;
        }
    }

    /// <summary>
    /// Clears visited only for rows 0 to toRen - 1 and skips empty cells. toRen must not exceed the
    /// grid's row count.
    /// </summary>
    void resetVisits(int toRen)
    {
        for (int r = 0; r < toRen; r++)
            for (int c = 0; c < col; c++)
                if (blockGrid[r, c] != null)
                    blockGrid[r, c].GetComponent<Block>().visited = false;
    }

    /// <summary>
    /// Every selected block except the one at (ro, co) loses its power-up. The block at (ro, co)
    /// keeps its power-up so it can fire.
    /// </summary>
    void resetContiguousPowerUps(int ro, int co)
    {
        foreach (GameObject obj in selectedBlocks)
            if (obj.GetComponent<Block>().ren != ro || obj.GetComponent<Block>().col != co)
                obj.GetComponent<Block>().resetPowerUp();
    }

    /// <summary>
    /// Clears pathValue to 0 and visited across the whole grid, skipping empty cells. Later path or
    /// chain passes therefore start from zero.
    /// </summary>
    void resetPath()
    {
        for (int r = 0; r < ren; r++)
            for (int c = 0; c < col; c++)
                if (blockGrid[r, c] != null)
                {
                    blockGrid[r, c].GetComponent<Block>().pathValue = 0;
                    blockGrid[r, c].GetComponent<Block>().visited = false;
                }
    }
}
