/*
 * A character that walks on the tower (TowerControll.NpcChars). The component sits on the character's root; its
 * model (npcModel, the child that carries the collider tagged "NPC", the animator and the SWS splineMove) is what
 * moves. TowerControll spawns it on a block's walk point and hands it paths built from the blocks' walk, climb, jump
 * and win points (newWalkPath, then moveOnPath); each point's tag (Walk, Jump, Climb, Fall, Grab, Scale, Stand ...)
 * names the move the model plays from there. Every point reached updates ren, col and actualBlock to the block that
 * point belongs to. A block that carries the character down pauses it (pauseMovement) and hands it its new cell.
 * Falling blocks, closing blocks and the kill box hit it (getHit); at zero hit points it dies (killNPC), and reaching
 * the top of the tower (reachTop, from the crown's WinBox or from the last point of a path that ends on the top row)
 * counts it among the winners: rescued in the rescue mode (typeGameplay 0), an invasion that breaks a heart of the
 * tower in the others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class NPC : MonoBehaviour
{
    public enum npcType { soldier, archer, fauno, goblin, spider, endurance, floor }

    //grid cell, slot in TowerControll.NpcChars and hits left (2 for ironclads)
    [HideInInspector]
    public int ren;
    [HideInInspector]
    public int col;
    [HideInInspector]
    public int npcID;
    [HideInInspector]
    public int hitPoints = 1;

    //kind of walker, decides which blocks it can path on (TowerControll.isValidBlock)
    public npcType typeNpc;

    //block under the character
    [System.NonSerialized]
    public Block actualBlock;

    //first point of the invader paths, placed where the model stands when the path is made
    public Transform actualPosition;

    public Transform npcModel;

    //armour shown on ironclads, lost on the first hit
    public Transform ironCladPiece;

    //face shown by the marker at the border of the screen
    public Material portrait;

    //point the marker (Neddle) follows
    public Transform spawnPoint;

    [System.NonSerialized]
    public Neddle npcMarker;

    public Transform deathParticles;

    //set once the character has reached the top of the tower
    [HideInInspector]
    public bool reachTopFlag;

    private Transform[] walkPath;
    private bool dead;

    //seconds between the characters that celebrate one after the other
    private float winSecuenceDelay = 0.25f;

    /// <summary>
    /// Takes hitPower from hitPoints. At zero or less the character dies; otherwise it loses its armour (the ironclad
    /// piece, or the bigger size of an ironclad without one).
    /// </summary>
    public void getHit(int hitPower)
    {
        if (dead)
        {
            return;
        }

        hitPoints = hitPoints - hitPower;
        if (hitPoints <= 0)
        {
            killNPC();
        }
        else
        {
            if (ironCladPiece != null && ironCladPiece.gameObject.activeSelf)
            {
                ironCladPiece.gameObject.SetActive(false);
            }
            else
            {
                npcModel.localScale = new Vector3(1f, 1f, 1f);
            }
            Instantiate(GameControll.instance.vfxControll.particleBlockHit, npcModel.position, Quaternion.identity);
        }
    }

    public void killNpc()
    {
        killNPC();
    }

    /// <summary>
    /// Runs once. Outside the rescue mode a kill counts for the "chars" goal and the challenge of the level. The
    /// character leaves leftChars, its marker is switched off and TowerControll frees its slot (aNpcDie), which may
    /// start the next wave; the object is removed a moment later, after the death particles.
    /// </summary>
    public void killNPC()
    {
        if (dead || reachTopFlag)
        {
            return;
        }
        dead = true;
        hitPoints = 0;
        stopMovement();

        if ((int)GameControll.instance.typeGameplay != 0)
        {
            GameControll.instance.challengeCounter(WinCondition.conditionType.voodie);
            GameControll.instance.cameraControll.gameHuds.tigerControl.playKill();
            if (GameControll.instance.dataBase.updateWinCondition("chars", 1))
            {
                GameControll.instance.vfxControll.spawnUpdateConditionParticle(npcModel.position);
            }
        }

        if (GameControll.instance.leftChars > 0)
        {
            GameControll.instance.leftChars--;
        }

        if (npcMarker != null)
        {
            npcMarker.needleOff();
        }

        if (deathParticles != null)
        {
            Instantiate(deathParticles, npcModel.position, Quaternion.identity);
        }

        GameControll.instance.towerControll.aNpcDie(this.gameObject);
        GameControll.instance.checkConditionsDelayed();
        StartCoroutine(killNPCCoroutine());
    }

    IEnumerator killNPCCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Runs once, when the character gets to the crown. It counts in winChars and leaves leftChars, and
    /// TowerControll keeps it among the winners (aNpcReachTop). In the rescue mode it is a rescued character (the
    /// "chars" goal); in the other modes it takes a heart of the tower, and winChars reaching towerHealt loses the
    /// level.
    /// </summary>
    public void reachTop()
    {
        if (reachTopFlag || dead)
        {
            return;
        }
        reachTopFlag = true;
        //on the crown, off the blocks: the marker at the border of the screen stays off
        actualBlock = null;

        GameControll.instance.winChars++;
        if (GameControll.instance.leftChars > 0)
        {
            GameControll.instance.leftChars--;
        }

        Instantiate(GameControll.instance.vfxControll.voodieArrive, npcModel.position, Quaternion.identity);
        if ((int)GameControll.instance.typeGameplay == 0)
        {
            GameControll.instance.cameraControll.gameHuds.tigerControl.playRescue();
            if (GameControll.instance.dataBase.updateWinCondition("chars", 1))
            {
                GameControll.instance.vfxControll.spawnUpdateConditionParticle(npcModel.position);
            }
        }
        else
        {
            Instantiate(GameControll.instance.vfxControll.brokenHart, npcModel.position, Quaternion.identity);
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.heartBreak, GameControll.instance.soundControll.transform.position);
        }

        if (npcMarker != null)
        {
            npcMarker.needleOff();
        }

        GameControll.instance.towerControll.aNpcReachTop(this.gameObject);
        GameControll.instance.checkConditionsDelayed();
    }

    /// <summary>
    /// The character stops where it is and plays its defeat.
    /// </summary>
    public void looseSecuence()
    {
        stopMovement();
        playAnimation("Loose");
    }

    /// <summary>
    /// The character stops and celebrates after order turns of winSecuenceDelay, so a row of characters celebrates
    /// one after the other.
    /// </summary>
    public void winSecuenceByTime(int order)
    {
        stopMovement();
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(winSecuenceCoroutine(order * winSecuenceDelay));
        }
    }

    IEnumerator winSecuenceCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        playAnimation("Win");
    }

    /// <summary>
    /// The new path replaces the old one; moveOnPath starts it.
    /// </summary>
    public void newWalkPath(Transform[] path)
    {
        walkPath = path;
    }

    /// <summary>
    /// Puts the path on the model's splineMove, with one event a point that calls reachPathPosition, and starts it
    /// from its first point. A one-point path places the model there.
    /// </summary>
    public void moveOnPath()
    {
        if (dead || reachTopFlag || walkPath == null || walkPath.Length == 0)
        {
            return;
        }

        if (walkPath.Length == 1)
        {
            stopMovement();
            npcModel.position = walkPath[0].position;
            reachPathPosition(0);
            return;
        }

        SWS.splineMove move = getMover();
        SWS.PathManager pathManager = GetComponent<SWS.PathManager>();
        if (pathManager == null)
        {
            pathManager = gameObject.AddComponent<SWS.PathManager>();
        }
        pathManager.waypoints = walkPath;

        if (move.events == null)
        {
            move.events = new List<UnityEvent>();
        }
        while (move.events.Count < walkPath.Length)
        {
            move.events.Add(new UnityEvent());
        }
        for (int i = 0; i < move.events.Count; i++)
        {
            if (move.events[i] == null)
            {
                move.events[i] = new UnityEvent();
            }
            move.events[i].RemoveAllListeners();
            if (i < walkPath.Length)
            {
                int index = i;
                move.events[i].AddListener(() => reachPathPosition(index));
            }
        }

        move.pathContainer = pathManager;
        move.StartMove();
    }

    /// <summary>
    /// Stops the model where it is, as when a falling block carries the character.
    /// </summary>
    public void pauseMovement()
    {
        SWS.splineMove move = getMover();
        if (move != null)
        {
            move.Pause();
        }
    }

    /// <summary>
    /// Called by the splineMove event of each point reached. The character takes the cell of the block that point
    /// belongs to and plays the move the point's tag names. The last point of a path that ends on the top row of the
    /// tower is the crown.
    /// </summary>
    public void reachPathPosition(int pathPosition)
    {
        if (dead || walkPath == null || pathPosition < 0 || pathPosition >= walkPath.Length || walkPath[pathPosition] == null)
        {
            return;
        }

        Transform point = walkPath[pathPosition];
        if (point != actualPosition && !reachTopFlag)
        {
            Block b = point.GetComponentInParent<Block>();
            if (b != null && b.validPosition())
            {
                ren = b.ren;
                col = b.col;
                actualBlock = b;
            }
        }

        if (pathPosition == walkPath.Length - 1)
        {
            playAnimation("Stand");
            if (!reachTopFlag && ren >= GameControll.instance.towerControll.getRen() - 1)
            {
                reachTop();
            }
        }
        else
        {
            playAnimation(point.tag);
        }
    }

    /// <summary>
    /// Snaps the character to the walk point of its cell (ren and col, already moved by the caller) and drops the
    /// path it was following.
    /// </summary>
    public void resetNPCPosition()
    {
        if (dead || GameControll.instance.towerControll.blockGrid == null)
        {
            return;
        }
        stopMovement();

        Block b = GameControll.instance.towerControll.blockGrid[ren, col].GetComponent<Block>();
        actualBlock = b;
        npcModel.position = b.walkPoint.position;
        actualPosition.position = npcModel.position;
        walkPath = null;
        playAnimation("Stand");
    }

    /// <summary>
    /// Takes the cell of the settled block whose walk point is nearest to the model, for a character caught halfway
    /// along a path.
    /// </summary>
    public void updateToNearestBlock()
    {
        GameObject[,] grid = GameControll.instance.towerControll.blockGrid;
        if (grid == null)
        {
            return;
        }

        float nearest = float.MaxValue;
        Block nearestBlock = null;
        for (int r = 0; r < grid.GetLength(0); r++)
        {
            for (int c = 0; c < grid.GetLength(1); c++)
            {
                if (grid[r, c] == null)
                {
                    continue;
                }
                Block b = grid[r, c].GetComponent<Block>();
                if (b == null || b.isBussyFalling)
                {
                    continue;
                }
                float distance = Vector3.Distance(b.walkPoint.position, npcModel.position);
                if (distance < nearest)
                {
                    nearest = distance;
                    nearestBlock = b;
                }
            }
        }

        if (nearestBlock != null)
        {
            ren = nearestBlock.ren;
            col = nearestBlock.col;
            actualBlock = nearestBlock;
        }
    }

    /// <summary>
    /// Block of the last point of the current path, where the character is heading, or null without a path.
    /// </summary>
    public Block getFinalPathElementPos()
    {
        if (walkPath == null || walkPath.Length == 0 || walkPath[walkPath.Length - 1] == null || walkPath[walkPath.Length - 1] == actualPosition)
        {
            return null;
        }
        return walkPath[walkPath.Length - 1].GetComponentInParent<Block>();
    }

    /// <summary>
    /// The mover is the model's splineMove, else one on the character itself; one is added to the model if neither
    /// exists.
    /// </summary>
    private SWS.splineMove getMover()
    {
        SWS.splineMove move = null;
        if (npcModel != null)
        {
            move = npcModel.GetComponent<SWS.splineMove>();
        }
        if (move == null)
        {
            move = GetComponent<SWS.splineMove>();
        }
        if (move == null)
        {
            move = (npcModel != null ? npcModel.gameObject : gameObject).AddComponent<SWS.splineMove>();
        }
        return move;
    }

    private void stopMovement()
    {
        pauseMovement();
        if (npcModel != null)
        {
            npcModel.DOKill();
        }
    }

    private void playAnimation(string state)
    {
        if (npcModel == null || string.IsNullOrEmpty(state) || state == "Untagged")
        {
            return;
        }
        Animator animator = npcModel.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.Play(state);
        }
    }
}
