/*
 * Spawns NPC characters on the tower's block grid and builds the Transform waypoint arrays they
 * walk along. There are two routes. The first, npcGetShortestPath, climbs the blocks' pathValue
 * gradient. markPath then writes an action letter and a direction onto each visited Block, and
 * correctPoint turns each pair of letters into a tagged waypoint. The second, findInvaderPath,
 * sidesteps to a nearby column that passes the distance test and then climbs straight up. Many
 * methods read the shared npcChar field instead of taking a parameter, and tags and letters are
 * written onto Block and Transform objects shared by every path, so each computation overwrites
 * what the previous one left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public partial class TowerControll : MonoBehaviour
{
    /// <summary>
    /// Instantiates NpcCharsPrefabs[typeChar] at the walk point of block (renNC, colNC) and stores
    /// it in NpcChars[idChar], replacing any reference already held there. It then copies the grid
    /// cell, id, block and hit points onto the NPC component, so later path code starts from that
    /// cell.
    /// </summary>
    private void spawnNewChar(int idChar, int renNC, int colNC, int typeChar, int hits)
    {
        // With typeGameplay 0 the NPC spawns unrotated. Any other value orients it by the inverse
        // of the block's rotation.
        if (GameControll.instance.typeGameplay == 0)
        {
            NpcChars[idChar] = Instantiate(NpcCharsPrefabs[typeChar], blockGrid[renNC, colNC].GetComponent<Block>().walkPoint.position, Quaternion.identity);
        }
        else
        {
            NpcChars[idChar] = Instantiate(NpcCharsPrefabs[typeChar], blockGrid[renNC, colNC].GetComponent<Block>().walkPoint.position, Quaternion.Inverse(blockGrid[renNC, colNC].transform.rotation));
			// The model is turned to face the block. The X|Y rotation lock on its splineMove keeps
			// those axes fixed while it follows a path.
			NpcChars[idChar].GetComponent<NPC>().npcModel.LookAt(blockGrid[renNC, colNC].transform);
			NpcChars[idChar].GetComponent<NPC>().npcModel.GetComponent<SWS.splineMove>().lockRotation = AxisConstraint.X | AxisConstraint.Y;
        }
		NpcChars[idChar].GetComponent<NPC>().ren = renNC;
        NpcChars[idChar].GetComponent<NPC>().col = colNC;
        NpcChars[idChar].GetComponent<NPC>().npcID = idChar;
        NpcChars[idChar].GetComponent<NPC>().actualBlock = blockGrid[renNC, colNC].GetComponent<Block>();
        NpcChars[idChar].GetComponent<NPC>().hitPoints = hits;
        // An NPC with more than one hit point is marked visually: its iron-clad piece is shown
        // when the prefab has one, otherwise the model is scaled to 1.3 on every axis. A one-hit
        // NPC keeps the prefab's look.
        if (hits > 1 && NpcChars[idChar].GetComponent<NPC>().ironCladPiece != null)
        {
            NpcChars[idChar].GetComponent<NPC>().ironCladPiece.gameObject.SetActive(true);
        }
        else if (hits > 1)
        {
            NpcChars[idChar].GetComponent<NPC>().npcModel.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        }
    }

    /// <summary>
    /// Acts on the shared npcChar, so the caller must point that field at the right NPC first. If
    /// the NPC's current block is closed or static, a fresh climb path is built and started at
    /// once. Otherwise the block is still open, and the NPC is held there for the block's
    /// actualDelayToOpen.
    /// </summary>
    private void npcFollowPath()
    {
        if (!blockGrid[npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col].GetComponent<Block>().open ||
            blockGrid[npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col].GetComponent<Block>().staticBlock)
        {
            npcChar.GetComponent<NPC>().newWalkPath(npcGetShortestPath(npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col));
            npcChar.GetComponent<NPC>().moveOnPath();
        }
        else
        {

            StartCoroutine(npcFollowPathCoroutine(blockGrid[npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col].GetComponent<Block>().actualDelayToOpen));
        }
    }

    IEnumerator npcFollowPathCoroutine(float timeToTriggerFollow)
    {
        // Row and column are copied before the wait. The same block is then released even if
        // npcChar is pointed at another NPC, or the NPC's fields change, while the coroutine
        // sleeps.
        int tmpRen = npcChar.GetComponent<NPC>().ren;
        int tmpCol = npcChar.GetComponent<NPC>().col;
        blockGrid[tmpRen, tmpCol].GetComponent<Block>().captureNPC();
        // Release lands 0.1 s after the block's own delay.
        yield return new WaitForSeconds(timeToTriggerFollow + 0.1f);
        blockGrid[tmpRen, tmpCol].GetComponent<Block>().releaseNPC();
    }

    /// <summary>
    /// Builds a waypoint array from cell (r, c) by greedy climbing. Each step moves at most one row
    /// and one column toward the neighbour with the highest pathValue, and the climb stops when a
    /// step changes nothing. markPath then labels the visited blocks and correctPoint converts each
    /// label into a Transform. A climb that reaches the top row gets four extra climb-over points.
    /// </summary>
    private Transform[] npcGetShortestPath(int r, int c)
    {
        Transform[] path;
        // Holds block GameObjects rather than Transforms. The same block can appear several times,
        // and all its copies share one Block component.
        System.Collections.ArrayList pathArrayList = new System.Collections.ArrayList();

        bool climbed = false;
        int i = r;
        int j = c;

        pathArrayList.Add(blockGrid[r, c]);
        if (blockGrid[r, c].GetComponent<Block>().open)
        {
            // An open start block is added twice. markPath gives it "G" and skips the second copy,
            // and correctPoint uses the pair to emit the walk point first and the centre climb
            // point second.
            pathArrayList.Add(blockGrid[r, c]);
        }

        while (!climbed)
        {
            // bigger returns -1 when the downBlock neighbour's pathValue wins, +1 when the upBlock
            // neighbour's wins, and 0 to stay, and that step is added to i. The column step just
            // below still uses the old row, because i is only updated afterwards.
            int nextI = i + bigger(
             blockGrid[downBlock(i), j].GetComponent<Block>().pathValue,
             blockGrid[i, j].GetComponent<Block>().pathValue,
             blockGrid[upBlock(i), j].GetComponent<Block>().pathValue);

            j = j + bigger(
                blockGrid[i, leftBlock(j)].GetComponent<Block>().pathValue,
                blockGrid[i, j].GetComponent<Block>().pathValue,
                blockGrid[i, rightBlock(j)].GetComponent<Block>().pathValue);

            // Both indices wrap around: a column of -1 becomes col-1, and col becomes 0. For
            // example, with 8 columns, j = 7 + 1 = 8 gives 8 % 8 = 0. A row of -1 becomes ren-1,
            // and ren becomes 0.
            j = j < 0 ? (j = col - 1) : (j = j % col);
            i = nextI < 0 ? (ren - 1) : (nextI % ren);

            pathArrayList.Add(blockGrid[i, j]);

            // The climb ends when a step leaves both indices unchanged, so the last two entries
            // are always the same block. The Count > 2 guard means the list holds at least three
            // entries when the loop exits.
            if ((pathArrayList.Count > 2) && (pathArrayList[pathArrayList.Count - 1] == (pathArrayList[pathArrayList.Count - 2])))
            {
                climbed = true;
            }
        }
        // markPath may insert extra copies for endurance NPCs, so the array below is sized from
        // Count only after it runs.
        markPath(pathArrayList);

        // Reaching the top row (i >= ren-1) adds two slots for the climb-over sequence written at
        // the end.
        path = (i >= (ren - 1)) ? (new Transform[pathArrayList.Count + 2]) : (new Transform[pathArrayList.Count]);

        Block actualBlock = null;
        Block nextBlock = null;

        for (int k = 0; k < pathArrayList.Count; k++)
        {
            // nextBlock is only reassigned while a following entry exists. For the last entry it
            // still holds that same block, so correctPoint receives the block twice and its null
            // branch is never reached from here.
            actualBlock = (pathArrayList[k] as GameObject).GetComponent<Block>();
            if (pathArrayList.Count > (k + 1))
            {
                nextBlock = (pathArrayList[k + 1] as GameObject).GetComponent<Block>();
            }
            path[k] = correctPoint(actualBlock, nextBlock);
            // Each waypoint's name copies its tag at this moment. A Transform used twice ends up
            // with whichever tag was written last.
            path[k].name = path[k].tag;
        }

        // Top row: the last two list entries are the same block (that is what ended the climb).
        // Their slots, plus the two extra ones, are overwritten with this block's walk, centre
        // climb, centre jump and win points, tagged Scale, Grab, Walk and Stand. For example, 5
        // entries give an array of 7: slots 0–2 come from correctPoint, slots 3–6 from here.
        if (i >= (ren - 1))
        {
            blockGrid[i, j].GetComponent<Block>().walkPoint.tag = "Scale";
            blockGrid[i, j].GetComponent<Block>().walkPoint.name = "Scale";
            path[pathArrayList.Count - 2] = blockGrid[i, j].GetComponent<Block>().walkPoint;

            blockGrid[i, j].GetComponent<Block>().climbPointC.tag = "Grab";
            blockGrid[i, j].GetComponent<Block>().climbPointC.name = "Grab";
            path[pathArrayList.Count - 1] = blockGrid[i, j].GetComponent<Block>().climbPointC;

            blockGrid[i, j].GetComponent<Block>().jumpPointC.tag = "Walk";
            blockGrid[i, j].GetComponent<Block>().jumpPointC.name = "Walk";
            path[pathArrayList.Count] = blockGrid[i, j].GetComponent<Block>().jumpPointC;

            blockGrid[i, j].GetComponent<Block>().winPoint.tag = "Stand";
            blockGrid[i, j].GetComponent<Block>().winPoint.name = "Stand";
            path[pathArrayList.Count + 1] = blockGrid[i, j].GetComponent<Block>().winPoint;
        }
        return path;
    }

    /// <summary>
    /// Writes actionToTriger and directionToTriger onto each block in the list, using its
    /// neighbours in the list. A step on the same row is labelled in the branches below. A step up
    /// to a higher row gets "W" if the next entry rises again; otherwise it gets "C" with the
    /// direction from previous to next. A step down to a lower row gets "W" with the direction from
    /// previous to current. The last entry gets "S" with the direction from the entry before it.
    /// </summary>
    private void markPath(System.Collections.ArrayList pathList)
    {
        // atInic is the first index the loop labels. It is 2 for an open start, so the duplicate
        // copy keeps "G".
        int atInic = 1;
        // marca primeira instrução
        if (pathList.Count <= 1)
        {
            (pathList[0] as GameObject).GetComponent<Block>().actionToTriger = "S"; // inicio e fim
            (pathList[0] as GameObject).GetComponent<Block>().directionToTriger = "C";
            // A list of one entry only gets "S" and "C".
            return;
        }
        // A closed start gets "W", an open start gets "G", and both get direction "C". The loop
        // then runs up to, but not including, the last entry, re-reading Count on every pass
        // because the endurance branch inserts entries.
        if (!(pathList[0] as GameObject).GetComponent<Block>().open)
        {
            (pathList[0] as GameObject).GetComponent<Block>().actionToTriger = "W"; // inicio
        }
        else
        {
            (pathList[0] as GameObject).GetComponent<Block>().actionToTriger = "G";
            atInic = 2;
        }
        (pathList[0] as GameObject).GetComponent<Block>().directionToTriger = "C";
        // marca outras intruções
        for (int i = atInic; i < pathList.Count - 1; i++)
        {
            // caminhar
            if ((pathList[i - 1] as GameObject).GetComponent<Block>().ren == (pathList[i] as GameObject).GetComponent<Block>().ren)
            {// se é o mesmo numero de linha anterior :: sobe caminhando
                // Same-row step. On row 0, or when the block one row below is open, the step is a
                // plain "W". Otherwise: if the next entry stays on this row, the NPC crosses a gap
                // ("P" for endurance, "J" for others); if the row changes next, the entry gets "F"
                // with the direction from previous to next. Row 0 is tested first, so ren-1 is
                // never negative.
                if ((pathList[i] as GameObject).GetComponent<Block>().ren == 0 || blockGrid[((pathList[i] as GameObject).GetComponent<Block>().ren) - 1, (pathList[i] as GameObject).GetComponent<Block>().col].GetComponent<Block>().open)
                {
                    // deitado ou ainda no inicio
                    (pathList[i] as GameObject).GetComponent<Block>().actionToTriger = "W";
                    (pathList[i] as GameObject).GetComponent<Block>().directionToTriger = directionBetweenBlock((pathList[i - 1] as GameObject).GetComponent<Block>(), (pathList[i] as GameObject).GetComponent<Block>());
                }
                else if ((pathList[i] as GameObject).GetComponent<Block>().ren == (pathList[i + 1] as GameObject).GetComponent<Block>().ren)
                {
                    // cai no abismo e escala
                    string direction = directionBetweenBlock((pathList[i - 1] as GameObject).GetComponent<Block>(), (pathList[i] as GameObject).GetComponent<Block>());
                    if (npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.endurance)
                    {
                        (pathList[i] as GameObject).GetComponent<Block>().actionToTriger = "P";
                        // Inserting the current block twice at i leaves three consecutive copies
                        // that share one Block. correctPoint turns them into three different
                        // waypoints. i += 2 moves to the third copy, so the loop's increment lands
                        // on the next distinct block.
                        pathList.Insert(i, pathList[i]);
                        pathList.Insert(i, pathList[i]);
                        (pathList[i] as GameObject).GetComponent<Block>().directionToTriger = direction;
                        i = i + 2;
                    }
                    else
                    {
                        (pathList[i] as GameObject).GetComponent<Block>().actionToTriger = "J";
                        (pathList[i] as GameObject).GetComponent<Block>().directionToTriger = direction;
                        // instanciar teia aqui quando for aranha
                        if (npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.spider)
                        {
                            // For spider NPCs, prepareWeb is called on the block at downBlock of
                            // this row, in the same column.
                            blockGrid[downBlock((pathList[i] as GameObject).GetComponent<Block>().ren), (pathList[i] as GameObject).GetComponent<Block>().col].GetComponent<Block>().prepareWeb();
                        }
                    }
                }
                else
                {
                    // cai no abismo
                    (pathList[i] as GameObject).GetComponent<Block>().actionToTriger = "F";
                    (pathList[i] as GameObject).GetComponent<Block>().directionToTriger = directionBetweenBlock((pathList[i - 1] as GameObject).GetComponent<Block>(), (pathList[i + 1] as GameObject).GetComponent<Block>());
                    // instanciar teia aqui quando for aranha
                    if (npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.spider)
                    {
                        // Same web preparation as the gap case, for the falling branch.
                        blockGrid[downBlock((pathList[i] as GameObject).GetComponent<Block>().ren), (pathList[i] as GameObject).GetComponent<Block>().col].GetComponent<Block>().prepareWeb();
                    }
                }
            }
            else if ((pathList[i - 1] as GameObject).GetComponent<Block>().ren < (pathList[i] as GameObject).GetComponent<Block>().ren)
            {
                // escalar
                if (i < pathList.Count - 1 && (pathList[i] as GameObject).GetComponent<Block>().ren < (pathList[i + 1] as GameObject).GetComponent<Block>().ren)
                {
                    (pathList[i] as GameObject).GetComponent<Block>().actionToTriger = "W";
                }
                else
                {
                    (pathList[i] as GameObject).GetComponent<Block>().actionToTriger = "C";
                    (pathList[i] as GameObject).GetComponent<Block>().directionToTriger = directionBetweenBlock((pathList[i - 1] as GameObject).GetComponent<Block>(), (pathList[i + 1] as GameObject).GetComponent<Block>());
                }
            }
            else
            {
                // cair na rede
                (pathList[i] as GameObject).GetComponent<Block>().actionToTriger = "W";
                (pathList[i] as GameObject).GetComponent<Block>().directionToTriger = directionBetweenBlock((pathList[i - 1] as GameObject).GetComponent<Block>(), (pathList[i] as GameObject).GetComponent<Block>());
            }
        }
        (pathList[pathList.Count - 1] as GameObject).GetComponent<Block>().actionToTriger = "S"; // inicio e fim
        (pathList[pathList.Count - 1] as GameObject).GetComponent<Block>().directionToTriger = directionBetweenBlock((pathList[pathList.Count - 2] as GameObject).GetComponent<Block>(), (pathList[pathList.Count - 1] as GameObject).GetComponent<Block>());
    }

    /// <summary>
    /// Measures how far origin's left and right climb points each are from destiny's walk point. It
    /// returns "R" when the left point is nearer, "L" when the right point is nearer, and "C" only
    /// on an exact tie. markPath stores the result, and correctPoint uses it to choose a side climb
    /// point.
    /// </summary>
    public string directionBetweenBlock(Block origin, Block destiny)
    {
        if (Vector3.Distance(origin.climbPointL.position, destiny.walkPoint.position) < Vector3.Distance(origin.climbPointR.position, destiny.walkPoint.position))
        {
            return "R";
        }else if (Vector3.Distance(origin.climbPointL.position, destiny.walkPoint.position) > Vector3.Distance(origin.climbPointR.position, destiny.walkPoint.position))
        {
            return "L";

        }
        return "C";
    }

    /// <summary>
    /// Chooses the Transform of actualBlock to use as this waypoint, or the walk point of the block
    /// at downBlock of its row, and tags it from the pair of action letters (actualBlock's and
    /// nextBlock's). Tags live on shared Transforms, so a later call can retag the same point.
    /// </summary>
    private Transform correctPoint(Block actualBlock, Block nextBlock)
    {
        // A missing next block marks the end of the path: the walk point is tagged Stand.
        if (nextBlock == null)
        {
            actualBlock.walkPoint.tag = "Stand";
            return actualBlock.walkPoint;
        }
        switch (actualBlock.actionToTriger)
        {
            case "G":
                actualBlock.walkPoint.tag = "Grab";
                // For the duplicated open start, the first copy (actualBlock == nextBlock) returns
                // the walk point and the second returns the centre climb point. The Grab tag is
                // written on the walk point in both cases.
                return (actualBlock == nextBlock) ? (actualBlock.walkPoint) : (actualBlock.climbPointC);
            case "P":
            case "Q":
                // The three endurance copies are handled as follows. The first has "P" and its
                // next copy, the same Block, also reads "P", so that letter becomes "Q", which
                // changes actualBlock as well; it returns a side climb point tagged Fall. The
                // second then reads "Q"/"Q" and returns the walk point of the block at downBlock,
                // tagged Climb. The third sees the next distinct block and, unless that block has
                // "P" or "Q", returns the opposite climb point tagged Walk.
                switch (nextBlock.actionToTriger)
                {
                    case "P":
                        nextBlock.actionToTriger = "Q";
                        // Direction "L" uses climbPointL; any other direction uses climbPointR.
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointL.tag = "Fall";
                            return actualBlock.climbPointL;
                        }
                        else
                        {
                            actualBlock.climbPointR.tag = "Fall";
                            return actualBlock.climbPointR;
                        }
                    case "Q":
                        blockGrid[downBlock(actualBlock.ren), actualBlock.col].GetComponent<Block>().walkPoint.tag = "Climb";
                        return blockGrid[downBlock(actualBlock.ren), actualBlock.col].GetComponent<Block>().walkPoint;
                    default:
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointR.tag = "Walk";
                            return actualBlock.climbPointR;
                        }
                        else
                        {
                            actualBlock.climbPointL.tag = "Walk";
                            return actualBlock.climbPointL;
                        }
                }
            // A "W" entry always returns its own walk point; only the tag depends on the next
            // letter. Before a "J", an endurance NPC gets Fall instead of Jump, and any unlisted
            // letter gives Walk.
            case "W":
                switch (nextBlock.actionToTriger)
                {
                    case "W":
                    case "S":
                        actualBlock.walkPoint.tag = "Walk";
                        return actualBlock.walkPoint;
                    case "J":
                        if (npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.endurance)
                        {
                            actualBlock.walkPoint.tag = "Fall";
                            return actualBlock.walkPoint;
                        }
                        else
                        {
                            actualBlock.walkPoint.tag = "Jump";
                            return actualBlock.walkPoint;
                        }
                    case "C":
                        actualBlock.walkPoint.tag = "Climb";
                        return actualBlock.walkPoint;
                    case "F":
                    case "P":
                        actualBlock.walkPoint.tag = "Walk";
                        return actualBlock.walkPoint;
                    default:
                        actualBlock.walkPoint.tag = "Walk";
                        return actualBlock.walkPoint;
                }
            // Before "W", "S", "J" or "C", an endurance NPC targets the walk point of the block at
            // downBlock, tagged Climb. Other NPCs use the jump point, tagged Fall, Jump or Climb
            // to match the next letter. Before "F", "P" or any other letter, the jump point is
            // tagged Fall.
            case "J":
                switch (nextBlock.actionToTriger)
                {
                    case "W":
                    case "S":
                        if (npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.endurance)
                        {
                            blockGrid[downBlock(actualBlock.ren), actualBlock.col].GetComponent<Block>().walkPoint.tag = "Climb";
                            return blockGrid[downBlock(actualBlock.ren), actualBlock.col].GetComponent<Block>().walkPoint;
                        }
                        else
                        {
                            actualBlock.jumpPoint.tag = "Fall";
                            return actualBlock.jumpPoint;
                        }
                    case "J":
                        if (npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.endurance)
                        {
                            blockGrid[downBlock(actualBlock.ren), actualBlock.col].GetComponent<Block>().walkPoint.tag = "Climb";
                            return blockGrid[downBlock(actualBlock.ren), actualBlock.col].GetComponent<Block>().walkPoint;
                        }
                        else
                        {
                            actualBlock.jumpPoint.tag = "Jump";
                            return actualBlock.jumpPoint;
                        }
                    case "C":
                        if (npcChar.GetComponent<NPC>().typeNpc == NPC.npcType.endurance)
                        {
                            blockGrid[downBlock(actualBlock.ren), actualBlock.col].GetComponent<Block>().walkPoint.tag = "Climb";
                            return blockGrid[downBlock(actualBlock.ren), actualBlock.col].GetComponent<Block>().walkPoint;
                        }
                        else
                        {
                            actualBlock.jumpPoint.tag = "Climb";
                            return actualBlock.jumpPoint;
                        }
                    case "F":
                    case "P":
                        actualBlock.jumpPoint.tag = "Fall";
                        return actualBlock.jumpPoint;
                    default:
                        actualBlock.jumpPoint.tag = "Fall";
                        return actualBlock.jumpPoint;
                }
            // A "C" entry returns the climb point opposite its direction: "L" gives climbPointR,
            // anything else gives climbPointL. The tag follows the next letter: Walk for "W" or
            // "S", Jump for "J", Climb for "C", Fall for "F", and Walk otherwise.
            case "C":
                switch (nextBlock.actionToTriger)
                {
                    case "W":
                    case "S":
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointR.tag = "Walk";
                            return actualBlock.climbPointR;
                        }
                        else
                        {
                            actualBlock.climbPointL.tag = "Walk";
                            return actualBlock.climbPointL;
                        }
                    case "J":
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointR.tag = "Jump";
                            return actualBlock.climbPointR;
                        }
                        else
                        {
                            actualBlock.climbPointL.tag = "Jump";
                            return actualBlock.climbPointL;
                        }
                    case "C":
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointR.tag = "Climb";
                            return actualBlock.climbPointR;
                        }
                        else
                        {
                            actualBlock.climbPointL.tag = "Climb";
                            return actualBlock.climbPointL;
                        }
                    case "F":
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointR.tag = "Fall";
                            return actualBlock.climbPointR;
                        }
                        else
                        {
                            actualBlock.climbPointL.tag = "Fall";
                            return actualBlock.climbPointL;
                        }
                    default:
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointR.tag = "Walk";
                            return actualBlock.climbPointR;
                        }
                        else
                        {
                            actualBlock.climbPointL.tag = "Walk";
                            return actualBlock.climbPointL;
                        }
                }
            // An "F" entry returns the climb point on the same side as its direction, tagged Fall,
            // when the next letter is "W", "S", "J", "C" or "F". Any other next letter falls back
            // to the walk point tagged Walk.
            case "F":
                switch (nextBlock.actionToTriger)
                {
                    case "W":
                    case "S":
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointL.tag = "Fall";
                            return actualBlock.climbPointL;
                        }
                        else
                        {
                            actualBlock.climbPointR.tag = "Fall";
                            return actualBlock.climbPointR;
                        }
                    case "J":
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointL.tag = "Fall";
                            return actualBlock.climbPointL;
                        }
                        else
                        {
                            actualBlock.climbPointR.tag = "Fall";
                            return actualBlock.climbPointR;
                        }
                    case "C":
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointL.tag = "Fall";
                            return actualBlock.climbPointL;
                        }
                        else
                        {
                            actualBlock.climbPointR.tag = "Fall";
                            return actualBlock.climbPointR;
                        }
                    case "F":
                        if (actualBlock.directionToTriger == "L")
                        {
                            actualBlock.climbPointL.tag = "Fall";
                            return actualBlock.climbPointL;
                        }
                        else
                        {
                            actualBlock.climbPointR.tag = "Fall";
                            return actualBlock.climbPointR;
                        }
                    default:
                        actualBlock.walkPoint.tag = "Walk";
                        return actualBlock.walkPoint;
                }
            // Any other letter on actualBlock, including "S", gives the walk point tagged Stand.
            default:
                actualBlock.walkPoint.tag = "Stand";
                return actualBlock.walkPoint;
        }
    }
    /// <summary>
    /// Returns -1 when a is strictly largest, +1 when c is strictly largest, and 0 when b is
    /// strictly largest or all three are equal. Ties between two leading values reach the later
    /// checks. For example, (3, 0, 3) gives 1 because b is 0, while (3, 2, 3) and (2, 2, 1) give 0.
    /// </summary>
    private int bigger(int a, int b, int c)
    {
        if (a > b && a > c)
        {
            return -1;
        }
        else if (b > a && b > c || a == b && b == c)
        {
            return 0;
        }
        else if (c > a && c > b)
        {
            return 1;
        }
        else if (b == 0)
        { // caso o path seja todo zero
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Scans rows 0 to ren-2 and gives every block that shares its color with no neighbour the
    /// color of a random neighbour. The top row is never changed. Recoloring takes effect
    /// immediately, so a block changed earlier in the scan counts as a neighbour for later checks.
    /// </summary>
    private void reduceFragmentation()
    {
        for (int i = 0; i < ren - 1; i++)
        {
            for (int j = 0; j < col; j++)
            {
                if (!hasEqualNeighbor(i, j))
                {
                    blockGrid[i, j].GetComponent<Block>().setMaterial(getRandNeighborColor(i, j));
                }
            }
        }
    }

    /// <summary>
    /// For r &gt; 0, compares the block with its leftBlock, rightBlock, upBlock and downBlock
    /// neighbours. On row 0 the downBlock neighbour is not compared.
    /// </summary>
    private bool hasEqualNeighbor(int r, int c)
    {
        if (r > 0)
        {
            if (blockGrid[r, c].GetComponent<Block>().color == blockGrid[r, leftBlock(c)].GetComponent<Block>().color ||
            blockGrid[r, c].GetComponent<Block>().color == blockGrid[r, rightBlock(c)].GetComponent<Block>().color ||
            blockGrid[r, c].GetComponent<Block>().color == blockGrid[upBlock(r), c].GetComponent<Block>().color ||
            blockGrid[r, c].GetComponent<Block>().color == blockGrid[downBlock(r), c].GetComponent<Block>().color)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (blockGrid[r, c].GetComponent<Block>().color == blockGrid[r, leftBlock(c)].GetComponent<Block>().color ||
            blockGrid[r, c].GetComponent<Block>().color == blockGrid[r, rightBlock(c)].GetComponent<Block>().color ||
            blockGrid[r, c].GetComponent<Block>().color == blockGrid[upBlock(r), c].GetComponent<Block>().color)
            {
                return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Maps the truncated random draw to the left, right, upBlock or downBlock neighbour. Any value
    /// not matched by the switch returns the left neighbour's color. On row 0 this can copy the
    /// downBlock neighbour, which hasEqualNeighbor did not compare.
    /// </summary>
    private int getRandNeighborColor(int r, int c)
    {
        int rand = 0;
        rand = (int)Random.Range(0f, 3f);

        switch (rand)
        {
            case 0:
                return blockGrid[r, leftBlock(c)].GetComponent<Block>().color;
            case 1:
                return blockGrid[r, rightBlock(c)].GetComponent<Block>().color;
            case 2:
                return blockGrid[upBlock(r), c].GetComponent<Block>().color;
            case 3:
                return blockGrid[downBlock(r), c].GetComponent<Block>().color;

        }
        return blockGrid[r, leftBlock(c)].GetComponent<Block>().color;
    }

    void setStaticDivisionBlocks()
    {
    }

    /// <summary>
    /// Waits 0.1 s and then checks touchCoolDown. If it is set, every non-null NPC gets a fresh
    /// findInvaderPath route and starts moving. If not, a new copy of this coroutine is started, so
    /// the check repeats every 0.1 s until the flag is set.
    /// </summary>
    IEnumerator invaderPathCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        if (touchCoolDown)
        {
            for (int i = 0; i < NpcChars.Length; i++)
            {
                if (NpcChars[i] != null)
                {
                    // npcChar must be assigned before findInvaderPath, because that method reads
                    // the NPC through this field rather than through its arguments.
                    npcChar = NpcChars[i];
                    // Snapping to the nearest block refreshes the NPC's row and column, which are
                    // then passed as the path's start cell.
                    npcChar.GetComponent<NPC>().updateToNearestBlock();
                    npcChar.GetComponent<NPC>().newWalkPath(findInvaderPath(npcChar.GetComponent<NPC>().ren, npcChar.GetComponent<NPC>().col));
                    npcChar.GetComponent<NPC>().moveOnPath();
                }
            }
            yield return new WaitForSeconds(0.1f); //tempo pra proxima jogada
        }
        else
        {
            StartCoroutine(invaderPathCoroutine());
        }
    }

    /// <summary>
    /// Sets danger when any NPC stands at row ren-4 or higher; with 20 rows, for example, that is
    /// rows 16 to 19. Danger starts the last-moves animation unless it is already achieved. Without
    /// danger, and with looseConditions["moves"] above 5, an achieved last-moves state is cleared
    /// and idle plays. Nothing happens while NpcChars is null or empty, or while the end sequence
    /// runs.
    /// </summary>
    public void checkDangerousNPC()
    {
        if (NpcChars != null && NpcChars.Length > 0 && !GameControll.instance.towerControll.endSecuence)
        {
            // danger is recomputed from false on every call, so it reflects only the current
            // positions.
            danger = false;
            for (int i = 0; i < NpcChars.Length; i++)
            {
                if (NpcChars[i] != null && NpcChars[i].GetComponent<NPC>().ren >= (ren - 4))
                {
                    danger = true;
                }
            }
            if (danger)
            {
                if (!(GameControll.instance.cameraControll.gameHuds.tigerControl.lastMovesAchived))
                {
                    GameControll.instance.cameraControll.gameHuds.tigerControl.playLastMoves();
                }
            }
            else
            {
                if ((int)GameControll.instance.dataBase.looseConditions["moves"] > 5)
                {
                    if (GameControll.instance.cameraControll.gameHuds.tigerControl.lastMovesAchived)
                    {
                        GameControll.instance.cameraControll.gameHuds.tigerControl.lastMovesFlag = false;
                        GameControll.instance.cameraControll.gameHuds.tigerControl.lastMovesAchived = false;
                        GameControll.instance.cameraControll.gameHuds.tigerControl.playIdle();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds npcChar's route as Transforms. It starts at the model's current position, may
    /// sidestep along row r to the nearer column that passes the distance test, then adds one
    /// waypoint per row from r+1 to the top. Static blocks contribute their spawn point instead of
    /// their walk point, and blocks busy falling are left out.
    /// </summary>
    public Transform[] findInvaderPath(int r, int c)
    {
        Transform[] path;
        System.Collections.ArrayList pathArrayList = new System.Collections.ArrayList();
        int j = c;
        int neighborDistance = 0;
        int neighborDistanceL = 0;
        int neighborDistanceR = 0;

        // The NPC's actualPosition Transform is moved onto the model and becomes the first
        // waypoint, tagged Scale.
        npcChar.GetComponent<NPC>().actualPosition.position = npcChar.GetComponent<NPC>().npcModel.position;
        npcChar.GetComponent<NPC>().actualPosition.tag = "Scale";
        pathArrayList.Add(npcChar.GetComponent<NPC>().actualPosition);

        // Acha a coluna disponivel mais proxima

        // testa a primeira coluna
        findColumnCounter = 0;
        // A result below 1000 makes the NPC look for another column. Otherwise it climbs column c
        // directly.
        neighborDistance = distanceToDetachedBlockOnThisColumn(r, c);
        if (neighborDistance < 1000)
        {
            // testa todas as colunas a sua esquerda ate uma dar pau
            findColumnCounter = 0;
            // Both searches share findColumnCounter, so it is reset before each one. See
            // findNearestSafeColR for how the step counts are formed.
            neighborDistanceL = findNearestSafeColL(r, c);

            // testa todas as colunas a sua direita ate uma dar pau
            findColumnCounter = 0;
            neighborDistanceR = findNearestSafeColR(r, c);

            // Ties are broken toward the right by making the left count one larger. For example, L
            // = 2 and R = 2 become L = 3, so the NPC steps right twice. A count of col or more
            // means that side is blocked, and if both sides are blocked no sidestep happens.
            if (neighborDistanceL == neighborDistanceR && neighborDistanceL < col)
            {
                neighborDistanceL = neighborDistanceL + 1;
            }

            if (neighborDistanceL > neighborDistanceR && neighborDistanceR < col)
            {
                // The start and every column passed are tagged ScaleLR, and the final column is
                // retagged Scale. Because the list holds Transform references, the entry already
                // added for that column shows the new tag.
                blockGrid[r, c].GetComponent<Block>().walkPoint.tag = "ScaleLR";
                for (int i = 0; i < neighborDistanceR; i++)
                {
                    j = rightBlock(j);
                    blockGrid[r, j].GetComponent<Block>().walkPoint.tag = "ScaleLR";
                    if (!blockGrid[r, j].GetComponent<Block>().isBussyFalling)
                    {
                        if (!blockGrid[r, j].GetComponent<Block>().staticBlock)
                        {
                            pathArrayList.Add(blockGrid[r, j].GetComponent<Block>().walkPoint);
                        }
                        else
                        {
                            pathArrayList.Add(blockGrid[r, j].GetComponent<Block>().spawnPoint);
                        }
                    }
                }
                blockGrid[r, j].GetComponent<Block>().walkPoint.tag = "Scale";
            }
            else if (neighborDistanceL < neighborDistanceR && neighborDistanceL < col)
            {
                // Mirror of the right-hand sidestep, stepping with leftBlock.
                blockGrid[r, c].GetComponent<Block>().walkPoint.tag = "ScaleLR";
                for (int i = 0; i < neighborDistanceL; i++)
                {
                    j = leftBlock(j);
                    blockGrid[r, j].GetComponent<Block>().walkPoint.tag = "ScaleLR";
                    if (!blockGrid[r, j].GetComponent<Block>().isBussyFalling)
                    {
                        if (!blockGrid[r, j].GetComponent<Block>().staticBlock)
                        {
                            pathArrayList.Add(blockGrid[r, j].GetComponent<Block>().walkPoint);
                        }
                        else
                        {
                            pathArrayList.Add(blockGrid[r, j].GetComponent<Block>().spawnPoint);
                        }
                    }
                }
                blockGrid[r, j].GetComponent<Block>().walkPoint.tag = "Scale";
            }
        }

        // manda pra cima
        for (int i = r + 1; i < ren; i++)
        {
            // When a static block with an ornament lies ahead, the NPC detours. The row index goes
            // back via downBlock. That row's walk point is removed from the list and re-added
            // tagged ScaleLR. j then moves one column to a random side, switching to the other
            // side if the chosen column's distance result is below 1000. The same row in the new
            // column is added normally below, and the climb continues upward from there.
            if (blockGrid[i, j].GetComponent<Block>().staticBlock && blockGrid[i, j].GetComponent<Block>().ornamentInstance != null)
            {
                //encontrou um bloco de banner - vai pra baixo e verifica o lado para fazer o caminho
                i = downBlock(i);
                // remove caminho
                pathArrayList.Remove(blockGrid[i, j].GetComponent<Block>().walkPoint);
                // Truncating a float from 0 to 1.99 yields 0 or 1, so each side is picked about
                // half the time.
                int rand = (int)Random.Range(0, 1.99f);

                blockGrid[i, j].GetComponent<Block>().walkPoint.tag = "ScaleLR";
                if (!blockGrid[i, j].GetComponent<Block>().isBussyFalling)
                {
                    if (!blockGrid[i, j].GetComponent<Block>().staticBlock)
                    {
                        pathArrayList.Add(blockGrid[i, j].GetComponent<Block>().walkPoint);
                    }
                    else
                    {
                        pathArrayList.Add(blockGrid[i, j].GetComponent<Block>().spawnPoint);
                    }
                }
                int tempXcol = j;
                if (rand == 0)
                {
                    j = rightBlock(tempXcol);
                    if (distanceToDetachedBlockOnThisColumn(i, j) < 1000)
                    {
                        j = leftBlock(tempXcol);
                    }
                }
                else
                {
                    j = leftBlock(tempXcol);
                    if (distanceToDetachedBlockOnThisColumn(i, j) < 1000)
                    {
                        j = rightBlock(tempXcol);
                    }
                }
            }
            blockGrid[i, j].GetComponent<Block>().walkPoint.tag = "Scale";
            if (!blockGrid[i, j].GetComponent<Block>().isBussyFalling)
            {
                if (!blockGrid[i, j].GetComponent<Block>().staticBlock)
                {
                    pathArrayList.Add(blockGrid[i, j].GetComponent<Block>().walkPoint);
                }
                else
                {
                    pathArrayList.Add(blockGrid[i, j].GetComponent<Block>().spawnPoint);
                }
            }
        }
        // The list is copied into an array in insertion order; the first waypoint is the
        // actualPosition point.
        path = new Transform[pathArrayList.Count];
        int k = 0;
        foreach (Transform trans in pathArrayList)
        {
            path[k] = trans;
            k += 1;
        }
        return path;
    }


    /// <summary>
    /// Counts steps to the right from c until it reaches a column whose
    /// distanceToDetachedBlockOnThisColumn result is exactly 1000; each recursion adds 1. A static
    /// or ornamented block met after the first column returns col, pushing the total to col or
    /// more. Reaching col calls ends the search. With 8 columns: if c+1 is busy and c+2 gives 1000,
    /// the result is 2; if c+1 is static, it is 8 + 1 = 9.
    /// </summary>
    private int findNearestSafeColR(int r, int c)
    {
        // findColumnCounter counts calls and must be reset by the caller. Because of it, the
        // starting column's own static state is ignored.
        findColumnCounter += 1;

        if (blockGrid[r, c].GetComponent<Block>().staticBlock || blockGrid[r, c].GetComponent<Block>().ornamentInstance != null)
        {
            if (findColumnCounter > 1)
            {
                return col;
            }
        }

        //verifica disponibilidade da coluna
        if (distanceToDetachedBlockOnThisColumn(r, c) == 1000)
        {
            return 0;
        }
        // travah
        if (findColumnCounter >= col)
        {
            return 0;
        }
        else
        {
            return findNearestSafeColR(r, rightBlock(c)) + 1;
        }
    }

    /// <summary>
    /// Same counting as findNearestSafeColR, stepping with leftBlock, with the same results for the
    /// same layouts mirrored.
    /// </summary>
    private int findNearestSafeColL(int r, int c)
    {
        findColumnCounter += 1;

        if (blockGrid[r, c].GetComponent<Block>().staticBlock || blockGrid[r, c].GetComponent<Block>().ornamentInstance != null)
        {
            if (findColumnCounter > 1)
            {
                return col;
            }
        }

        //verifica disponibilidade da coluna
        if (distanceToDetachedBlockOnThisColumn(r, c) == 1000)
        {
            return 0;
        }

        // travah
        if (findColumnCounter >= col)
        {
            return 0;
        }
        else
        {
            return findNearestSafeColL(r, leftBlock(c)) + 1;
        }
    }
}
