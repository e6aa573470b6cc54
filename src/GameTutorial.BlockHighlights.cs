/*
 * Enlarges blocks or their power-ups on the tower's block grid for one tutorial step, and marks
 * the block the player should act on. tutorialDefend gets a step number and does nothing unless
 * disableTutorial is false, the level in play equals maxLevel, and neither a special event nor a
 * DLC map is active. When those hold, at most one branch matches the maxLevel and step pair. That
 * branch may first place a tutorial object or power-up. It then calls tutorialScale or
 * tutorialPUScale on fixed cells and passes one block's climbPointR position to tutorialMarkBlock.
 * Later steps of some levels call resetScale on cells enlarged in earlier steps, so a level's
 * steps are meant to arrive in increasing tIndex order.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class GameTutorial : MonoBehaviour
{
    /// <summary>
    /// Handles step tIndex of the level numbered maxLevel. The branches are separate ifs, not
    /// else-ifs, but no maxLevel and tIndex pair is tested twice, so at most one branch acts per
    /// call. A pair with no branch does nothing and returns normally: tIndex 0, step 2 of level 10,
    /// or any level not listed. The method never reads GameControll.instance.level beyond the
    /// guard, so every branch keys on maxLevel alone.
    /// </summary>
    public void tutorialDefend(int tIndex)
    {
        // Master switch: when disableTutorial is true, no cell is enlarged or reset, no object is
        // placed and no marker moves, whatever tIndex is.
        if(disableTutorial == false)
        {
            // All three conditions must hold. Because the branches test maxLevel, requiring level
            // to equal maxLevel makes them apply only to the highest level reached. For example,
            // playing level 2 while maxLevel is 5 runs none of the level 2 steps.
            if(GameControll.instance.level == GameControll.instance.maxLevel && GameControll.instance.specialEvent == false && GameControll.instance.dlcMap == false)
            {
                // The level 1 branch has no tIndex test, so every step number enlarges [5,0] and
                // [6,0] again and moves the marker to [5,0] again.
                if(GameControll.instance.maxLevel == 1)
                {
                    // Every grid access goes through GetComponent<Block>(). If a cell has no
                    // Block, that returns null and the member call right after it throws. Across
                    // all branches the first index reaches 10 and the second reaches 29, so the
                    // grid must be at least 11 by 30 or the access throws an index exception.
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    // The marker goes to the world position of the block's climbPointR transform,
                    // not to the block's own transform.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 2 enlarges five cells with first index 7 and second indices 28,
                // 29, 0, 1 and 2. Step 2 then searches exactly these five cells for a power-up.
                if(GameControll.instance.maxLevel == 2 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 2].GetComponent<Block>().tutorialScale();
                    // The marker points at [7,0], the third of the five enlarged cells in the
                    // listed order.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 picks one of the five step-1 cells by testing powerUpInstance on each in
                // turn, then enlarges only that cell's power-up.
                if(GameControll.instance.maxLevel == 2 && tIndex == 2)
                {
                    // If none of the five cells holds a power-up, this starting value stays, and
                    // [7,0] is enlarged and marked.
                    int blockY = 0;

                    // The checks are not exclusive. Each later match overwrites blockY, so the
                    // last cell in the order 28, 29, 0, 1, 2 that holds a power-up wins. For
                    // example, with power-ups on [7,29] and [7,1], blockY ends as 1 and [7,1] is
                    // chosen.
                    if(GameControll.instance.towerControll.blockGrid[7,28].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 28;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 29;
                    }
                    // A power-up on [7,0] sets blockY to 0, the same as the starting value, so an
                    // empty search and a find at [7,0] give the same result.
                    if (GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 0;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 1;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 2].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 2;
                    }

                    // The same blockY drives both the enlargement and the marker, so the pointer
                    // always sits on the chosen power-up cell.
                    GameControll.instance.towerControll.blockGrid[7, blockY].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, blockY].GetComponent<Block>().climbPointR.position);
                }
                // Step 4 of level 2 enlarges the cells in second index 0 with first index 2
                // through 6. Step 5 searches exactly these cells for a power-up.
                if(GameControll.instance.maxLevel == 2 && tIndex == 4)
                {
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialScale();
                    // The marker points at [4,0], the middle of the first-index range 2 to 6.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 5 works like step 2 but scans along the first index of the grid instead of
                // the second.
                if(GameControll.instance.maxLevel == 2 && tIndex == 5)
                {
                    // In this branch, blockY is used as the first index of blockGrid, with the
                    // second index fixed at 0.
                    int blockY = 0;

                    // The checks run in the order 3, 2, 6, 5, 4, and the last match wins. A
                    // power-up on [4,0] therefore beats any other, and power-ups on [3,0] and
                    // [6,0] alone leave blockY at 6.
                    if (GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 3;
                    }
                    if (GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 2;
                    }
                    if (GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 6;
                    }
                    if (GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 5;
                    }
                    if (GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 4;
                    }

                    // Only the chosen cell is enlarged as a power-up. The four other cells keep
                    // their step-4 enlargement.
                    GameControll.instance.towerControll.blockGrid[blockY, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 3 enlarges a three-by-three group. The first indices are 5 to 7
                // and the second indices are 29, 0 and 1. Step 2 searches the same nine cells.
                if(GameControll.instance.maxLevel == 3 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().tutorialScale();
                    // The marker points at [5,29], the first cell of the group in listed order.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 tracks both indexes, because the nine candidate cells differ in both
                // dimensions.
                if(GameControll.instance.maxLevel == 3 && tIndex == 2)
                {
                    // Both indexes start at 0 and only change when a listed cell holds a power-up.
                    int blockX = 0;
                    int blockY = 0;

                    // The checks walk second index 29, then 0, then 1, and within each go from
                    // first index 5 to 7. The last cell that holds a power-up wins. For example,
                    // power-ups on [7,29] and [6,0] leave blockX 6 and blockY 0.
                    if (GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 5;
                        blockY = 29;
                    }
                    if (GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 6;
                        blockY = 29;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 7;
                        blockY = 29;
                    }
                    if (GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 5;
                        blockY = 0;
                    }
                    if (GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 6;
                        blockY = 0;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 7;
                        blockY = 0;
                    }
                    if (GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 5;
                        blockY = 1;
                    }
                    if (GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 6;
                        blockY = 1;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 7;
                        blockY = 1;
                    }

                    // Only the found cell's power-up is enlarged. The other eight cells keep their
                    // step-1 enlargement.
                    GameControll.instance.towerControll.blockGrid[blockX, blockY].GetComponent<Block>().tutorialPUScale();
                    // The marker keeps first index 5 and uses the found second index. For example,
                    // if [7,0] holds the power-up, [7,0] is enlarged but the pointer goes to
                    // [5,0].
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, blockY].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 4 is the level 3 pattern widened to first indices 5 to 8, giving
                // twelve cells over second indices 29, 0 and 1.
                if(GameControll.instance.maxLevel == 4 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[8, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[8, 1].GetComponent<Block>().tutorialScale();
                    // The marker points at [5,29], the first cell of the twelve.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 searches the twelve cells enlarged in step 1 for a power-up.
                if(GameControll.instance.maxLevel == 4 && tIndex == 2)
                {
                    // Both indexes start at 0 and only change on a match.
                    int blockX = 0;
                    int blockY = 0;

                    // The checks walk second index 29, then 0, then 1, and within each go from
                    // first index 5 to 8. The last match wins. For example, power-ups on [8,29]
                    // and [5,1] leave blockX 5 and blockY 1.
                    if (GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 5;
                        blockY = 29;
                    }
                    if (GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 6;
                        blockY = 29;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 7;
                        blockY = 29;
                    }
                    if (GameControll.instance.towerControll.blockGrid[8, 29].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 8;
                        blockY = 29;
                    }
                    if (GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 5;
                        blockY = 0;
                    }
                    if (GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 6;
                        blockY = 0;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 7;
                        blockY = 0;
                    }
                    if (GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 8;
                        blockY = 0;
                    }
                    if (GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 5;
                        blockY = 1;
                    }
                    if (GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 6;
                        blockY = 1;
                    }
                    if (GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 7;
                        blockY = 1;
                    }
                    if (GameControll.instance.towerControll.blockGrid[8, 1].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockX = 8;
                        blockY = 1;
                    }

                    // Only the found cell's power-up is enlarged.
                    GameControll.instance.towerControll.blockGrid[blockX, blockY].GetComponent<Block>().tutorialPUScale();
                    // As in level 3, the marker keeps first index 5 and takes the found second
                    // index. A power-up on [8,0] gives a pointer at [5,0].
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, blockY].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 5 enlarges the power-ups on two cells sharing first index 5, at
                // second indices 29 and 0, and marks the second of them.
                if(GameControll.instance.maxLevel == 5 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 6 enlarges four blocks with first index 6 and the power-ups of
                // four cells with first index 5, all over second indices 28, 29, 0 and 1.
                if(GameControll.instance.maxLevel == 6 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().tutorialPUScale();
                    // The marker points at [6,28], one end of the enlarged first-index-6 run.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 28].GetComponent<Block>().climbPointR.position);
                }
                // Level 10 has branches for steps 1 and 3 only. Step 2 of level 10 matches nothing
                // and changes nothing.
                if(GameControll.instance.maxLevel == 10 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 enlarges second-index-0 cells with first index 3 down to 0. [4,0] from
                // step 1 is not reset here, so it stays enlarged alongside them.
                if(GameControll.instance.maxLevel == 10 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[1, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[0, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().climbPointR.position);
                }
                // Level 11 has a branch only for step 2, which enlarges and marks the single cell
                // [5,1].
                if(GameControll.instance.maxLevel == 11 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().climbPointR.position);
                }
                // Level 13 has a branch only for step 2, which enlarges and marks the single cell
                // [6,1].
                if(GameControll.instance.maxLevel == 13 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 14 enlarges blocks with first index 6 at second indices 29, 0, 1
                // and 2. It enlarges power-ups with first index 5 at second indices 0 and 1. The
                // marker goes to [6,0]. Levels 24 and 34 repeat this exact set in their step 1.
                if(GameControll.instance.maxLevel == 14 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 15 enlarges four blocks with first index 6, at second indices
                // 29, 0, 1 and 2.
                if(GameControll.instance.maxLevel == 15 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[6,29].GetComponent<Block>().tutorialScale();
                    // Each cell's scaleBubbleTutorial call comes right after its tutorialScale and
                    // takes the same two indexes, so every enlarged block gets a matching bubble
                    // call.
                    GameControll.instance.towerControll.scaleBubbleTutorial(6,29);

                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.scaleBubbleTutorial(6, 0);

                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.scaleBubbleTutorial(6, 1);

                    GameControll.instance.towerControll.blockGrid[6, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.scaleBubbleTutorial(6, 2);

                    // The marker points at [6,0], the second of the four cells in listed order.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().climbPointR.position);
                }
                // Level 17 has a branch only for step 2, which enlarges and marks the single cell
                // [8,0].
                if(GameControll.instance.maxLevel == 17 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 21 enlarges the power-up on [5,0] and marks it. Steps 2 and 3
                // build on that cell.
                if(GameControll.instance.maxLevel == 21 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 adds [5,28] and [5,29] beside the enlarged [5,0] and moves the marker to
                // [5,29].
                if(GameControll.instance.maxLevel == 21 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 resets exactly the three cells enlarged in steps 1 and 2, leaving none of
                // this level's cells enlarged and placing no new marker.
                if(GameControll.instance.maxLevel == 21 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().resetScale();
                }
                // Level 23 has a branch only for step 2, which enlarges [5,29] and [5,0] and marks
                // [5,0].
                if(GameControll.instance.maxLevel == 23 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 24 matches level 14 step 1 cell for cell.
                if(GameControll.instance.maxLevel == 24 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 repeats step 1's enlargements, but [5,0] and [5,1] get tutorialScale
                // instead of tutorialPUScale. No tutorialMarkBlock call is made, so the marker is
                // not moved.
                if(GameControll.instance.maxLevel == 24 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialScale();
                }
                // Level 27 has a branch only for step 2, which enlarges and marks the single cell
                // [5,0].
                if(GameControll.instance.maxLevel == 27 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 of level 30 follows the level 15 pattern with first index 2 instead of 6.
                // Each of the four cells gets tutorialScale followed by scaleBubbleTutorial with
                // the same indexes.
                if(GameControll.instance.maxLevel == 30 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[2, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.scaleBubbleTutorial(2, 29);

                    GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.scaleBubbleTutorial(2, 0);

                    GameControll.instance.towerControll.blockGrid[2, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.scaleBubbleTutorial(2, 1);

                    GameControll.instance.towerControll.blockGrid[2, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.scaleBubbleTutorial(2, 2);

                    // The marker points at [2,0], the second of the four cells in listed order.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 34 matches level 14 step 1 cell for cell.
                if(GameControll.instance.maxLevel == 34 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges power-ups with first index 3 at second indices 0, 1 and 29.
                // Nothing from step 1 is reset first, so both sets stay enlarged.
                if(GameControll.instance.maxLevel == 34 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[3, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[3, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 46 enlarges blocks [6,29], [6,0], [6,1] and [5,29], and
                // power-ups on [5,0] and [5,1]. The marker goes to the power-up cell [5,0].
                if(GameControll.instance.maxLevel == 46 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges power-ups on [7,0] and [8,0] and marks [7,0].
                if(GameControll.instance.maxLevel == 46 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 resets only the two cells from step 2. The step-1 cells are left as they
                // were.
                if(GameControll.instance.maxLevel == 46 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 58 puts a power-up on [6,0] before enlarging anything, so the
                // tutorialPUScale on that cell acts on the newly placed power-up.
                if(GameControll.instance.maxLevel == 58 && tIndex == 1)
                {
                    // hSelectSize on towerControll is set to 10 before the power-up is built from
                    // getMinCombinationForArrows.
                    GameControll.instance.towerControll.hSelectSize = 10;
                    // The type comes from passing getMinCombinationForArrows through
                    // translatePowerUpType. The block's own color is passed back in, so setPowerUp
                    // is called with [6,0]'s current color.
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().setPowerUp(GameControll.instance.towerControll.translatePowerUpType(GameControll.instance.towerControll.getMinCombinationForArrows()), GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().color);
                    // Cells [6,29] and [6,1] on either side get plain block enlargement, while the
                    // middle cell [6,0] gets its power-up enlarged.
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 71 enlarges eight cells: first indices 4 and 3, each at second
                // indices 28, 29, 0 and 1. The marker goes to [4,0].
                if(GameControll.instance.maxLevel == 71 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[4, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 resets only the first-index-3 cells from step 1, so the four
                // first-index-4 cells stay enlarged. No marker call is made.
                if(GameControll.instance.maxLevel == 71 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[3, 28].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[3, 29].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[3, 1].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 89 enlarges power-ups on [6,29] and [6,0] and blocks [5,29] and
                // [5,0], and marks [5,0].
                if(GameControll.instance.maxLevel == 89 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 moves one row down in the first index. It enlarges power-ups on [5,29]
                // and [5,0], which step 1 had block-enlarged, adds blocks [4,29] and [4,0], and
                // marks [4,0].
                if(GameControll.instance.maxLevel == 89 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 resets only [6,29] and [6,0] from step 1. The first-index-5 and
                // first-index-4 cells keep their enlargement.
                if(GameControll.instance.maxLevel == 89 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().resetScale();
                }

                // Step 1 of level 111 places objects through addRandObject on [6,29] and [6,0]
                // before enlarging. The enlargement calls that follow therefore act on cells that
                // already hold the new objects.
                if(GameControll.instance.maxLevel == 111 && tIndex == 1)
                {
                    GameControll.instance.towerControll.addRandObject(6, 29, 0);
                    GameControll.instance.towerControll.addRandObject(6, 0, 0);
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    // The marker points at [7,29], the first enlarged cell in listed order.
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 moves the marker to [5,2] and resets all four cells enlarged in step 1.
                if(GameControll.instance.maxLevel == 111 && tIndex == 2)
                {
                    // The new target is enlarged and marked before the resets. Because the reset
                    // cells differ from [5,2], the order of these calls does not change which
                    // cells end up enlarged.
                    GameControll.instance.towerControll.blockGrid[5, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 2].GetComponent<Block>().climbPointR.position);
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 130 places an object through addBchameleon on [7,0] before
                // enlarging [7,0] and [6,0], so the enlargement includes the new object's cell.
                if(GameControll.instance.maxLevel == 130 && tIndex == 1)
                {
                    GameControll.instance.towerControll.addBchameleon(7,0,0);
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges [7,29] and marks it. The step-1 cells are not reset here.
                if(GameControll.instance.maxLevel == 130 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 resets only [7,29] from step 2.
                if(GameControll.instance.maxLevel == 130 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 143 places objects through addBbomb on [6,29] and [6,0]. It then
                // enlarges [6,0] and [7,0] and marks [6,0].
                if(GameControll.instance.maxLevel == 143 && tIndex == 1)
                {
                    GameControll.instance.towerControll.addBbomb(6, 29, 0);
                    GameControll.instance.towerControll.addBbomb(6, 0, 0);
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges and marks [4,29] without resetting the step-1 cells.
                if(GameControll.instance.maxLevel == 143 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 152 enlarges blocks [8,0] and [8,29] and power-ups on [7,0] and
                // [7,29], and marks [8,29].
                if(GameControll.instance.maxLevel == 152 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[8, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[8, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges the power-up on [6,28] and marks it. Nothing from step 1 is
                // reset.
                if(GameControll.instance.maxLevel == 152 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[6, 28].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 28].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 160 enlarges and marks the power-up on [4,1].
                if (GameControll.instance.maxLevel == 160 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[4, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 applies tutorialPUScale to [4,1] again and adds blocks with second index
                // 1 and first index 3 down to 0. The marker goes to [3,1].
                if (GameControll.instance.maxLevel == 160 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[4, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[3, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[2, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[1, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[0, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[3, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 resets only [4,1] and [0,1], the two ends of the run. [3,1], [2,1] and
                // [1,1] stay enlarged.
                if (GameControll.instance.maxLevel == 160 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[4, 1].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[0, 1].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 176 enlarges the first-index-2 cells at second indices 1, 0 and
                // 29, and marks [2,0].
                if(GameControll.instance.maxLevel == 176 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[2, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[2, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges the matching first-index-3 cells. It does not reset the step-1
                // cells.
                if(GameControll.instance.maxLevel == 176 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[3, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().climbPointR.position);
                }
                if(GameControll.instance.maxLevel == 176 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[8, 1].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 186 enlarges the power-up on [8,0] and blocks with first index 5
                // at second indices 0, 1 and 29. The marker goes to [5,0].
                if (GameControll.instance.maxLevel == 186 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 only enlarges [7,0]. No marker call is made, so the pointer stays where
                // step 1 put it.
                if (GameControll.instance.maxLevel == 186 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                }
                // Step 3 resets [8,0] from step 1 and [7,0] from step 2. The first-index-5 cells
                // stay enlarged.
                if (GameControll.instance.maxLevel == 186 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 201 enlarges blocks [4,29] and [5,29] and the power-up on [4,0],
                // and marks [4,29].
                if (GameControll.instance.maxLevel == 201 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 resets only the power-up cell [4,0]. The two blocks enlarged in step 1
                // stay enlarged.
                if (GameControll.instance.maxLevel == 201 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 212 enlarges first-index-3 blocks at second indices 0, 1 and 29
                // and the power-up on [4,0]. The marker goes to the power-up cell.
                if (GameControll.instance.maxLevel == 212 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 resets only the power-up cell [4,0].
                if (GameControll.instance.maxLevel == 212 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 226 enlarges the same cells as level 212 step 1, but marks [3,0]
                // instead of the power-up cell.
                if (GameControll.instance.maxLevel == 226 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().climbPointR.position);
                }
                // Level 226 has no step-2 branch. Step 3 resets the power-up cell [4,0].
                if (GameControll.instance.maxLevel == 226 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().resetScale();
                }
                // The level 251 branches come before the level 237 ones. Since each branch tests a
                // different maxLevel, their order in the method does not affect results.
                if (GameControll.instance.maxLevel == 251 && tIndex == 1)
                {
                    // Step 1 of level 251 enlarges power-ups on five cells spread over first
                    // indices 3, 6 and 7 and blocks [5,29] and [6,29]. The marker goes to [5,29].
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[7, 2].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 27].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[3, 3].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 applies tutorialPUScale again to [6,0], [7,28] and [7,2], enlarges blocks
                // [5,1] and [6,1], and marks [5,1]. No step-1 cell is reset.
                if (GameControll.instance.maxLevel == 251 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[7, 2].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 enlarges power-ups on [10,28] and [10,2] and blocks [10,1] and [9,2].
                // These are the largest first indices used anywhere in the method.
                if (GameControll.instance.maxLevel == 251 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[10, 28].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[10, 2].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[10, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[9, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[8, 2].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 237 enlarges blocks [6,0] and [7,0] and the power-up on [7,29],
                // and marks [7,0].
                if (GameControll.instance.maxLevel == 237 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 resets only the power-up cell [7,29].
                if (GameControll.instance.maxLevel == 237 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 276 enlarges and marks the single cell [7,1].
                if (GameControll.instance.maxLevel == 276 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges and marks [6,1]. [7,1] keeps its step-1 enlargement until step
                // 3.
                if (GameControll.instance.maxLevel == 276 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 enlarges [7,28], resets [7,1] from step 1 and moves the marker to [7,28].
                // [6,1] from step 2 stays enlarged.
                if (GameControll.instance.maxLevel == 276 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().resetScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().climbPointR.position);
                }
                // Step 4 resets [7,28] from step 3.
                if (GameControll.instance.maxLevel == 276 && tIndex == 4)
                {
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 328 enlarges power-ups on [5,0], [6,1] and [6,29] and blocks
                // [6,0] and [7,0], and marks [6,0].
                if(GameControll.instance.maxLevel == 328 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 calls tutorialPUScale on [6,0] and [7,0], both block-enlarged in step 1,
                // and moves the marker to [7,0].
                if(GameControll.instance.maxLevel == 328 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().climbPointR.position);

                }
                // Step 3 enlarges blocks [8,0] and [9,0] and applies tutorialPUScale to [7,0]
                // again, then marks [8,0].
                if(GameControll.instance.maxLevel == 328 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[9, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 4 resets [7,0], [8,0] and [9,0].
                if(GameControll.instance.maxLevel == 328 && tIndex == 4)
                {
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[9, 0].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 351 enlarges blocks [7,1] and [6,1] and power-ups on [5,1] and
                // [5,28], and marks [6,1].
                if(GameControll.instance.maxLevel == 351 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges blocks [8,1] and [9,1] and marks [8,1]. No step-1 cell is reset.
                if(GameControll.instance.maxLevel == 351 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[8, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[9, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[8, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 resets the two step-1 blocks [7,1] and [6,1] and applies tutorialPUScale
                // to [5,28] again. No marker call is made.
                if(GameControll.instance.maxLevel == 351 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().tutorialPUScale();
                }
                // Step 4 resets the two step-1 power-up cells [5,28] and [5,1]. [8,1] and [9,1]
                // from step 2 stay enlarged.
                if(GameControll.instance.maxLevel == 351 && tIndex == 4)
                {
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 426 enlarges the power-up on [4,0] without calling
                // tutorialMarkBlock, so the pointer is not moved.
                if(GameControll.instance.maxLevel == 426 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialPUScale();
                }
                // Step 2 resets [4,0] before enlarging [6,28] and [7,28], so only the new pair
                // stays enlarged. It then marks [7,28].
                if(GameControll.instance.maxLevel == 426 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[6, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 resets the pair from step 2, leaving no level 426 cell enlarged.
                if(GameControll.instance.maxLevel == 426 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[6, 28].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 434 enlarges [7,1], [8,1] and [8,0] and marks [7,1].
                if(GameControll.instance.maxLevel == 434 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[8, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 adds [9,1] and [10,1] to the enlarged run along second index 1. The
                // marker stays at [7,1].
                if(GameControll.instance.maxLevel == 434 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[9, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[10, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 resets [8,1] and [7,1], enlarges [8,29] and [7,29], and moves the marker
                // to [8,29]. [9,1] and [10,1] are not reset here.
                if(GameControll.instance.maxLevel == 434 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[8, 1].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[8, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[8, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 4 resets [9,1], [10,1], [8,29], [7,29] and [8,0].
                if(GameControll.instance.maxLevel == 434 && tIndex == 4)
                {
                    GameControll.instance.towerControll.blockGrid[9, 1].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[10, 1].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[8, 29].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[8, 0].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 501 enlarges blocks [3,29] and [4,29] and power-ups on [3,0],
                // [5,2] and [7,28], and marks [4,29].
                if(GameControll.instance.maxLevel == 501 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[3, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[5, 2].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges [5,27] and [4,27] and marks [5,27]. Step 3 then searches these
                // two cells for a power-up.
                if(GameControll.instance.maxLevel == 501 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[5, 27].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 27].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 27].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 chooses between the two step-2 cells by their power-up.
                if(GameControll.instance.maxLevel == 501 && tIndex == 3)
                {
                    // In this branch blockY is used as the first index of blockGrid, with the
                    // second index fixed at 27.
                    int blockY = 0;

                    // [4,27] is checked last, so when both cells hold a power-up blockY ends as 4.
                    if (GameControll.instance.towerControll.blockGrid[5, 27].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 5;
                    }
                    if (GameControll.instance.towerControll.blockGrid[4, 27].GetComponent<Block>().powerUpInstance != null)
                    {
                        blockY = 4;
                    }

                    // The same blockY drives both the power-up enlargement and the marker.
                    GameControll.instance.towerControll.blockGrid[blockY, 27].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[blockY, 27].GetComponent<Block>().climbPointR.position);
                }
                // Step 4 applies tutorialPUScale to [4,27] whatever step 3 found. No marker call
                // is made.
                if(GameControll.instance.maxLevel == 501 && tIndex == 4)
                {
                    GameControll.instance.towerControll.blockGrid[4, 27].GetComponent<Block>().tutorialPUScale();
                }
                // Step 5 resets the three power-up cells enlarged in step 1. The other cells from
                // steps 1 to 4 keep their enlargement.
                if(GameControll.instance.maxLevel == 501 && tIndex == 5)
                {
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[5, 2].GetComponent<Block>().resetScale();
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 601 follows level 111 step 1, but places objects through
                // addRandBObject instead of addRandObject. It enlarges the same four cells and
                // marks [7,29].
                if(GameControll.instance.maxLevel == 601 && tIndex == 1)
                {
                    GameControll.instance.towerControll.addRandBObject(6, 29, 0);
                    GameControll.instance.towerControll.addRandBObject(6, 0, 0);
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 701 enlarges five cells with first index 5 and second indices 0,
                // 1, 29, 28 and 2, and marks [5,0].
                if(GameControll.instance.maxLevel == 701 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 2].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 726 only moves the marker, to [5,0]. No cell is enlarged.
                if(GameControll.instance.maxLevel == 726 && tIndex == 1)
                {
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges second-index-0 cells with first index 4 down to 2 and marks
                // [4,0].
                if(GameControll.instance.maxLevel == 726 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[2, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 enlarges blocks with second index 28 and first index 8 down to 6 and the
                // power-up on [5,29], and marks [8,28]. Nothing from step 2 is reset.
                if(GameControll.instance.maxLevel == 726 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[8, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[7, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[8, 28].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 834 enlarges second-index-0 cells with first index 7 down to 5
                // and marks [7,0]. Steps 2 and 3 do the same for second indices 1 and 29.
                if(GameControll.instance.maxLevel == 834 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 adds the second-index-1 run without resetting step 1, so both runs are
                // enlarged afterwards.
                if(GameControll.instance.maxLevel == 834 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 1].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 1].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 adds the second-index-29 run. At that point nine cells are enlarged.
                if(GameControll.instance.maxLevel == 834 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[6, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[7, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 4 resets only [5,0]. The other eight cells from steps 1 to 3 stay enlarged.
                if(GameControll.instance.maxLevel == 834 && tIndex == 4)
                {
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().resetScale();
                }
                // Step 1 of level 876 only moves the marker, to [3,29]. No cell is enlarged.
                if(GameControll.instance.maxLevel == 876 && tIndex == 1)
                {
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[3, 29].GetComponent<Block>().climbPointR.position);
                }
                // Levels 1001 and 1026 run identical three-step sequences. Step 1 enlarges and
                // marks the power-up on [5,0].
                if (GameControll.instance.maxLevel == 1001 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 enlarges [5,29], [5,28] and [4,28] and marks [5,29].
                if (GameControll.instance.maxLevel == 1001 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 enlarges power-ups on [4,0] and [3,0] and marks [4,29], which is not one
                // of the cells enlarged in this step.
                if (GameControll.instance.maxLevel == 1001 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 1 of level 1026 is the same as level 1001 step 1.
                if(GameControll.instance.maxLevel == 1026 && tIndex == 1)
                {
                    GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>().climbPointR.position);
                }
                // Step 2 of level 1026 is the same as level 1001 step 2.
                if(GameControll.instance.maxLevel == 1026 && tIndex == 2)
                {
                    GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[5, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.towerControll.blockGrid[4, 28].GetComponent<Block>().tutorialScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[5, 29].GetComponent<Block>().climbPointR.position);
                }
                // Step 3 of level 1026 is the same as level 1001 step 3. It is the last branch, so
                // any higher maxLevel matches nothing.
                if(GameControll.instance.maxLevel == 1026 && tIndex == 3)
                {
                    GameControll.instance.towerControll.blockGrid[4, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.towerControll.blockGrid[3, 0].GetComponent<Block>().tutorialPUScale();
                    GameControll.instance.cameraControll.gameHuds.gameTutorial.tutorialMarkBlock(GameControll.instance.towerControll.blockGrid[4, 29].GetComponent<Block>().climbPointR.position);
                }
            }
        }
    }
}
