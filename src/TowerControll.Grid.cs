/*
 * Keeps a ring-shaped grid of blocks, ren rows by col columns, where columns wrap from the last to
 * 0. npcPathCoroutine guides each NPC in turn: it picks a high open block, floods from the block
 * above it through the cells that NPC's type may stand on until it reaches the NPC, writing
 * pathValue numbers that drop by one per step, then patchPath extends the goal sideways.
 * detachColumn settles a column after blocks leave it and refills it from above. The visited flags
 * on blocks are shared by every search, and index 0 of initialBlockList is an empty marker that
 * spawns never take.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class TowerControll : MonoBehaviour
{
    /// <summary>
    /// For each NPC before index actual, marks the last block of its path as visited, or the block
    /// it stands on when it has no path. The next NPC's search then neither ends on nor passes
    /// through those blocks. Null slots are skipped, and actual 0 marks nothing.
    /// </summary>
    private void markNpcsPosition(int actual)
    {
        for (int i = 0; i < actual; i++)
        {
            if (NpcChars[i] != null)
            {
                if (NpcChars[i].GetComponent<NPC>().getFinalPathElementPos() != null)
                {
                    NpcChars[i].GetComponent<NPC>().getFinalPathElementPos().visited = true;
                }
                else
                {
                    blockGrid[NpcChars[i].GetComponent<NPC>().ren, NpcChars[i].GetComponent<NPC>().col].GetComponent<Block>().visited = true;
                }
            }
        }
    }

    /// <summary>
    /// Starts 0.1 seconds after it is launched. Each NPC not yet at the top is searched for in
    /// turn, with the path reset and the blocks of earlier NPCs marked first, so NPC 2 cannot take
    /// blocks held by NPCs 0 and 1.
    /// </summary>
    private IEnumerator npcPathCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        // While touchCoolDown is false nothing is searched; the else branch starts a fresh run,
        // which waits another 0.1 seconds before it checks again.
        if (touchCoolDown)
        {
            Vector2 top;
            bool findNpc = false;
            resetPath();

            for (int i = 0; i < NpcChars.Length; i++)
            {
                resetPath();
                markNpcsPosition(i);

                npcChar = NpcChars[i];

                findNpc = false;
                if (npcChar != null && !npcChar.GetComponent<NPC>().reachTopFlag)
                {
                    // 'c' stays unless the flood or directionForNpcOnTop sets 'r' or 'l';
                    // patchPath extends to the right for anything but 'r'.
                    dir = 'c';
                    // Tries goals from the top down: each pass takes the next unvisited candidate.
                    // The loop ends once the NPC is reached or the candidate lookup answers row 0,
                    // which is also its answer when no candidate is left.
                    do
                    {
                        top = npcLookForNonVisitHigerOpenBlock();
                        // The flood starts on the block above the candidate with value ren * col,
                        // so with 8 rows and 12 columns it writes 96 there, 95 on the next block,
                        // and so on down to the NPC.
                        findNpc = lookPathGoalToNpc((int)top.x + 1, (int)top.y, ren * col, npcChar.GetComponent<NPC>().typeNpc);
                        if (findNpc)
                        {

                            // An NPC one row above lastSelectionHigerRenglon gets its direction
                            // from the column comparison instead of from the flood.
                            if (npcChar.GetComponent<NPC>().ren == lastSelectionHigerRenglon + 1)
                            {
                                dir = directionForNpcOnTop(npcChar.GetComponent<NPC>().col);
                            }
                            // resetVisits runs from two rows above the candidate, and the earlier
                            // NPCs are marked again, before patchPath tests visited flags along
                            // the goal row.
                            resetVisits((int)top.x + 2);
                            markNpcsPosition(i);
                            patchPath((int)top.x + 1, (int)top.y);
                        }
                    } while (top.x != 0 && !findNpc);
                    // Runs after the loop whether or not the NPC was reached.
                    npcFollowPath();
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            base.StartCoroutine(npcPathCoroutine());
        }
    }

    /// <summary>
    /// Scans rows from ren - 2 down to just above killBoxRow, columns left to right. It returns, as
    /// (row, column), the first block that is open, unvisited and has a block above that is not
    /// open. That block is marked visited so the next call skips it. Row ren - 1 is never a
    /// candidate because the test reads the row above. With nothing found it returns (0, 0).
    /// </summary>
    private Vector2 npcLookForNonVisitHigerOpenBlock()
    {
        Vector2 highOpenBlock = new Vector2(0, 0);

        for (int i = ren - 2; i >= 0 && i > GameControll.instance.cameraControll.killBoxRow; i--)
        {
            for (int j = 0; j < col; j++)
            {
                if (blockGrid[i, j].GetComponent<Block>().open)
                {
                    if (!blockGrid[i, j].GetComponent<Block>().visited)
                    {
                        if (!blockGrid[i + 1, j].GetComponent<Block>().open)
                        {
                            blockGrid[i, j].GetComponent<Block>().visited = true;
                            highOpenBlock.x = i;
                            highOpenBlock.y = j;
                            return highOpenBlock;
                        }
                    }
                }
            }
        }
        return highOpenBlock;
    }

    /// <summary>
    /// Walks left and then right from column c along row r over blocks that are open, unvisited and
    /// have a block above that is not open, each walk capped at col steps. It returns the middle of
    /// the run and marks it visited. For countLeft 1 and countRight 2 the run is four blocks wide,
    /// and the column passed to mapColumn is c + 1.
    /// </summary>
    private Vector2 processMiddleColumnNonVisited(int r, int c)
    {
        int rightCol = leftBlock(c);
        int leftCol = rightBlock(c);
        int countLeft = 0;
        int countRight = 0;

        while (blockGrid[r, rightCol].GetComponent<Block>().open
            && !blockGrid[r, rightCol].GetComponent<Block>().visited &&
            !blockGrid[r + 1, rightCol].GetComponent<Block>().open && countLeft < col)
        {
            countLeft++;
            rightCol = leftBlock(rightCol);
        }

        while (blockGrid[r, leftCol].GetComponent<Block>().open
            && !blockGrid[r, leftCol].GetComponent<Block>().visited &&
            !blockGrid[r + 1, leftCol].GetComponent<Block>().open && countRight < col)
        {
            countRight++;
            leftCol = rightBlock(leftCol);
        }

        Vector2 middleColumn = new Vector2();
        middleColumn.x = r;
        middleColumn.y = mapColumn(c - countLeft + (1 + countLeft + countRight) / 2);
        blockGrid[(int)middleColumn.x, (int)middleColumn.y].GetComponent<Block>().visited = true;

        return middleColumn;
    }

    /// <summary>
    /// Extends the path from (x, y) sideways while the next block on row x is not visited, not
    /// open, has an open block below it and no NPC on that lower block. Each step gets a pathValue
    /// one higher. With dir 'r' it goes left, otherwise right; columns wrap, so only those
    /// conditions stop it.
    /// </summary>
    public void patchPath(int x, int y)
    {
        int value = blockGrid[x, y].GetComponent<Block>().pathValue;
        if (dir == 'r')
        {
            while (!blockGrid[x, leftBlock(y)].GetComponent<Block>().visited
                  && !blockGrid[x, leftBlock(y)].GetComponent<Block>().open
                  && blockGrid[downBlock(x), leftBlock(y)].GetComponent<Block>().open
                  && !isThereAnyNPC(downBlock(x), leftBlock(y)))
            {
                value++;
                blockGrid[x, leftBlock(y)].GetComponent<Block>().pathValue = value;
                y = leftBlock(y);
            }
        }
        else
        {
            while (!blockGrid[x, rightBlock(y)].GetComponent<Block>().visited
            && !blockGrid[x, rightBlock(y)].GetComponent<Block>().open
            && blockGrid[downBlock(x), rightBlock(y)].GetComponent<Block>().open
            && !isThereAnyNPC(downBlock(x), rightBlock(y)))
            {
                value++;
                blockGrid[x, rightBlock(y)].GetComponent<Block>().pathValue = value;
                y = rightBlock(y);
            }
        }
    }

    /// <summary>
    /// Compares the direct gap between npcCol and lastSelectionHigerColumn with the gap around the
    /// ring, which is col minus the direct gap. For a lower npcCol it answers 'r' when the direct
    /// gap is not shorter and 'l' otherwise; from that column upward the letters swap. With 12
    /// columns, column 8 and npcCol 2, the gaps are 6 and 6, giving 'r'; with npcCol 5 they are 3
    /// and 9, giving 'l'.
    /// </summary>
    public char directionForNpcOnTop(int npcCol)
    {
        int distanceLeft;
        int distanceRight;
        int distanceTop;
        if (npcCol < lastSelectionHigerColumn)
        {

            distanceLeft = lastSelectionHigerColumn - npcCol;
            distanceRight = npcCol;
            distanceTop = col - lastSelectionHigerColumn;

            if (distanceLeft >= (distanceRight + distanceTop))
            {
                return 'r';
            }
            else
            {
                return 'l';
            }
        }
        else
        {

            distanceLeft = npcCol - lastSelectionHigerColumn;
            distanceRight = lastSelectionHigerColumn;
            distanceTop = col - npcCol;

            if (distanceLeft >= (distanceRight + distanceTop))
            {
                return 'l';
            }
            else
            {
                return 'r';
            }
        }
    }

    /// <summary>
    /// Writes val and a visit only on a block that is not open, and returns val unchanged either
    /// way.
    /// </summary>
    private int lookPathPlayerToGoal(int r, int c, int val)
    {
        if (!blockGrid[r, c].GetComponent<Block>().open)
        {
            blockGrid[r, c].GetComponent<Block>().pathValue = val;
            blockGrid[r, c].GetComponent<Block>().visited = true;
        }
        return val;
    }

    /// <summary>
    /// Depth-first flood from (r, c) toward the NPC in npcChar. A block is entered when it is valid
    /// for npcT or holds that NPC, and it receives val and a visit before the neighbours are tried
    /// in the order up, down, right, left, each with val - 1. The first branch that reaches the NPC
    /// ends the search.
    /// </summary>
    private bool lookPathGoalToNpc(int r, int c, int val, NPC.npcType npcT)
    {
        bool find = false;
        // The NPC's own block counts whatever its state, so the flood can end there even when that
        // block is open or already visited.
        bool npcAtr = isThereAnNPC(r, c, npcT);
        if (isValidBlock(r, c, npcT) || npcAtr)
        {
            blockGrid[r, c].GetComponent<Block>().pathValue = val;
            blockGrid[r, c].GetComponent<Block>().visited = true;
            if (npcAtr)
            {
                return true;
            }
            else
            {
                if (!find)
                {
                    find = find || lookPathGoalToNpc(r + 1, c, val - 1, npcT);
                }
                if (!find)
                {
                    find = find || lookPathGoalToNpc(r - 1, c, val - 1, npcT);
                }
                if (!find)
                {
                    find = find || lookPathGoalToNpc(r, rightBlock(c), val - 1, npcT);
                    // As the recursion unwinds, each level that went right writes 'r' and each
                    // that went left writes 'l'. dir therefore ends as the sideways step nearest
                    // the starting block; steps up or down leave it alone.
                    if (find)
                    {
                        dir = 'r';
                    }
                }
                if (!find)
                {
                    find = find || lookPathGoalToNpc(r, leftBlock(c), val - 1, npcT);
                    if (find)
                    {
                        dir = 'l';
                    }
                }
                return find;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Deselects every block of the current selection, replaces the list with an empty one, and
    /// sets the audio scale back to index 0 with increment 1.
    /// </summary>
    public void resetSelection()
    {
        lastSelectedBlock = null;

        foreach (GameObject point in this.selectedBlocks)
        {
            point.GetComponent<Block>().deselectBlock();
        }

        this.selectedBlocks = new ArrayList();
        audioScaleIndex = 0;
        audioScaleIncrement = 1;
    }

    /// <summary>
    /// True when any block from row r up to the top of column c is detached or open; rows below r
    /// are not looked at.
    /// </summary>
    public bool isPlayOnThisColumn(int r, int c)
    {
        for (int i = r; i < ren; i++)
        {
            if (blockGrid[i, c].GetComponent<Block>().isDetached || blockGrid[i, c].GetComponent<Block>().open)
            {
                return true;
            }
        }
        return false;
    }

    public bool isDetachOnThisColumn(int c)
    {
        for (int i = 0; i < ren; i++)
        {
            if (blockGrid[i, c].GetComponent<Block>().isDetached)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Lets column colD settle. Each row gets a code: 0 empty (missing, falling or detached), 2
    /// static, 3 win condition with gravity off, 4 balloon win condition, 1 any other block. Solid
    /// blocks fall, balloons rise, and new blocks then fill the empty rows from the top. columnInfo
    /// is updated as each block moves, so later blocks see the rows already taken.
    /// </summary>
    public void detachColumn(int renD, int colD, int extraDisplacement)
    {

        int[] columnInfo = new int[ren];
        int displacement = 0;
        int staticBlockCount = 0;
        bool moveBallonUp = false;

        for (int i = 0; i < ren; i++)
        {
            //Empty Block
            if (blockGrid[i, colD] == null || blockGrid[i, colD].GetComponent<Block>().isBussyFalling || blockGrid[i, colD].GetComponent<Block>().isDetached)
            {
                if (blockGrid[i, colD] != null)
                {
                    // A block found here is flagged as falling as well, the same flag that makes
                    // clearBlockPosition's marker count as empty.
                    blockGrid[i, colD].GetComponent<Block>().isBussyFalling = true;
                }
                columnInfo[i] = 0;
            }
            //staticBlock
            else if (blockGrid[i, colD] != null && blockGrid[i, colD].GetComponent<Block>().staticBlock)
            {
                columnInfo[i] = 2;
                staticBlockCount++;
            }
            //gravity off winCondition
            else if (blockGrid[i, colD].GetComponent<Block>().winConditionInstance != null && blockGrid[i, colD].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().gravityOff)
            {
                columnInfo[i] = 3;
            }
            //ballon winCondition
            else if (blockGrid[i, colD].GetComponent<Block>().winConditionInstance != null &&
                        (blockGrid[i, colD].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isBallon() ||
                        blockGrid[i, colD].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isVoodieBallon()))
            {
                columnInfo[i] = 4;
                moveBallonUp = true;
            }
            //Solid Block
            else if (blockGrid[i, colD] != null && !blockGrid[i, colD].GetComponent<Block>().isBussyFalling && !blockGrid[i, colD].GetComponent<Block>().isDetached && !blockGrid[i, colD].GetComponent<Block>().staticBlock)
            {
                columnInfo[i] = 1;
            }
        }
        // emptyBlocksCoolDownCounter only grows here: a column with 3 static blocks raises it to
        // at least 3.
        if (emptyBlocksCoolDownCounter < staticBlockCount)
        {
            emptyBlocksCoolDownCounter = staticBlockCount;
        }
        // Bottom-up order matters: lower blocks take the lowest empty rows first, and their codes
        // move with them.
        for (int i = 0; i < ren; i++)
        {
            if (columnInfo[i] == 1)
            {
                displacement = getDisplacementForBlock(columnInfo, i);
                if (displacement > 0)
                {
                    // The top row's block is activated before it falls, because the refill below
                    // leaves that row's block inactive.
                    if (i == ren - 1)
                    {
                        blockGrid[i, colD].gameObject.SetActive(true);
                    }
                    blockGrid[i, colD].GetComponent<Block>().enableBlock();
                    blockGrid[i, colD].GetComponent<Block>().rowsToGetDown = displacement;
                    blockGrid[i, colD].GetComponent<Block>().getDown();
                }
            }
        }

        // Tags every solid block above a balloon as 4 until a gravity-off block ends the run, so
        // those blocks rise with it. It then moves the 4s, from the top down, into the highest
        // empty rows.
        if (moveBallonUp)
        {
            bool applyBallonRule = false;
            for (int i = 0; i < ren - 1; i++)
            {
                if (columnInfo[i] == 4)
                {
                    applyBallonRule = true;
                }
                else
                {
                    if (applyBallonRule && columnInfo[i] == 1)
                    {
                        columnInfo[i] = 4;
                    }
                    else if (columnInfo[i] == 3)
                    {
                        applyBallonRule = false;
                    }
                }
            }

            for (int i = ren - 2; i >= 0; i--)
            {
                if (columnInfo[i] == 4)
                {
                    displacement = getDisplacementUpForBlock(columnInfo, i);
                    // A negative displacement is the number of rows to rise, passed to getUp
                    // through rowsToGetDown.
                    if (displacement < 0)
                    {
                        blockGrid[i, colD].GetComponent<Block>().enableBlock();
                        blockGrid[i, colD].GetComponent<Block>().rowsToGetDown = displacement;
                        blockGrid[i, colD].GetComponent<Block>().getUp();
                    }
                }
            }
        }

        // Counts the empty rows at the top of the settled column, passing over static blocks. The
        // loop below spawns emptyCount - 1 falling blocks and one inactive block in the top row; a
        // count of 0 spawns nothing.
        int emptyCount = getEmptyCount(columnInfo);

        // With ren 5 and settled codes 1, 1, 2, 0, 0, emptyCount is 2. The first pass spawns a
        // block at height 5; getDisplacementForBlock finds row 3, so the drop is 1 + 1 = 2 rows.
        // The second pass fills row 4 with an inactive block.
        for (int i = 1; i <= emptyCount; i++)
        {
            if (i != emptyCount)
            {
                // Each pass writes the same top-row slot, spawning the block i rows above the top
                // so successive blocks arrive one above another; the slot keeps only the latest.
                spawnBlockForcePosition(ren - 1, colD, ren - 1 + i);
                increaseTotalBlocksDestroyed(colD, 1);
                columnInfo[ren - 1] = 1;
                displacement = getDisplacementForBlock(columnInfo, ren - 1) + i;
                if (displacement > 0)
                {
                    blockGrid[ren - 1, colD].gameObject.SetActive(true);
                    blockGrid[ren - 1, colD].GetComponent<Block>().rowsToGetDown = displacement;
                    blockGrid[ren - 1, colD].GetComponent<Block>().forceGetDown();
                }
            }
            else
            {

                spawnBlock(ren - 1, colD);
                blockGrid[ren - 1, colD].gameObject.SetActive(false);
                blockGrid[ren - 1, colD].GetComponent<Block>().fixWinPoint();

            }
        }
    }

    /// <summary>
    /// For a solid block at indexBlock, finds the lowest empty row it can reach, moves its code
    /// there and returns how many rows it drops. Codes 1, 0, 2, 0, 1 from the bottom: the block at
    /// 4 passes the static block at 2 and lands on row 1, a drop of 3, leaving 1, 1, 2, 0, 0. Other
    /// codes, a balloon below, or no empty row give 0.
    /// </summary>
    public int getDisplacementForBlock(int[] columnInfo, int indexBlock)
    {
        if (columnInfo[indexBlock] == 1)
        {
            int emptySpace = getFirstEmptySpace(columnInfo, indexBlock);
            if (emptySpace < ren && emptySpace >= 0)
            {
                columnInfo[emptySpace] = 1;
                columnInfo[indexBlock] = 0;
                return indexBlock - emptySpace;
            }
            return 0;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// For a balloon at indexBlock, finds the highest empty row it can reach and returns indexBlock
    /// minus that row, a negative count. Codes 4, 0, 0, 3 move it to row 2 and return -2. When the
    /// highest empty row is ren - 1, or there is none, the balloon stays.
    /// </summary>
    public int getDisplacementUpForBlock(int[] columnInfo, int indexBlock)
    {
        if (columnInfo[indexBlock] == 4)
        {
            int emptySpace = getLastEmptySpace(columnInfo, indexBlock);
            if (emptySpace < ren - 1)
            {

                if (columnInfo[indexBlock] == 1)
                {
                    columnInfo[emptySpace] = 1;
                    columnInfo[indexBlock] = 0;
                }
                else if (columnInfo[indexBlock] == 4)
                {
                    columnInfo[emptySpace] = 4;
                    columnInfo[indexBlock] = 0;
                }
                return indexBlock - emptySpace;
            }
            return 0;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Scans down from indexBlock, remembering the lowest 0 seen. Static blocks (2) are passed
    /// over, a gravity-off block (3) stops the scan with what was found so far, and a balloon (4)
    /// gives -1. Returns ren when no empty row lies below.
    /// </summary>
    public int getFirstEmptySpace(int[] columnInfo, int indexBlock)
    {
        int currentEmpty = ren;
        for (int i = indexBlock; i >= 0; i--)
        {
            if (columnInfo[i] == 0)
            {
                currentEmpty = i;
            }
            if (columnInfo[i] == 3)
            {
                return currentEmpty;
            }
            if (columnInfo[i] == 4)
            {
                return -1;
            }
        }
        return currentEmpty;
    }

    /// <summary>
    /// Scans up from indexBlock, remembering the highest 0 seen until a gravity-off block (3) stops
    /// it; returns ren when there is none. Static blocks and other balloons do not stop it.
    /// </summary>
    public int getLastEmptySpace(int[] columnInfo, int indexBlock)
    {
        int currentEmpty = ren;
        for (int i = indexBlock; i < ren; i++)
        {
            if (columnInfo[i] == 0)
            {
                currentEmpty = i;
            }
            if (columnInfo[i] == 3)
            {
                return currentEmpty;
            }
        }
        return currentEmpty;
    }

    /// <summary>
    /// Counts 0s from the top row down, skipping static blocks and stopping at any other code: 1,
    /// 0, 2, 0, 0 from the bottom gives 3.
    /// </summary>
    public int getEmptyCount(int[] columnInfo)
    {
        int c = 0;
        for (int i = ren - 1; i >= 0; i--)
        {
            if (columnInfo[i] == 0)
            {
                c++;
            }

            if (columnInfo[i] != 0 && columnInfo[i] != 2)
            {
                break;
            }
        }
        return c;
    }

    /// <summary>
    /// Spawns into slot (nRen, nCol) but places the block, and sets its row number, at height iRen,
    /// which is above the grid when iRen is ren or more.
    /// </summary>
    public void spawnBlockForcePosition(int nRen, int nCol, int iRen)
    {
        spawnBlock(nRen, nCol);
        blockGrid[nRen, nCol].transform.position = new Vector3(0, iRen * colHeight, 0);
        blockGrid[nRen, nCol].GetComponent<Block>().ren = iRen;
    }

    /// <summary>
    /// While colorCoolDown is below 0, the block is a random one from initialBlockList, never index
    /// 0, which clearBlockPosition keeps as the empty marker. Otherwise a random color from 0 to
    /// avalibleMaterials - 1 is asked for.
    /// </summary>
    public void spawnBlock(int nRen, int nCol)
    {
        if (colorCoolDown < 0)
        {
            // 360 / col divides integers, so 12 columns give 30 degrees per column.
            float degrees = 360 / col;
            // The float range gives 1 up to Count - 1 and the cast truncates, so Count - 2 is the
            // highest index except on the exact upper bound.
            int pickedValue = (int)UnityEngine.Random.Range(1f, initialBlockList.Count - 1);
            blockGrid[nRen, nCol] = initialBlockList[pickedValue].gameObject;
            initialBlockList.RemoveAt(pickedValue);
            blockGrid[nRen, nCol].GetComponent<Block>().isBussyFalling = false;
            blockGrid[nRen, nCol].GetComponent<Block>().isDetachableDummy = false;
            blockGrid[nRen, nCol].transform.position = new Vector3(0, nRen * colHeight, 0);
            blockGrid[nRen, nCol].transform.rotation = Quaternion.identity;
            blockGrid[nRen, nCol].transform.rotation = Quaternion.Euler(0, nCol * degrees, 0);
            blockGrid[nRen, nCol].GetComponent<Block>().ren = nRen;
            blockGrid[nRen, nCol].GetComponent<Block>().col = nCol;
            blockGrid[nRen, nCol].GetComponent<Block>().avoidUndone = this.avoidUndone;
            // isDetachable becomes false for Classic and true for Defend and Match; in any other
            // mode the block keeps its value.
            if (GameControll.instance.typeGameplay == GameControll.gamplayType.Classic)
            {
                blockGrid[nRen, nCol].GetComponent<Block>().isDetachable = false;
            }
            if (GameControll.instance.typeGameplay == GameControll.gamplayType.Defend)
            {
                blockGrid[nRen, nCol].GetComponent<Block>().isDetachable = true;
            }

            if (GameControll.instance.typeGameplay == GameControll.gamplayType.Match)
            {
                blockGrid[nRen, nCol].GetComponent<Block>().isDetachable = true;
            }
            blockGrid[nRen, nCol].transform.parent = this.transform;
            blockGrid[nRen, nCol].GetComponent<Block>().enableBlock();
            blockGrid[nRen, nCol].name = "OnGrid" + "  COL" + nCol;
        }
        else
        {

            this.spawnBlock(nRen, nCol, UnityEngine.Random.Range(0, this.avalibleMaterials));
        }
    }

    /// <summary>
    /// A color equal to colorCoolDown moves to the next one, wrapping: with 4 materials and
    /// colorCoolDown 3, color 3 becomes 0. Colors below avalibleMaterials come from
    /// initialBlockList, others from remanentBlockList. The first block of that color from index 1
    /// on is taken, or a random one when none matches, and it is removed from its list.
    /// </summary>
    public void spawnBlock(int nRen, int nCol, int color)
    {
        float degrees = 360 / col;
        if (color == colorCoolDown)
        {
            color = (color + 1) % this.avalibleMaterials;
        }

        int init;

        if (color < this.avalibleMaterials)
        {
            init = 1;
            while (init < initialBlockList.Count && initialBlockList[init].gameObject.GetComponent<Block>().color != color)
            {
                init++;
            }
            if (init >= initialBlockList.Count)
            {
                init = (int)UnityEngine.Random.Range(1f, initialBlockList.Count - 1);
            }
            blockGrid[nRen, nCol] = initialBlockList[init].gameObject;
            initialBlockList.RemoveAt(init);
        }
        else
        {
            init = 1;
            while (init < remanentBlockList.Count && remanentBlockList[init].gameObject.GetComponent<Block>().color != color)
            {
                init++;
            }
            if (init >= remanentBlockList.Count)
            {
                // This fallback may pick index 0, unlike the one for initialBlockList.
                init = (int)UnityEngine.Random.Range(0f, remanentBlockList.Count - 1);
            }
            blockGrid[nRen, nCol] = remanentBlockList[init].gameObject;
            remanentBlockList.RemoveAt(init);
        }

        blockGrid[nRen, nCol].GetComponent<Block>().isBussyFalling = false;
        blockGrid[nRen, nCol].GetComponent<Block>().isDetachableDummy = false;
        blockGrid[nRen, nCol].transform.position = new Vector3(0, nRen * colHeight, 0);
        blockGrid[nRen, nCol].transform.rotation = Quaternion.identity;
        blockGrid[nRen, nCol].transform.rotation = Quaternion.Euler(0, nCol * degrees, 0);
        blockGrid[nRen, nCol].GetComponent<Block>().ren = nRen;
        blockGrid[nRen, nCol].GetComponent<Block>().col = nCol;
        blockGrid[nRen, nCol].GetComponent<Block>().avoidUndone = this.avoidUndone;
        if (GameControll.instance.typeGameplay == GameControll.gamplayType.Classic)
        {
            blockGrid[nRen, nCol].GetComponent<Block>().isDetachable = false;
        }
        if (GameControll.instance.typeGameplay == GameControll.gamplayType.Defend)
        {
            blockGrid[nRen, nCol].GetComponent<Block>().isDetachable = true;
        }

        if (GameControll.instance.typeGameplay == GameControll.gamplayType.Match)
        {
            blockGrid[nRen, nCol].GetComponent<Block>().isDetachable = true;
        }
        blockGrid[nRen, nCol].transform.parent = this.transform;
        blockGrid[nRen, nCol].GetComponent<Block>().enableBlock();
        // The column is appended to the block's current name, unlike the fixed name the random
        // path gives.
        blockGrid[nRen, nCol].name = blockGrid[nRen, nCol].name + " COL" + nCol;
    }

    /// <summary>
    /// Stores blockToUpdate at the cell, first sending a different, non-detached block already
    /// there to the pool with a delay. Coordinates outside the grid are ignored.
    /// </summary>
    public void updateBlockPosition(int newRen, int newCol, GameObject blockToUpdate)
    {
        if (newRen < ren && newRen >= 0 && newCol < col && newCol >= 0 && blockGrid[newRen, newCol] != blockToUpdate && !blockGrid[newRen, newCol].GetComponent<Block>().isDetached)
        {
            blockGrid[newRen, newCol].GetComponent<Block>().forceToPoolDelayed();
        }
        if (newRen < ren && newRen >= 0 && newCol < col && newCol >= 0)
        {
            blockGrid[newRen, newCol] = blockToUpdate;
        }
    }

    /// <summary>
    /// Only a cell that still holds blockToClear is cleared, so a block that has already been
    /// replaced there does not erase its successor. The cell gets initialBlockList[0] flagged as
    /// falling, which detachColumn reads as empty.
    /// </summary>
    public void clearBlockPosition(int newRen, int newCol, GameObject blockToClear)
    {
        if (newRen < ren && newRen >= 0 && newCol < col && newCol >= 0 && blockGrid[newRen, newCol] == blockToClear)
        {
            blockGrid[newRen, newCol] = initialBlockList[0].gameObject;
            blockGrid[newRen, newCol].GetComponent<Block>().isBussyFalling = true;
        }
    }

    /// <summary>
    /// Looks only at the NPC being searched for, and needs its type as well as its cell to match.
    /// </summary>
    private bool isThereAnNPC(int r, int c, NPC.npcType npcT)
    {
        if (npcChar != null && npcChar.GetComponent<NPC>().ren == r && npcChar.GetComponent<NPC>().col == c && npcChar.GetComponent<NPC>().typeNpc == npcT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for an NPC of any type on the cell; null slots are skipped.
    /// </summary>
    public bool isThereAnyNPC(int r, int c)
    {
        for (int i = 0; i < NpcChars.Length; i++)
        {
            if (NpcChars[i] != null && NpcChars[i].GetComponent<NPC>().col == c && NpcChars[i].GetComponent<NPC>().ren == r)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An NPC with 1 hit point or fewer is killed, and one with more takes a hit of 1; an empty
    /// cell does nothing.
    /// </summary>
    public void killNPC(int r, int c)
    {
        Transform npcAtr = getAnyNPC(r, c);
        if (npcAtr != null && npcAtr.GetComponent<NPC>().hitPoints <= 1)
        {
            npcAtr.GetComponent<NPC>().killNPC();
        }
        else if (npcAtr != null && npcAtr.GetComponent<NPC>().hitPoints > 1)
        {
            npcAtr.GetComponent<NPC>().getHit(1);
        }
    }

    /// <summary>
    /// Returns the first NPC in NpcChars order on the cell, or null.
    /// </summary>
    public Transform getAnyNPC(int r, int c)
    {
        for (int i = 0; i < NpcChars.Length; i++)
        {
            if (NpcChars[i] != null && NpcChars[i].GetComponent<NPC>().col == c && NpcChars[i].GetComponent<NPC>().ren == r)
            {
                return NpcChars[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Blocks at or below killBoxRow are never valid. Above it the rule depends on the NPC type,
    /// and a type with no case is never valid.
    /// </summary>
    private bool isValidBlock(int r, int c, NPC.npcType npcT)
    {
        if (r > GameControll.instance.cameraControll.killBoxRow)
        {
            switch (npcT)
            {
                case NPC.npcType.soldier:
                    return isValidBlockSoldier(r, c);
                case NPC.npcType.archer:
                    return isValidBlockArcher(r, c);
                case NPC.npcType.fauno:
                    return isValidBlockFauno(r, c);
                case NPC.npcType.goblin:
                    return isValidBlockGoblin(r, c);
                case NPC.npcType.spider:
                    return isValidBlockSpider(r, c);
            }
        }
        return false;
    }

    /*Floor*/
    private bool isValidBlockSoldier(int r, int c)
    {
        // Every type needs a block inside the grid that is neither open nor visited. A soldier
        // also needs an open block below it, or an edge beside it with an open block two rows
        // down; row 0 always passes.
        if (r >= 0 && r < ren && c >= 0 && c < col)
        {
            if (!blockGrid[r, c].GetComponent<Block>().open && !blockGrid[r, c].GetComponent<Block>().visited &&
                 (isThereFloor(r, c) || isThereEdge(r, c) && isThereFloorDown(r, c)))
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /*Floor*/
    private bool isValidBlockArcher(int r, int c)
    {
        // Archers also accept a block with an edge on both sides.
        if (r >= 0 && r < ren && c >= 0 && c < col)
        {
            if (!blockGrid[r, c].GetComponent<Block>().open && !blockGrid[r, c].GetComponent<Block>().visited
             && ((isThereFloor(r, c) || isThereEdge(r, c) && isThereFloorDown(r, c)) || isThereTwoEdges(r, c)))
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /*Floor*/
    private bool isValidBlockFauno(int r, int c)
    {
        // Fauno uses the same rule as the archer.
        if (r >= 0 && r < ren && c >= 0 && c < col)
        {
            if (!blockGrid[r, c].GetComponent<Block>().open && !blockGrid[r, c].GetComponent<Block>().visited
             && ((isThereFloor(r, c) || isThereEdge(r, c) && isThereFloorDown(r, c)) || isThereTwoEdges(r, c)))
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /*Corners*/
    private bool isValidBlockGoblin(int r, int c)
    {
        // Goblins further accept an edge with a floor three rows down, or a wall edge beside them.
        if (r >= 0 && r < ren && c >= 0 && c < col)
        {
            if (!blockGrid[r, c].GetComponent<Block>().open && !blockGrid[r, c].GetComponent<Block>().visited
            && (isThereFloor(r, c) || (isThereEdge(r, c) && isThereFloorDown(r, c)) || (isThereEdge(r, c) && isThereFloorTwoDown(r, c)) || isThereTwoEdges(r, c) || isThereEdgedWall(r, c)))
            {
                return true;
            }
            return false;
        }
        return false;
    }


    /*Corners*/
    private bool isValidBlockSpider(int r, int c)
    {
        // Spiders accept any edge, with or without a floor.
        if (r >= 0 && r < ren && c >= 0 && c < col)
        {
            if (!blockGrid[r, c].GetComponent<Block>().open && !blockGrid[r, c].GetComponent<Block>().visited
            && (isThereFloor(r, c) || isThereEdge(r, c) || isThereTwoEdges(r, c)))
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Row 0 always has a floor; above it, the block one row down must be open.
    /// </summary>
    private bool isThereFloor(int r, int c)
    {
        if (r <= 0)
        {
            return true;
        }
        else if (blockGrid[r - 1, c].GetComponent<Block>().open)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rows 0 and 1 pass; otherwise the block two rows down must be open.
    /// </summary>
    private bool isThereFloorDown(int r, int c)
    {
        if (r <= 1)
        {
            return true;
        }
        else if (blockGrid[r - 2, c].GetComponent<Block>().open)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rows 0 to 2 pass; otherwise the block three rows down must be open and the one two rows down
    /// must not be.
    /// </summary>
    private bool isThereFloorTwoDown(int r, int c)
    {
        if (r <= 2)
        {
            return true;
        }
        else if (blockGrid[r - 3, c].GetComponent<Block>().open && !blockGrid[r - 2, c].GetComponent<Block>().open)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Row 0 passes. Otherwise a neighbour column, wrapping around the ring, must have an open
    /// block one row down and a block that is not open on this row. isThereTwoEdges needs both
    /// neighbours to match.
    /// </summary>
    private bool isThereEdge(int r, int c)
    {
        if (r <= 0)
        {
            return true;
        }
        else if ((blockGrid[r - 1, rightBlock(c)].GetComponent<Block>().open && !blockGrid[r, rightBlock(c)].GetComponent<Block>().open)
        || (blockGrid[r - 1, leftBlock(c)].GetComponent<Block>().open && !blockGrid[r, leftBlock(c)].GetComponent<Block>().open))
        {
            return true;
        }
        return false;
    }

    private bool isThereTwoEdges(int r, int c)
    {
        if (r <= 0)
        {
            return true;
        }
        else if (blockGrid[r - 1, rightBlock(c)].GetComponent<Block>().open && !blockGrid[r, rightBlock(c)].GetComponent<Block>().open
        && blockGrid[r - 1, leftBlock(c)].GetComponent<Block>().open && !blockGrid[r, leftBlock(c)].GetComponent<Block>().open)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Row 0 passes and the top row fails, since the row above is read. Otherwise a neighbour on
    /// this row must be open with its block above not open, and this column's block above must not
    /// be open either.
    /// </summary>
    private bool isThereEdgedWall(int r, int c)
    {
        if (r <= 0)
        {
            return true;
        }
        else if (r >= ren - 1)
        {
            return false;
        }
        else if ((blockGrid[r, rightBlock(c)].GetComponent<Block>().open && !blockGrid[r + 1, rightBlock(c)].GetComponent<Block>().open //Right border
        && !blockGrid[r + 1, c].GetComponent<Block>().open)
        || (blockGrid[r, leftBlock(c)].GetComponent<Block>().open && !blockGrid[r + 1, leftBlock(c)].GetComponent<Block>().open //Left border
        && !blockGrid[r + 1, c].GetComponent<Block>().open))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Columns wrap: with 8 columns rightBlock(7) is 0 and leftBlock(0) is 7.
    /// </summary>
    public int rightBlock(int c)
    {
        if (c < col - 1)
        {
            return c + 1;
        }
        else
        {
            return 0;
        }
    }

    public int leftBlock(int c)
    {
        if (c > 0)
        {
            return c - 1;
        }
        else
        {
            return col - 1;
        }
    }

    /// <summary>
    /// Stays below ren - 1: with 10 rows upBlock(7) is 8 and upBlock(8) stays 8.
    /// </summary>
    public int upBlock(int r)
    {
        if (r < ren - 2)
        {
            return r + 1;
        }
        else
        {
            return r;
        }
    }

    /// <summary>
    /// Row 0 stays 0.
    /// </summary>
    public int downBlock(int r)
    {
        if (r > 0)
        {
            return r - 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Logs the pathValue rows from the top down, each value plus 1000.
    /// </summary>
    private void printManhathan()
    {
        string line;
        line = string.Empty;
        for (int i = ren - 1; i >= 0; i--)
        {
            for (int j = 0; j < col; j++)
            {
                line += " " + (blockGrid[i, j].GetComponent<Block>().pathValue + 1000);
            }
            MonoBehaviour.print(line + " \n");
            line = string.Empty;
        }
    }

    /// <summary>
    /// Places a new wave on row 0 and decrements leftWaves. Spawner columns from the database take
    /// precedence, one NPC per entry. Otherwise numChars / waves NPCs start at a column shifted
    /// right once per wave still left, spaced col / (numChars / waves) apart. Prefabs are used in
    /// turn, i modulo their count. With no spawners and no waves nothing is spawned.
    /// </summary>
    private void spawnCharsFloor()
    {
        int increase;
        int hook = 0;
        int charsCounter = NpcCharsPrefabs.Length;
        if (GameControll.instance.dataBase.charSpawners != null && GameControll.instance.dataBase.charSpawners.Length > 0)
        {
            GameControll.instance.leftWaves--;
            NpcChars = new Transform[GameControll.instance.dataBase.charSpawners.Length];

            for (int i = 0; i < GameControll.instance.dataBase.charSpawners.Length; i++)
            {
                StartCoroutine(spawnNewCharCoroutine(i, 0, GameControll.instance.dataBase.charSpawners[i], i % charsCounter, true));
            }
            StartCoroutine(createNeddlesCoroutine());
        }
        else if (GameControll.instance.waves > 0)
        {
            GameControll.instance.leftWaves--;
            // With 12 columns, 6 characters and 2 waves there are 3 per wave, 4 columns apart. The
            // first wave leaves 1 wave, giving columns 1, 5, 9; the next gives 0, 4, 8. numChars
            // below waves makes the divisor 0 and throws.
            increase = col / (GameControll.instance.numChars / GameControll.instance.waves);
            NpcChars = new Transform[GameControll.instance.numChars / GameControll.instance.waves];
            /*Desplace depending the wave*/
            for (int i = GameControll.instance.leftWaves; i > 0; i--)
            {
                hook = rightBlock(hook);
            }
            for (int i = 0; i < GameControll.instance.numChars / GameControll.instance.waves; i++)
            {
                StartCoroutine(spawnNewCharCoroutine(i, 0, hook, i % charsCounter, true));
                hook += increase;
            }
            StartCoroutine(createNeddlesCoroutine());
        }
    }

    /// <summary>
    /// Hands the NPCs to createNeddles half a second after the spawn coroutines start.
    /// </summary>
    private IEnumerator createNeddlesCoroutine()
    {
        yield return new WaitForSeconds(.5f);
        GameControll.instance.cameraControll.navControll.createNeddles(NpcChars);
    }

    /// <summary>
    /// Stacks one wave up the wall. NPC 0 goes on row 0 and NPC i on row i + 1, each col /
    /// (numChars / waves) columns right of the last, and OpenClose toggles the block one row under
    /// each NPC after the first. With 12 columns and 3 per wave, NPCs stand at (0, 0), (2, 4) and
    /// (3, 8). It then sorts them and calls createNeddles at once; waves must be above 0.
    /// </summary>
    private void spawnCharsWall()
    {
        int increase;
        int hook = 0;
        int charsCounter = NpcCharsPrefabs.Length;
        int charColsDistance = 1;
        int whiteSpaceCounter = 0;


        GameControll.instance.leftWaves--;

        increase = col / (GameControll.instance.numChars / GameControll.instance.waves);
        NpcChars = new Transform[GameControll.instance.numChars / GameControll.instance.waves];

        for (int i = 0; i < (GameControll.instance.numChars / GameControll.instance.waves); i++)
        {
            spawnNewChar(i, (i * charColsDistance) + whiteSpaceCounter, hook, i % charsCounter, 1);
            if (i > 0)
            {
                blockGrid[(i * charColsDistance) + whiteSpaceCounter - 1, hook].GetComponent<Block>().OpenClose();
            }
            hook += increase;
            whiteSpaceCounter = 1;
        }
        sortCharsByReachHabilitys();

        GameControll.instance.cameraControll.navControll.createNeddles(NpcChars);
    }

    /// <summary>
    /// Rebuilds NpcChars grouped by prefab type, from the last prefab to the first, keeping spawn
    /// order within a type and setting npcID to the new index. Prefabs soldier, archer with NPCs
    /// soldier, archer, soldier give archer, soldier, soldier with IDs 0, 1, 2.
    /// </summary>
    private void sortCharsByReachHabilitys()
    {
        Transform[] charsUnsirted = new Transform[NpcChars.Length];
        for (int i = 0; i < NpcChars.Length; i++)
        {
            charsUnsirted[i] = NpcChars[i];
        }
        int currentNpcIndex = 0;
        for (int i = NpcCharsPrefabs.Length; i > 0; i--)
        {
            for (int j = 0; j < charsUnsirted.Length; j++)
            {

                if (charsUnsirted[j].GetComponent<NPC>().typeNpc == NpcCharsPrefabs[i - 1].GetComponent<NPC>().typeNpc)
                {
                    NpcChars[currentNpcIndex] = charsUnsirted[j];
                    NpcChars[currentNpcIndex].GetComponent<NPC>().npcID = currentNpcIndex;
                    currentNpcIndex++;
                }
            }
        }
    }
}
