/*
 * What the pieces on the tower do between the player's moves, and how they leave it. fireActualChain ends each move
 * with the turn of every kind of piece: balloons inflate, chameleon blocks change colour, bomb timers count down,
 * flying voodies fly, block eaters eat a neighbour, clams hide and targets switch. Once the blocks have settled,
 * middleTurnProcess charges the automatic lasers and fires the charged ones, and releaseTrapBallons frees the balloons
 * that got to the top without rising there. A prisoner or a pool-8 ball set free at the bottom, and a balloon set
 * free at the top, leave their cell empty through the release cascades, so the column settles again and the next
 * one can arrive. Sequencers light up one at a time (checkGreen); a manual laser fires once the player has charged
 * it three times. When no move is left near the characters, reconfigureTower shuffles the colours, and
 * killRemainingNPCs ends the characters that still have none.
 * The piece lists (bubbleList, clamList, targetList, secuencerList, laserManualList ...) are filled when the pieces
 * are placed: the blocks that carry them, or for bubbles, flying voodies and block eaters the pieces themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public partial class TowerControll : MonoBehaviour
{
    #region Bubbles

    /// <summary>
    /// Bubbles stay on their cell: a block that lands on a bubble's cell is wrapped by it (Block.forceBlockPosition).
    /// Returns the bubble on cell r, c, or null.
    /// </summary>
    public Transform getBubble(int r, int c)
    {
        if (bubbleList != null)
        {
            foreach (object entry in bubbleList)
            {
                Transform bubble = transformOfEntry(entry);
                if (bubble != null && bubble.GetComponent<Bubble>() != null && bubble.GetComponent<Bubble>().ren == r && bubble.GetComponent<Bubble>().col == c)
                {
                    return bubble;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Pops the bubble on cell r, c, if there is one: it leaves bubbleList and counts for the "bubbles" goal.
    /// </summary>
    public void destroyBubble(int r, int c)
    {
        Transform bubble = getBubble(r, c);
        if (bubble != null)
        {
            bubbleList.Remove(bubble);
            bubbleList.Remove(bubble.gameObject);

            if (GameControll.instance.dataBase.winConditions.ContainsKey("bubbles") && (int)GameControll.instance.dataBase.winConditions["bubbles"] > 0)
            {
                blockGrid[r, c].GetComponent<Block>().spawnUpdateConditionParticle();
            }
            bubble.GetComponent<Bubble>().destroyBubble(blockGrid[r, c].GetComponent<Block>().jumpPoint.position);
        }
    }

    /// <summary>
    /// The tutorial enlarges a block; the bubble on its cell takes the same scale.
    /// </summary>
    public void scaleBubbleTutorial(int r, int c)
    {
        Transform bubble = getBubble(r, c);
        if (bubble != null)
        {
            bubble.localScale = blockGrid[r, c].transform.localScale;
        }
    }

    #endregion

    #region Clams and targets

    /// <summary>
    /// Asks every listed clam to hide again, as hideMole does for moles.
    /// </summary>
    void hideClam()
    {
        if (clamList != null)
        {
            foreach (object entry in new ArrayList(clamList))
            {
                Block clam = blockOfEntry(entry);
                if (clam != null && clam.isClam())
                {
                    clam.winConditionInstance.GetComponent<WinCondition>().hideClam();
                }
                else
                {
                    clamList.Remove(entry);
                }
            }
        }
    }

    /// <summary>
    /// Drops a block from clamList once its clam is down to its last hit, as destroyMole does.
    /// </summary>
    public void destroyClam(GameObject clam)
    {
        if (clamList != null && clamList.Count > 0 && clam.GetComponent<Block>().isClam())
        {
            if (clam.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits < 2)
            {
                removeEntry(clamList, clam);
            }
        }
    }

    /// <summary>
    /// Every listed target makes its switch of the turn.
    /// </summary>
    void switchTarget()
    {
        if (targetList != null)
        {
            foreach (object entry in new ArrayList(targetList))
            {
                Block target = blockOfEntry(entry);
                if (target != null && target.isTarget())
                {
                    target.winConditionInstance.GetComponent<WinCondition>().switchTarget();
                }
                else
                {
                    targetList.Remove(entry);
                }
            }
        }
    }

    /// <summary>
    /// Drops a block from targetList once its target is down to its last hit.
    /// </summary>
    public void destroyTarget(GameObject target)
    {
        if (targetList != null && targetList.Count > 0 && target.GetComponent<Block>().isTarget())
        {
            if (target.GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().hits < 2)
            {
                removeEntry(targetList, target);
            }
        }
    }

    #endregion

    #region Sequencers

    /// <summary>
    /// One sequencer is lit (green, clearable) at a time. With none lit, the next one lights up: the lowest order,
    /// then the lowest row, then the lowest column. Blocks that lost their sequencer leave the list.
    /// </summary>
    public void checkGreen()
    {
        if (secuencerList == null)
        {
            return;
        }

        Block next = null;
        foreach (object entry in new ArrayList(secuencerList))
        {
            Block b = blockOfEntry(entry);
            if (b == null || (!b.isSecuencerRed() && !b.isSecuencerGreen()))
            {
                secuencerList.Remove(entry);
                continue;
            }
            if (b.isSecuencerGreen())
            {
                return;
            }
            if (next == null || comesFirstInSequence(b, next))
            {
                next = b;
            }
        }

        if (next != null)
        {
            next.setSecuencerGreen();
        }
    }

    /// <summary>
    /// Same as checkGreen for the random sequencers, but the one that lights up is drawn at random.
    /// </summary>
    public void checkGreenRandomSecuencer()
    {
        if (randomSecuencerList == null)
        {
            return;
        }

        ArrayList reds = new ArrayList();
        foreach (object entry in new ArrayList(randomSecuencerList))
        {
            Block b = blockOfEntry(entry);
            if (b == null || (!b.isRandomSecuencerRed() && !b.isRandomSecuencerGreen()))
            {
                randomSecuencerList.Remove(entry);
                continue;
            }
            if (b.isRandomSecuencerGreen())
            {
                return;
            }
            reds.Add(b);
        }

        if (reds.Count > 0)
        {
            (reds[Random.Range(0, reds.Count)] as Block).setRandomSecuencerGreen();
        }
    }

    /// <summary>
    /// A lit sequencer in the chain leaves the list and the next one lights up.
    /// </summary>
    public void destroySecuencer(GameObject secuencer)
    {
        if (secuencerList != null && secuencerList.Count > 0 && secuencer.GetComponent<Block>().isSecuencerGreen())
        {
            if (removeEntry(secuencerList, secuencer))
            {
                checkGreen();
            }
        }
    }

    public void destroyRandomSecuencer(GameObject secuencer)
    {
        if (randomSecuencerList != null && randomSecuencerList.Count > 0 && secuencer.GetComponent<Block>().isRandomSecuencerGreen())
        {
            if (removeEntry(randomSecuencerList, secuencer))
            {
                checkGreenRandomSecuencer();
            }
        }
    }

    private bool comesFirstInSequence(Block a, Block b)
    {
        int orderA = a.winConditionInstance.GetComponent<WinCondition>().order;
        int orderB = b.winConditionInstance.GetComponent<WinCondition>().order;
        if (orderA != orderB)
        {
            return orderA < orderB;
        }
        if (a.ren != b.ren)
        {
            return a.ren < b.ren;
        }
        return a.col < b.col;
    }

    #endregion

    #region Matchers

    /// <summary>
    /// True when at least two matchers are on the tower and all show the same picture. Blocks that lost their
    /// matcher leave matcherList.
    /// </summary>
    public bool checkMatch()
    {
        if (matcherList == null)
        {
            return false;
        }

        int picture = -1;
        int count = 0;
        bool same = true;
        foreach (object entry in new ArrayList(matcherList))
        {
            Block b = blockOfEntry(entry);
            if (b == null || !b.isMatcher())
            {
                matcherList.Remove(entry);
                continue;
            }
            int match = b.winConditionInstance.GetComponent<WinCondition>().getMatch();
            if (count > 0 && match != picture)
            {
                same = false;
            }
            picture = match;
            count++;
        }
        return count >= 2 && same;
    }

    #endregion

    #region Lasers

    /// <summary>
    /// Fires every manual laser the player has charged laserManualTimeLimit times: its beam adds its row (or column)
    /// to the selection that the next fireActualChain clears, it counts for the "laserManuals" goal and starts
    /// charging again.
    /// </summary>
    public void fireManualLasers()
    {
        if (laserManualList == null)
        {
            return;
        }
        if (selectedBlocks == null)
        {
            selectedBlocks = new ArrayList();
        }

        foreach (object entry in new ArrayList(laserManualList))
        {
            Block b = blockOfEntry(entry);
            if (b == null || !b.isLaserManual())
            {
                laserManualList.Remove(entry);
                continue;
            }
            WinCondition laser = b.winConditionInstance.GetComponent<WinCondition>();
            if (!b.isBussyFalling && laser.timerCounter >= laserManualTimeLimit)
            {
                laser.fireLaser();
                if (GameControll.instance.dataBase.updateWinCondition("laserManuals", 1))
                {
                    b.spawnUpdateConditionParticle();
                }
                fireLaserBeam(b, laser.directionIsH ? 52 : 62);
            }
        }
    }

    /// <summary>
    /// fireManualLasers for the power-ups: the blocks the beams add are marked safe, as the power-ups mark their own
    /// target, so a pool-8 ball hit by them costs nothing.
    /// </summary>
    public void safeFireManualLasers()
    {
        if (selectedBlocks == null)
        {
            selectedBlocks = new ArrayList();
        }
        int before = selectedBlocks.Count;
        fireManualLasers();
        for (int i = before; i < selectedBlocks.Count; i++)
        {
            (selectedBlocks[i] as GameObject).GetComponent<Block>().setSafeAction();
        }
    }

    /// <summary>
    /// Runs when the blocks of a move have settled. Every automatic laser charges one step (the charge and the beep
    /// show the countdown) and the ones charged laserAutoTimeLimit times fire their row or column. The shot clears
    /// like a move that costs no move and skips the turn of the pieces (isLaserReady); the settling that follows it is
    /// not a turn (comeFromAutoLaserTurn).
    /// </summary>
    private IEnumerator middleTurnProcess()
    {
        if (comeFromAutoLaserTurn)
        {
            comeFromAutoLaserTurn = false;
            yield break;
        }
        if (endSecuence || GameControll.instance.stop || laserAutoList == null || laserAutoList.Count == 0)
        {
            yield break;
        }

        ArrayList charged = new ArrayList();
        foreach (object entry in new ArrayList(laserAutoList))
        {
            Block b = blockOfEntry(entry);
            if (b == null || !b.isLaserAuto())
            {
                laserAutoList.Remove(entry);
                continue;
            }
            if (b.isBussyFalling)
            {
                continue;
            }
            WinCondition laser = b.winConditionInstance.GetComponent<WinCondition>();
            laser.laserCharge(1);
            if (laser.timerCounter >= laserAutoTimeLimit)
            {
                charged.Add(b);
            }
        }

        if (charged.Count == 0)
        {
            yield break;
        }

        isLaserReady = true;
        if (selectedBlocks == null)
        {
            selectedBlocks = new ArrayList();
        }
        resetSelection();
        resetVisits(ren);
        int coolDownBlocks = 3;
        foreach (Block b in charged)
        {
            WinCondition laser = b.winConditionInstance.GetComponent<WinCondition>();
            laser.fireLaser();
            fireLaserBeam(b, laser.directionIsH ? 51 : 61);
            if (!laser.directionIsH)
            {
                coolDownBlocks = ren;
            }
        }

        comeFromAutoLaserTurn = true;
        StartCoroutine(touchCoolDownCoroutine(coolDownBlocks));
        GameControll.instance.dataBase.updateLooseCondition("moves", -1);
        fireActualChain();
        resetSelection();
        isLaserReady = false;
    }

    /// <summary>
    /// Shoots the beam of the laser on block b (forceFirePowerUp 51/61 automatic, 52/62 manual, horizontal or
    /// vertical). The shot gives the block its colour back, so the laser's colour is put back after it; the beam also
    /// charges the laser itself (isValidForPU), so the laser starts charging again after the shot.
    /// </summary>
    private void fireLaserBeam(Block b, int beamType)
    {
        int laserColor = b.color;
        forceFirePowerUp(b.ren, b.col, beamType, b.originalColor);
        b.color = laserColor;
        b.winConditionInstance.GetComponent<WinCondition>().laserReset();
    }

    #endregion

    #region Balloons

    /// <summary>
    /// Balloons that are not full yet inflate, with their sound and effect.
    /// </summary>
    public void inflateBallon()
    {
        bool inflated = false;
        for (int r = 0; r < ren - 1; r++)
        {
            for (int c = 0; c < col; c++)
            {
                Block b = blockAt(r, c);
                if (b != null && b.isBallon() && !b.isBussyFalling && needsInflating(b))
                {
                    b.winConditionInstance.GetComponent<WinCondition>().inflateBallon();
                    Instantiate(GameControll.instance.vfxControll.particleOnBallonInflate, b.jumpPoint.position, Quaternion.identity);
                    inflated = true;
                }
            }
        }
        if (inflated)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.ballonInflate, GameControll.instance.soundControll.transform.position);
        }
    }

    public void inflateVoodieBallon()
    {
        bool inflated = false;
        for (int r = 0; r < ren - 1; r++)
        {
            for (int c = 0; c < col; c++)
            {
                Block b = blockAt(r, c);
                if (b != null && b.isVoodieBallon() && !b.isBussyFalling && needsInflating(b))
                {
                    b.winConditionInstance.GetComponent<WinCondition>().inflateVoodieBallon();
                    Instantiate(GameControll.instance.vfxControll.particleOnBallonInflate, b.jumpPoint.position, Quaternion.identity);
                    inflated = true;
                }
            }
        }
        if (inflated)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.ballonInflate, GameControll.instance.soundControll.transform.position);
        }
    }

    private bool needsInflating(Block b)
    {
        Transform model = b.winConditionInstance.GetComponent<WinCondition>().model;
        return model != null && model.localScale.x < 0.85f;
    }

    /// <summary>
    /// Balloons are set free when they rise to the top rows (Block.getUp). The ones that got there another way
    /// (placed there, or carried up by the column) are trapped; once the blocks have settled they are set free the
    /// same way.
    /// </summary>
    public void releaseTrapBallons()
    {
        if (trapBalloons == null)
        {
            trapBalloons = new ArrayList();
        }
        if (endSecuence || blockGrid == null)
        {
            return;
        }

        for (int r = ren - 2; r < ren; r++)
        {
            for (int c = 0; c < col; c++)
            {
                Block b = blockAt(r, c);
                if (b != null && !b.isBussyFalling && b.rowsToGetDown == 0 && (b.isBallon() || b.isVoodieBallon()) && !trapBalloons.Contains(b))
                {
                    trapBalloons.Add(b);
                }
            }
        }

        foreach (Block b in trapBalloons)
        {
            if (b.isBallon())
            {
                b.releaseBallon(getRen() - 2);
            }
            else if (b.isVoodieBallon())
            {
                b.releaseVoodieBallon(getRen() - 2);
            }
        }
        trapBalloons.Clear();
    }

    #endregion

    #region Release cascades

    /// <summary>
    /// A rescued prisoner leaves its cell at the bottom empty: the freed block opens and detaches, so the column
    /// drops a row and a prisoner above may land on the bottom row and be rescued in turn.
    /// </summary>
    public void releasereleasePrisonerCascade(int r, int c)
    {
        emptyReleasedCell(r, c);
    }

    /// <summary>
    /// Same as the prisoner cascade, for a pool-8 ball set free at the bottom.
    /// </summary>
    public void releasereleasePool8Cascade(int r, int c)
    {
        emptyReleasedCell(r, c);
    }

    /// <summary>
    /// A balloon that flew away leaves its cell at the top empty, and the column settles.
    /// </summary>
    public void releasereleaseBallonCascade(int r, int c)
    {
        emptyReleasedCell(r, c);
    }

    public void releasereleaseVoodieBallonCascade(int r, int c)
    {
        emptyReleasedCell(r, c);
    }

    /// <summary>
    /// Opens the block on cell r, c once it carries nothing any more; in the modes where blocks detach it then falls
    /// and the column above it settles (Block.onDetach).
    /// </summary>
    private void emptyReleasedCell(int r, int c)
    {
        if (endSecuence || r < 0 || r >= ren || c < 0 || c >= col)
        {
            return;
        }
        Block b = blockAt(r, c);
        if (b != null && !b.open && !b.staticBlock && !b.isBussyFalling && !b.isDetached && b.winConditionInstance == null && b.powerUpInstance == null)
        {
            b.OpenCloseDelayed(1, 1);
        }
    }

    #endregion

    #region Chameleons and bombs

    /// <summary>
    /// Every chameleon block takes another colour.
    /// </summary>
    public void changeChameleonsColor()
    {
        bool changed = false;
        for (int r = 0; r < ren - 1; r++)
        {
            for (int c = 0; c < col; c++)
            {
                Block b = blockAt(r, c);
                if (b != null && b.winConditionInstance != null && b.winConditionInstance.GetComponent<WinCondition>().isBChameleon() && !b.isBussyFalling && !b.alreadySelected)
                {
                    b.swapMaterial();
                    changed = true;
                }
            }
        }
        if (changed)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.bchameleonSwap, GameControll.instance.soundControll.transform.position);
        }
    }

    /// <summary>
    /// Every bomb timer counts down one. Bombs with 3 or fewer moves left shake and sound the alarm; a bomb whose
    /// timer runs out explodes and loses the "bbombs" lose condition.
    /// </summary>
    public void reduceBBombsTimer()
    {
        bool tick = false;
        bool alarm = false;
        for (int r = 0; r < ren - 1; r++)
        {
            for (int c = 0; c < col; c++)
            {
                Block b = blockAt(r, c);
                if (b == null || b.winConditionInstance == null || !b.winConditionInstance.GetComponent<WinCondition>().isBBomb())
                {
                    continue;
                }
                WinCondition bomb = b.winConditionInstance.GetComponent<WinCondition>();
                if (bomb.timerCounter <= 0)
                {
                    continue;
                }

                tick = true;
                if (bomb.updateTimer(-1))
                {
                    if (bomb.timerCounter <= 3)
                    {
                        bomb.startShake();
                        alarm = true;
                    }
                }
                else
                {
                    b.explode();
                    GameControll.instance.dataBase.updateLooseCondition("bbombs", 1);
                }
            }
        }
        if (alarm)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.bbombAlarm, GameControll.instance.soundControll.transform.position);
        }
        else if (tick)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.bbombTick, GameControll.instance.soundControll.transform.position);
        }
    }

    #endregion

    #region Flying voodies

    /// <summary>
    /// True when a flying voodie other than this one is on cell r, c.
    /// </summary>
    public bool flyingVoodieIn(int r, int c, Transform voodie)
    {
        if (flyingVoodieList != null)
        {
            foreach (object entry in flyingVoodieList)
            {
                Transform other = transformOfEntry(entry);
                if (other != null && other != voodie && other.GetComponent<FliyingNPC>() != null && other.GetComponent<FliyingNPC>().ren == r && other.GetComponent<FliyingNPC>().col == c)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void removeFlyingVoodie(Transform voodie)
    {
        if (flyingVoodieList != null)
        {
            removeEntry(flyingVoodieList, voodie.gameObject);
        }
    }

    /// <summary>
    /// Every flying voodie makes its move of the turn: it flies to another block or drops a piece where it is.
    /// </summary>
    public void flyingVoodiesFly()
    {
        if (flyingVoodieList != null)
        {
            foreach (object entry in new ArrayList(flyingVoodieList))
            {
                Transform voodie = transformOfEntry(entry);
                if (voodie != null && voodie.GetComponent<FliyingNPC>() != null)
                {
                    voodie.GetComponent<FliyingNPC>().flyToRandBlock();
                }
                else
                {
                    flyingVoodieList.Remove(entry);
                }
            }
        }
    }

    #endregion

    #region Block eaters

    /// <summary>
    /// Every block eater eats a neighbour it can eat (blockToEat, isValidFood): the eaten block becomes part of its
    /// body (a static cell), the head crawls onto it and leaves a body piece on the cell it came from. An eater with
    /// nothing to eat only turns.
    /// </summary>
    public void blockEaterEat()
    {
        if (blockEaterList == null)
        {
            return;
        }

        foreach (object entry in new ArrayList(blockEaterList))
        {
            BlockEater eater = headOfEntry(entry);
            if (eater == null)
            {
                blockEaterList.Remove(entry);
                continue;
            }

            Block food = blockToEat(eater.transform);
            if (food != null && isValidFood(food))
            {
                eatBlock(eater, food);

                //a list that keeps the eater's block follows the head to its new block
                Transform t = transformOfEntry(entry);
                if (t.GetComponent<Block>() != null)
                {
                    blockEaterList[blockEaterList.IndexOf(entry)] = (entry is GameObject) ? (object)food.gameObject : food.transform;
                }
            }
        }
    }

    /// <summary>
    /// The head of a block eater list entry: the eater itself, or the head on the listed block.
    /// </summary>
    private BlockEater headOfEntry(object entry)
    {
        Transform t = transformOfEntry(entry);
        if (t == null)
        {
            return null;
        }
        if (t.GetComponent<BlockEater>() != null)
        {
            return t.GetComponent<BlockEater>().isHead ? t.GetComponent<BlockEater>() : null;
        }
        foreach (BlockEater eater in t.GetComponentsInChildren<BlockEater>())
        {
            if (eater.isHead)
            {
                return eater;
            }
        }
        return null;
    }

    private void eatBlock(BlockEater eater, Block food)
    {
        Transform head = eater.transform;
        Block from = head.GetComponentInParent<Block>();
        if (from == null)
        {
            from = blockGrid[eater.ren, eater.col].GetComponent<Block>();
        }

        //body piece on the cell the head leaves: 1 straight, 2 and 3 the turns, 4 the tail
        Transform bodyPrefab;
        switch (eater.chooseNextPiece())
        {
            case 2: bodyPrefab = blockEaterPrefabBodyB; break;
            case 3: bodyPrefab = blockEaterPrefabBodyC; break;
            case 4: bodyPrefab = blockEaterPrefabBodyD; break;
            default: bodyPrefab = blockEaterPrefabBodyA; break;
        }
        if (bodyPrefab != null)
        {
            Transform body = Instantiate(bodyPrefab, head.position, head.rotation);
            body.parent = from.transform;
            BlockEater bodyEater = body.GetComponent<BlockEater>();
            if (bodyEater != null)
            {
                bodyEater.isHead = false;
                bodyEater.ren = eater.ren;
                bodyEater.col = eater.col;
                if (bodyEater.model != null)
                {
                    bodyEater.changedirection(eater.dir);
                }
            }
            if (blockEaterBodyList == null)
            {
                blockEaterBodyList = new ArrayList();
            }
            blockEaterBodyList.Add(body);
        }

        //the head keeps its place on the block it moves to
        Vector3 localPosition = from.transform.InverseTransformPoint(head.position);
        Quaternion localRotation = Quaternion.Inverse(from.transform.rotation) * head.rotation;

        food.spawnEatParticles();
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.snakeEatBlock, GameControll.instance.soundControll.transform.position);
        food.setStatic(false, false, true);

        head.parent = food.transform;
        head.DOMove(food.transform.TransformPoint(localPosition), 0.3f);
        head.DORotate((food.transform.rotation * localRotation).eulerAngles, 0.3f);
        eater.ren = food.ren;
        eater.col = food.col;
    }

    #endregion

    #region Characters

    /// <summary>
    /// Kills every character still on the tower.
    /// </summary>
    public void killRemainingNPCs()
    {
        if (NpcChars == null)
        {
            return;
        }
        Transform[] remaining = (Transform[])NpcChars.Clone();
        for (int i = 0; i < remaining.Length; i++)
        {
            if (remaining[i] != null)
            {
                remaining[i].GetComponent<NPC>().killNPC();
            }
        }
    }

    /// <summary>
    /// With no three blocks to clear near any character, the colours of the plain blocks are shuffled among them,
    /// so the count of each colour stays the same.
    /// </summary>
    public void reconfigureTower()
    {
        List<Block> plainBlocks = new List<Block>();
        List<int> colors = new List<int>();
        for (int r = 0; r < ren - 1; r++)
        {
            for (int c = 0; c < col; c++)
            {
                Block b = blockAt(r, c);
                if (b != null && b.winConditionInstance == null && b.powerUpInstance == null && !b.staticBlock && !b.isBussyFalling && !b.open && b.color >= 0 && b.color < avalibleMaterials)
                {
                    plainBlocks.Add(b);
                    colors.Add(b.color);
                }
            }
        }

        for (int i = colors.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int aux = colors[i];
            colors[i] = colors[j];
            colors[j] = aux;
        }

        for (int i = 0; i < plainBlocks.Count; i++)
        {
            if (plainBlocks[i].color != colors[i])
            {
                plainBlocks[i].setMaterial(colors[i]);
                plainBlocks[i].punchBlockScale();
            }
        }

        if (plainBlocks.Count > 0)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound, GameControll.instance.soundControll.transform.position);
            startDecalReplasement();
        }
    }

    #endregion

    /// <summary>
    /// Mirror of minimunBlockCombinationLeft: the same patterns with the columns to the right of c (and the one
    /// pattern of the second group that reaches right reaches left).
    /// </summary>
    public GameObject[] minimunBlockCombinationRight(int r, int c, bool justJump)
    {
        GameObject[] solution = new GameObject[3];
        if (!blockGrid[r, c].GetComponent<Block>().open && !justJump && !blockGrid[r, c].GetComponent<Block>().staticBlock)
        {
            solution[0] = blockGrid[r, c];

            for (int i = 1; i < 7; i++)
            {
                if (i == 1
                    && !blockGrid[r, rightBlock(c)].GetComponent<Block>().open
                    && !blockGrid[upBlock(r), rightBlock(c)].GetComponent<Block>().open
                    && r < ren - 2 && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[r, rightBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[upBlock(r), rightBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[r, rightBlock(c)];
                    solution[2] = blockGrid[upBlock(r), rightBlock(c)];
                    return solution;
                }

                if (i == 2
                    && !blockGrid[r, rightBlock(c)].GetComponent<Block>().open
                    && !blockGrid[r, rightBlock(rightBlock(c))].GetComponent<Block>().open
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[r, rightBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[r, rightBlock(rightBlock(c))].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[r, rightBlock(c)];
                    solution[2] = blockGrid[r, rightBlock(rightBlock(c))];
                    return solution;
                }

                if (i == 3
                    && !blockGrid[r, rightBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().open
                    && r > 0
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[r, rightBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[r, rightBlock(c)];
                    solution[2] = blockGrid[downBlock(r), rightBlock(c)];
                    return solution;
                }

                if (i == 4
                    && !blockGrid[downBlock(r), c].GetComponent<Block>().open
                    && !blockGrid[r, rightBlock(c)].GetComponent<Block>().open
                    && r > 0
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[downBlock(r), c].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[r, rightBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), c];
                    solution[2] = blockGrid[r, rightBlock(c)];
                    return solution;
                }

                if (i == 5
                    && !blockGrid[downBlock(r), c].GetComponent<Block>().open
                    && !blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().open
                    && r > 0
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[downBlock(r), c].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color
                    && blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().color == blockGrid[r, c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), c];
                    solution[2] = blockGrid[downBlock(r), rightBlock(c)];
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

        if (!blockGrid[downBlock(r), c].GetComponent<Block>().open && !blockGrid[downBlock(r), c].GetComponent<Block>().staticBlock)
        {
            solution[0] = blockGrid[downBlock(r), c];
            for (int i = 1; i < 8; i++)
            {
                if (i == 1
                    && !blockGrid[r, rightBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().open
                    && r > 0
                    && !blockGrid[upBlock(r), c].GetComponent<Block>().open
                    && blockGrid[r, rightBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[r, rightBlock(c)];
                    solution[2] = blockGrid[downBlock(r), rightBlock(c)];
                    return solution;
                }

                if (i == 2
                    && !blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(r), rightBlock(rightBlock(c))].GetComponent<Block>().open
                    && r > 0
                    && blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(r), rightBlock(rightBlock(c))].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), rightBlock(c)];
                    solution[2] = blockGrid[downBlock(r), rightBlock(rightBlock(c))];
                    return solution;
                }

                if (i == 3
                    && !blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(downBlock(r)), rightBlock(c)].GetComponent<Block>().open
                    && r > 1
                    && blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(downBlock(r)), rightBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), rightBlock(c)];
                    solution[2] = blockGrid[downBlock(downBlock(r)), rightBlock(c)];
                    return solution;
                }

                if (i == 4
                    && !blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().open
                    && !blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().open
                    && r > 1
                    && blockGrid[downBlock(r), rightBlock(c)].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color
                    && blockGrid[downBlock(downBlock(r)), c].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
                {
                    solution[1] = blockGrid[downBlock(r), rightBlock(c)];
                    solution[2] = blockGrid[downBlock(downBlock(r)), c];
                    return solution;
                }

                if (i == 5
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

                if (i == 6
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
        return null;
    }

    #region List helpers

    private Block blockAt(int r, int c)
    {
        if (blockGrid == null || blockGrid[r, c] == null)
        {
            return null;
        }
        return blockGrid[r, c].GetComponent<Block>();
    }

    /// <summary>
    /// Block of a piece list entry: the block object itself, or the block a piece sits on. Null for an entry that
    /// was destroyed.
    /// </summary>
    private Block blockOfEntry(object entry)
    {
        Transform t = transformOfEntry(entry);
        if (t == null)
        {
            return null;
        }
        Block b = t.GetComponent<Block>();
        if (b == null)
        {
            b = t.GetComponentInParent<Block>();
        }
        return b;
    }

    private Transform transformOfEntry(object entry)
    {
        GameObject go = entry as GameObject;
        if (go != null)
        {
            return go.transform;
        }
        Component component = entry as Component;
        if (component != null)
        {
            return component.transform;
        }
        return null;
    }

    /// <summary>
    /// Removes the object from the list, whether the list keeps it as a GameObject or as its Transform, and for a
    /// block also the pieces listed in its place.
    /// </summary>
    private bool removeEntry(ArrayList list, GameObject obj)
    {
        bool removed = false;
        foreach (object entry in new ArrayList(list))
        {
            Transform t = transformOfEntry(entry);
            bool isObj = t != null && t.gameObject == obj;
            bool isPieceOnObj = t != null && !isObj && obj.GetComponent<Block>() != null && blockOfEntry(entry) == obj.GetComponent<Block>();
            if (isObj || isPieceOnObj)
            {
                list.Remove(entry);
                removed = true;
            }
        }
        return removed;
    }

    #endregion
}
