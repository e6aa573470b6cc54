/*
 * Controls one pooled block cell in the tower grid that TowerControll manages through the
 * GameControll singleton, driving every move with DOTween or iTween tweens and coroutines. Opening
 * widens the block, and OpenCloseDelayed staggers openings into a cascade whose detach moments
 * line up, after which a detached block falls to y 0 and is destroyed. getDown and getUp move a
 * block one row per step until rowsToGetDown reaches zero, then register it again in the grid and
 * run prisoner, balloon, matcher and sequencer checks. An attached win-condition or power-up
 * instance changes how opening, releasing, sounds and particles behave, and swaps color for
 * sentinel values until it is freed. Destruction never deletes the object: SimulateDestroy resets
 * all state, parks it below the scene and puts it back into one of the tower's pool lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class Block : MonoBehaviour
{
    /// <summary>
    /// Visible mesh of the block. Hiding and showing toggle this object, material changes go to its
    /// renderer, and its position seeds decals, power-ups and static replacements.
    /// </summary>
    public Transform blockMesh;
    /// <summary>
    /// Local anchor points. jumpPoint is where most particles, markers and effects appear,
    /// decalPoint is where destroy bursts appear, and Start shifts walkPoint 0.02 on local x
    /// outside Classic gameplay.
    /// </summary>
    public Transform walkPoint;
    public Transform jumpPoint;
    public Transform climbPointL;
    public Transform climbPointR;
    public Transform climbPointC;
    public Transform jumpPointC;
    public Transform winPoint;
    public Transform decalPoint;
    public Transform spawnPoint;
    public Transform particleSpawnPoint;

    /// <summary>
    /// Starts true, and SimulateDestroy sets it back to true. Inside this class only the final step
    /// of a drop or rise clears it. getDown, getUp, forceGetDown, onDetach's column detach and the
    /// delayed power-up fire all do nothing while it is set.
    /// </summary>
    [HideInInspector] public bool isBussyFalling = true;

    /// <summary>
    /// Set by setStatic. A static block does not show its mesh through showBlock, never starts a
    /// detach countdown, and is skipped by prepareWeb and the validity checks.
    /// </summary>
    [HideInInspector] public bool staticBlock = false;
    /// <summary>
    /// When true on a block that is not detachable, opening it through OpenClose turns it static at
    /// once.
    /// </summary>
    [HideInInspector] public bool avoidUndone = false;

    public Transform[] ornaments;
    [HideInInspector] public Transform ornamentInstance;
    [HideInInspector] public int ornamentSize = 0;


    [HideInInspector] public bool isDetachable = false;
    /// <summary>
    /// Start copies the inspector timings into these three fields so that SimulateDestroy can undo
    /// overrides made by setTimeToOpen when the block returns to the pool.
    /// </summary>
    private float tmpTimeToDetach = 0f;
    private float tmpBaseDelayToOpen = 0f;
    /// <summary>
    /// Divides fall and bounce durations. With blockHeight 0.21 and weight 2, a block falling from
    /// row 4 takes 0.21 * 4 * 0.5 = 0.42 s.
    /// </summary>
    private float weight = 2;
    /// <summary>
    /// Damage handed to an NPC's getHit when a falling block touches it.
    /// </summary>
    private int hitPower = 1;
    [HideInInspector] public bool isDetached = false;
    /// <summary>
    /// Rows still to travel: a positive value moves the block down and a negative value moves it
    /// up. Each coroutine step changes it by one toward zero.
    /// </summary>
    [HideInInspector] public int rowsToGetDown = 0;
    [HideInInspector] public float originalScale = 1f;
    [HideInInspector] public float blockHeight = 0f;
    /// <summary>
    /// Grid row and column. Row 0 sits at y 0, and forceBlockPosition puts any row at y =
    /// blockHeight * ren.
    /// </summary>
    public int ren = 0;
    public int col = 0;
    [HideInInspector] public bool alreadySelected = false;
    /// <summary>
    /// Material index into the tower's materials. It is -1 after a static replacement mesh, 98
    /// after most setWinCondition calls and 99 after setPowerUp, and it goes back to originalColor
    /// when those are freed.
    /// </summary>
    public int color = 0;
    [HideInInspector] public int originalColor = 0;
    [HideInInspector] public bool open = false;
    private float tmpTimeToOpen = 0f;
    /// <summary>
    /// Default open and detach tween times. setTimeToOpen can override them, and SimulateDestroy
    /// restores them.
    /// </summary>
    private float timeToOpen = 0.1f;
    private float timeToDetach = 0.1f;
    private float baseDelayToOpen = 0.01f;
    /// <summary>
    /// Both are set by OpenCloseDelayed as baseDelayToOpen times a step count. The detach wait adds
    /// maxDelayToOpen - actualDelayToOpen, so a block opened later in a cascade waits less and all
    /// blocks detach together.
    /// </summary>
    [HideInInspector] public float maxDelayToOpen = 0.1f;
    [HideInInspector] public float actualDelayToOpen = 0.1f;
    [HideInInspector] public int pathValue = 0;
    /// <summary>
    /// Cleared by SimulateDestroy when the block is pooled.
    /// </summary>
    [HideInInspector] public bool visited;
    public Transform[] gemPrefab;
    /// <summary>
    /// A value of 1 or more spawns a gem on open in Classic gameplay. Above 0 makes destroyBlock
    /// bounce the block back instead of destroying it. A trigger hit sets it to -1.
    /// </summary>
    [HideInInspector] public int gemValue = 0;
    private Transform gemInstance;
    [HideInInspector] public Renderer rend;
    [HideInInspector] public string actionToTriger;
    [HideInInspector] public string directionToTriger;
    public bool allowDecals = true;
    public Transform[] decalPrefabOptions;
    public Material decalMat;
    private Transform decalMesh;
    public Transform[] comboDecals;
    /// <summary>
    /// Index of the combo decal currently shown. hideBlock, showBlock and selectDecal act only on
    /// this entry.
    /// </summary>
    private int comboDecalIndex = 0;
    /// <summary>
    /// NPC carried along while the block moves between rows. It is parented under the block and
    /// paused until releaseNPC.
    /// </summary>
    [HideInInspector] public Transform capturedNPC;
    [HideInInspector] public bool alreadyBlinking;
    /// <summary>
    /// Set by prepareWeb and consumed by fireWeb, so fireWeb does something only after a successful
    /// prepareWeb.
    /// </summary>
    [HideInInspector] public bool webReady;
    private float timeForSwap = 1f;
    /// <summary>
    /// Guard for the punch tweens. A punch clears it and resetAnimation sets it again when the
    /// punch ends, so punches never overlap.
    /// </summary>
    private bool animateBlock = true;
    public Transform selectionMarker;
    [HideInInspector] public Transform powerUpInstance;
    /// <summary>
    /// Holds a power-up between firePowerUpStage1 and firePowerUpStage2. powerUpInstance is null
    /// during that time, but the object stays in the scene.
    /// </summary>
    private Transform firePowerUpStage;
    [HideInInspector] public bool isDetachableDummy = false;
    [HideInInspector] public Transform winConditionInstance;
    /// <summary>
    /// Read by playSoundOnOpenClose, which always resets it to false.
    /// </summary>
    [HideInInspector] public bool playSound = false;
    [HideInInspector] public bool enableFireParticle = false;
    [HideInInspector] public bool ocluded = false;
    /// <summary>
    /// Set the first time countPrisoner starts a prisoner fall. Nothing in this class clears it,
    /// not even SimulateDestroy, so that call happens at most once per component.
    /// </summary>
    private bool prisonerReleased = false;
    [HideInInspector] public bool powHit = false;
    /// <summary>
    /// Colour chosen on a block generator's first hit. It is kept so that the third hit hides the
    /// same cake object that the first hit showed.
    /// </summary>
    private int generatorColor = 0;
    /// <summary>
    /// Position, rotation and cell saved by startSwap, so that cancelSwap can tween the block back
    /// and restore ren and col.
    /// </summary>
    private Vector3 swapPositionOrigin;
    private Vector3 swapRotationOrigin;
    private Vector3 swapPositionDestiny;
    private Vector3 swapRotationDestiny;
    private int swapRenOrigin = 0;
    private int swapColOrigin = 0;

    private void Awake()
    {
        originalColor = color;
        blockHeight = 0.21f;

        // The integer Range excludes its maximum, so the value is 0 to 3 and a decal is added
        // about one time in four.
        int showDecalRandom = UnityEngine.Random.Range(0, 4);
        if (allowDecals && showDecalRandom == 1 && decalPrefabOptions.Length > 0)
        {
            // A float Range truncated to int gives 0 or 1 about equally often, which picks whether
            // the decal is flipped.
            int randomUpDown = (int)UnityEngine.Random.Range(0, 1.99f);
            int randomType = UnityEngine.Random.Range(0, decalPrefabOptions.Length);
            decalMesh = Instantiate(decalPrefabOptions[randomType], blockMesh.position, blockMesh.localRotation);
            decalMesh.GetComponent<Renderer>().material = decalMat;
            // Lifts the decal 0.0025 above the mesh and enlarges it to 1.05 so that it shows on
            // the block's surface.
            decalMesh.position = new Vector3(decalMesh.position.x, decalMesh.position.y + 0.0025f, decalMesh.position.z );
            decalMesh.localScale = new Vector3(1.05f, 1.05f, 1.05f);

            decalMesh.parent = transform;
            // Lays the decal flat. When randomUpDown is 1, a second rotation turns it around.
            decalMesh.Rotate(new Vector3(90f, 0f, 0f));
            if (randomUpDown > 0)
            {
                decalMesh.Rotate(new Vector3(90f, 0f, 180f));
            }
        }

        int gemRandom = 0;
        gemRandom = (int)UnityEngine.Random.Range(0, 1.99f);
        if (gemRandom > 0)
        {
        }

        // Initialises DOTween, which all open, fall and punch tweens on this block use.
        DOTween.Init();
    }

    private void Start()
    {
        tmpTimeToOpen = timeToOpen;
        tmpTimeToDetach = timeToDetach;
        tmpBaseDelayToOpen = baseDelayToOpen;

        // Applies originalScale uniformly. Open and close tweens widen x and z relative to this
        // value.
        transform.localScale = new Vector3(originalScale, originalScale, originalScale);
        rend = blockMesh.GetComponent<Renderer>();

        // Only non-Classic gameplay moves walkPoint, by 0.02 along local x.
        if (GameControll.instance.typeGameplay == GameControll.gamplayType.Classic) {} else
        {
            walkPoint.localPosition = new Vector3(walkPoint.localPosition.x + 0.02f, walkPoint.localPosition.y, walkPoint.localPosition.z);
        }  
    }

    /// <summary>
    /// Sets an absolute scale that ignores originalScale. resetScale brings the block back to 1.
    /// </summary>
    public void tutorialScale()
    {
        transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
    }

    public void tutorialPUScale()
    {
        transform.localScale = new Vector3(1.14f, 1.14f, 1.14f);
    }

    /// <summary>
    /// Turns the block into a non-playable fixture. It can swap in a random empty-block mesh with
    /// color -1, add a random ornament, remove all decals for good and bring the open state in line
    /// with openBlock.
    /// </summary>
    public void setStatic( bool openBlock, bool ornament, bool staticMaterial)
    {
        staticBlock = true;
        // Truncating a float Range that stops 0.1 below the length yields an index from 0 to
        // Length - 1.
        int randomMat = (int)UnityEngine.Random.Range(0, GameControll.instance.towerControll.emptyBlocks.Length - 0.1f);
        
        resetScale();

        if (staticMaterial)
        {
            // disableBlock hides the real mesh and turns off the collider before the empty-block
            // prefab is added as a child at the mesh's pose.
            disableBlock();
            Instantiate(GameControll.instance.towerControll.emptyBlocks[randomMat], blockMesh.position, blockMesh.rotation, gameObject.transform);
            color = -1;
        }
        
        resetScale();

        if (ornament)
        {
            randomMat = UnityEngine.Random.Range(0, ornaments.Length);
            ornamentInstance = Instantiate(ornaments[randomMat], gameObject.transform.position, gameObject.transform.rotation);
            ornamentInstance.parent = transform;
            // The ornament's OrnamentSize.sy value is stored so that other code can read how large
            // the ornament is.
            ornamentSize = ornamentInstance.GetComponent<OrnamentSize>().sy;
        }

        if (decalMesh != null)
        {
            Destroy(decalMesh.gameObject);
            decalMesh = null;
        }

        // Combo decals are destroyed and their entries nulled. showBlock, hideBlock and
        // selectDecal check for null, so they skip these entries from now on.
        for (int i = 0; i < comboDecals.Length; i++)
        {
            if (comboDecals[i] != null)
            {
                Destroy(comboDecals[i].gameObject);
                comboDecals[i] = null;
            }
        }

        // OpenClose toggles, so it runs only when the current state differs from the one
        // requested. An avoidUndone block calls back into here from OpenClose after setting open,
        // so the nested call finds the states already matching and stops.
        if (openBlock && !open)
        {
            OpenClose();
        }

        if (!openBlock && open)
        {
            OpenClose();
        }
    }
        /// <summary>
        /// Removes the static flag only from an open block that still has a real colour. Blocks
        /// given an empty-block mesh (color -1) stay static.
        /// </summary>
        public void resetStaticOnOpenBlock(){

        if(color != -1  && open && staticBlock){
            staticBlock = false;
        }
    }

    public void resetScale()
    {
        originalScale = 1f;
        transform.localScale = new Vector3(originalScale, originalScale, originalScale);
    }

    /// <summary>
    /// Indices out of range are ignored. A valid index updates both color and originalColor, so it
    /// also becomes the colour that SimulateDestroy and freeWinCondition restore.
    /// </summary>
    public void setMaterial(int matNum)
    {
        if(matNum < GameControll.instance.towerControll.materials.Length && matNum >= 0)
        {
            blockMesh.GetComponent<MeshRenderer>().material = GameControll.instance.towerControll.materials[matNum];
            color = matNum;
            originalColor = color;
            if(color > 90)
            {
                Debug.Log(" CHANGE ORIGINAL "+ color );
            }
        }
    }

    /// <summary>
    /// Draws from 0 to avalibleMaterials - 1 until the result differs from the current colour, so
    /// the block always changes colour.
    /// </summary>
    public void changeMaterial()
    {
        int maxMat = GameControll.instance.towerControll.materials.Length;
        int randomMat = color;
        while( randomMat == color)
        {
            randomMat = UnityEngine.Random.Range(0, GameControll.instance.towerControll.avalibleMaterials);
        }
        setMaterial(randomMat);
    }

    /// <summary>
    /// Picks a new colour the same way as changeMaterial, then fades from the old colour through
    /// the private overload.
    /// </summary>
    public void swapMaterial()
    {
        int maxMat = GameControll.instance.towerControll.materials.Length;
        int randomMat = color;
        while( randomMat == color)
        {
            randomMat = UnityEngine.Random.Range(0, GameControll.instance.towerControll.avalibleMaterials);
        }
        swapMaterial(color,randomMat);
    }

    private void swapMaterial(int materialOrigin, int materialDestiny)
    {
        // The old _Color is read before setMaterial replaces the material. iTween.ColorFrom then
        // animates from that colour to the new one over timeForSwap (1 s).
        Color origin =  blockMesh.GetComponent<Renderer>().material.GetColor("_Color");
        setMaterial(materialDestiny);
        iTween.ColorFrom((blockMesh.gameObject), origin , timeForSwap);
    }

    public void playStar()
    {
        StartCoroutine(playStarCoroutine());
    }

    /// <summary>
    /// Waits timeToOpen so that the star effect appears after the open tween has finished.
    /// </summary>
    private IEnumerator playStarCoroutine()
    {
        yield return new WaitForSeconds(timeToOpen);
        Instantiate(GameControll.instance.vfxControll.achiveStarPrefab, jumpPoint.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.achiveStar,GameControll.instance.soundControll.transform.position,0.7f);
        GameControll.instance.cameraControll.gameHuds.enableStarFX();
    }

    public void playPower()
    {
        StartCoroutine(playPowerCoroutine());
    }

    private IEnumerator playPowerCoroutine()
    {
        // With the default timings this waits 0.1 + 0.1 * 2 = 0.3 s. The effect is parented to the
        // block so that it moves with it.
        yield return new WaitForSeconds(timeToOpen + timeToDetach*2f);
        Transform powerFX = Instantiate(GameControll.instance.vfxControll.achiveComboPrefab, decalPoint.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
        powerFX.parent = transform;
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.achiveCombo,GameControll.instance.soundControll.transform.position,0.8f);
    }

    /// <summary>
    /// Ordinary blocks toggle between open and closed. A jail releases its condition with the
    /// column detach, a voodoo jail releases at once and asks the tower to spawn a character here,
    /// and random block or object conditions release at once.
    /// </summary>
    public void OpenClose()
    {
        if (!isJail()  && !isRandBlock() && !isRandObject() && !isRandBObject() && !isVoodieJail())
        {
            if (!open)
            {
                // Opening widens x and z by 0.15 over originalScale and keeps the current y scale.
                transform.DOScale(new Vector3(originalScale + 0.15f, transform.localScale.y, originalScale + 0.15f), timeToOpen).SetEase(Ease.OutQuad, 1f, -1f);
                open = true;
                if (avoidUndone && !isDetachable)
                {
                    setStatic(true, false, false);
                }
            }
            else
            {
                transform.DOScale(new Vector3(originalScale, transform.localScale.y, originalScale), timeToOpen).SetEase(Ease.OutQuad, 1f, -1f);
                open = false;
                // Closing kills any NPC standing in the cell one row above this block.
                GameControll.instance.towerControll.killNPC(ren + 1, col);
            }
            
            playSoundOnOpenClose();
            // Props and the detach countdown start only after the open or close has been set, so
            // their waits measure from the start of the tween.
            StartCoroutine(spawnPropsCorutine());
            if (isDetachable && !staticBlock && open)
            {
                StartCoroutine(detachCountDownCorutine());
            }
        }
        else if (isJail())
        {
            releaseBlock();
        }
        else if (isVoodieJail())
        {
            inmediateReleaseBlock();
            GameControll.instance.towerControll.forceSpawnCharOnBlock(this);
        }
        else{
            inmediateReleaseBlock();
        }
    }

    /// <summary>
    /// Starts the same detach countdown as OpenClose under the same conditions, without toggling
    /// the open state.
    /// </summary>
    public void detachBlock(){
        
        if(isDetachable && !staticBlock && open)
        {
            StartCoroutine(detachCountDownCorutine());
        }
    }
    
    /// <summary>
    /// Only Classic gameplay spawns anything here. It waits for the open tween, then creates
    /// gemPrefab[1] carrying this block's gemValue and parents it to the block.
    /// </summary>
    private IEnumerator spawnPropsCorutine()
    {
        yield return new WaitForSeconds(timeToOpen);
        if(GameControll.instance.typeGameplay == GameControll.gamplayType.Defend) {
            
        }
        else if( GameControll.instance.typeGameplay == GameControll.gamplayType.Classic) {
            if(gemValue >= 1)
            {
                int gemType = 1;
                gemInstance = Instantiate(gemPrefab[gemType], spawnPoint.position, Quaternion.identity);
                gemInstance.GetComponent<Gem>().value = gemValue;
                gemInstance.GetComponent<Gem>().transform.parent = transform;
            }  
        } else {  
        }
    }

    /// <summary>
    /// isDetached is set before waiting. With no NPC on the cell, the wait is timeToDetach +
    /// (maxDelayToOpen - actualDelayToOpen). For example, with base 0.01, step 2 of max 5 gives 0.1
    /// + 0.03 after a 0.02 open delay, so it detaches 0.15 s after the cascade began. An NPC on the
    /// cell shortens the wait to 0.1 s.
    /// </summary>
    private IEnumerator detachCountDownCorutine()
    {
        isDetached = true;

        if (!GameControll.instance.towerControll.isThereAnyNPC(ren, col))
        {
            yield return new WaitForSeconds(timeToDetach + (maxDelayToOpen - actualDelayToOpen));
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }

        onDetach();
    }

    /// <summary>
    /// Turns the collider into a trigger so that the falling block passes through other blocks and
    /// reaches OnTriggerEnter. It then falls to y 0 with an accelerating ease over blockHeight *
    /// ren / weight, for example 0.21 * 5 / 2 = 0.525 s from row 5, and destroyBlock runs when it
    /// lands.
    /// </summary>
    public void onDetach()
    {
        transform.GetComponent<Collider>().isTrigger = true;

        transform.DOMoveY(0, blockHeight * ren * (1 / weight), false).SetEase(Ease.InQuart, 1f, -1f).OnComplete(destroyBlock);
        // Stretches the block to 1.2 in y and narrows it in z while it falls, over the same
        // duration as the move.
        transform.DOScale(new Vector3(originalScale + 0.15f, 1.2f, originalScale / 1.3f), blockHeight * ren * (1 / weight)).SetEase(Ease.InQuart, 1f, -1f);

        // A block that is settled and not a dummy asks the tower to detach the rest of its column
        // from its row.
        if (!isBussyFalling && !isDetachableDummy)
        {
            transform.parent.GetComponent<TowerControll>().detachColumn(ren, col, 0);
        }

        // A matcher is unparented so that it stays in the scene instead of falling with the block.
        if (isMatcher())
        {
            winConditionInstance.transform.parent = null;
        }
    }

    /// <summary>
    /// Works only in a valid cell and when not already moving. The grid cell is cleared first so
    /// that it stays empty during the drop, and the coroutine registers the block at the row where
    /// it lands.
    /// </summary>
    public void getDown()
    {
        if (!isBussyFalling && validPosition())
        {
            transform.parent.GetComponent<TowerControll>().clearBlockPosition(ren, col, this.gameObject);
            StartCoroutine(getDownCoroutine());
        }
    }
    public void getUp()
    {
        if (!isBussyFalling && validPosition())
        {
            transform.parent.GetComponent<TowerControll>().clearBlockPosition(ren, col, this.gameObject);
            StartCoroutine(getUpCoroutine());
        }
    }


    /// <summary>
    /// Unlike getDown, this neither checks the position nor clears the grid cell before starting
    /// the drop.
    /// </summary>
    public void forceGetDown()
    {
        if (!isBussyFalling)
        {
            StartCoroutine(getDownCoroutine());
        }
    }

    /// <summary>
    /// Valid means ren is in 0 to getRen() - 1 and col is in 0 to getCol() - 1.
    /// </summary>
    public bool validPosition()
    {
        if(ren >= 0 && ren < GameControll.instance.towerControll.getRen() && col >= 0 && col < GameControll.instance.towerControll.getCol() )
        {
            return true;
        }        
        return false;
    }

    /// <summary>
    /// Scales blockHeight by modifier / weight. For example, a modifier of 1 gives 0.21 / 2 =
    /// 0.105.
    /// </summary>
    public float blockSpeed(float modifier)
    {
        return blockHeight * (modifier / weight);
    }

    public void forceToPoolDelayed()
    {
        StartCoroutine(forceToPoolCoroutine());
    }

    /// <summary>
    /// Waits twice the fall time. The block is pooled only if its grid cell now holds a different
    /// object.
    /// </summary>
    private IEnumerator forceToPoolCoroutine()
    {
        yield return new WaitForSeconds(GameControll.instance.timeForBlockFall*2f);
        if(GameControll.instance.towerControll.blockGrid[ren,col] != this.gameObject){
            SimulateDestroy( this.gameObject);
        }
    }


    /// <summary>
    /// Moves one row per call and then starts itself again until rowsToGetDown is zero. For
    /// example, from ren 5 with 2 rows to go, the first step gives ren 4 and 1 row, the second
    /// gives ren 3 and 0 rows and registers the block, and the third call settles it.
    /// </summary>
    private IEnumerator getDownCoroutine()
    {
        if (rowsToGetDown > 0)
        {

            // ren - rowsToGetDown is the row the block will land on. Landing at row 0 or below
            // starts a prisoner's fall once through countPrisoner, and a prisoner landing higher
            // plays its start-fall animation directly.
            if( ren - rowsToGetDown <= 0){
                countPrisoner();
            } else {
                if( isPrisoner()){
                    winConditionInstance.GetComponent<WinCondition>().prisonerStartFall();
                }
            }

            isBussyFalling = true;
            // Any NPC on this cell is captured each step, so it rides down with the block.
            captureNPC();
            transform.DOMoveY(transform.position.y - blockHeight, GameControll.instance.timeForBlockFall);
            // Waits 0.01 s past the tween time so that the move has finished before ren changes
            // and the position is snapped.
            yield return new WaitForSeconds(GameControll.instance.timeForBlockFall + 0.01f);
            rowsToGetDown = rowsToGetDown - 1;
            ren = ren - 1;
            // On the final row the block snaps to its exact height, registers in the grid,
            // refreshes decals and lets matcher and sequencer conditions react to their new cell.
            if (rowsToGetDown == 0) //LAST ROW
            {
                forceBlockPosition();
                transform.parent.GetComponent<TowerControll>().updateBlockPosition(ren, col, this.gameObject);
                GameControll.instance.towerControll.startDecalReplasement();
                
                if(isMatcher()){
                    GameControll.instance.towerControll.addMatchElement(this.gameObject);
                }
                
                if(isSecuencerRed()){
                    GameControll.instance.towerControll.checkGreen();
                }
                
                if(isRandomSecuencerRed()){
                    GameControll.instance.towerControll.checkGreenRandomSecuencer();
                }
            }
            StartCoroutine(getDownCoroutine());
        }
        else
        {
            // With rowsToGetDown at 0, the threshold 0 means a prisoner or pool-8 ball is released
            // only when the block sits on row 0.
            releasePrisoner(0);
            releasePool8(0);
            isBussyFalling = false;
            forceBlockPosition();
            releaseNPC();
            // If the grid cell now belongs to another object, this block is pooled instead of
            // staying in the scene.
            if(GameControll.instance.towerControll.blockGrid[ren,col] != this.gameObject)
            {
                SimulateDestroy(this.gameObject);
            }
            // The landing squash grows with distance from the top. For example, with 10 rows and
            // ren 3, manPunch is 0.07, giving a punch of -0.12 in y and 0.12 in z.
            float manPunch = 0.01f * (GameControll.instance.towerControll.getRen()- ren);
            transform.DOPunchScale(new Vector3(0f,-0.05f- manPunch,0.05f+ manPunch), 0.25f, 5, 1.0f);
        }
    }

    /// <summary>
    /// Mirror of getDownCoroutine for a negative rowsToGetDown. Each step rises one row and adds
    /// one toward zero.
    /// </summary>
    private IEnumerator getUpCoroutine()
    {
        if (rowsToGetDown < 0)
        {
            isBussyFalling = true;
            captureNPC();
            transform.DOMoveY(transform.position.y + blockHeight, GameControll.instance.timeForBlockFall);
            yield return new WaitForSeconds(GameControll.instance.timeForBlockFall + 0.01f);
            rowsToGetDown = rowsToGetDown + 1;
            ren = ren + 1;
            if (rowsToGetDown == 0) //LAST ROW
            {
                forceBlockPosition();
                transform.parent.GetComponent<TowerControll>().updateBlockPosition(ren, col, this.gameObject);
                GameControll.instance.towerControll.startDecalReplasement();
                
                if(isMatcher()){
                    GameControll.instance.towerControll.addMatchElement(this.gameObject);
                }
                if(isSecuencerRed()){
                    GameControll.instance.towerControll.checkGreen();
                }
                if(isRandomSecuencerRed()){
                    GameControll.instance.towerControll.checkGreenRandomSecuencer();
                }
            }
            StartCoroutine(getUpCoroutine());
        }
        else
        {
            isBussyFalling = false;

            // With rowsToGetDown at 0, the threshold getRen() - 2 releases balloons that end in
            // the top two rows. With 10 rows, that means rows 8 and 9.
            if (isBallon())
            {
                releaseBallon(GameControll.instance.towerControll.getRen()-2);
            }

            if (isVoodieBallon())
            {
                releaseVoodieBallon(GameControll.instance.towerControll.getRen()-2);
            }

            forceBlockPosition();
            releaseNPC();
            
            if(GameControll.instance.towerControll.blockGrid[ren,col] != this.gameObject)
            {
                SimulateDestroy(this.gameObject);
            }
            // Here the squash grows with height. For example, ren 6 gives manPunch 0.06.
            float manPunch = 0.01f * ren;
            transform.DOPunchScale(new Vector3(0f,-0.05f- manPunch,0.05f+ manPunch), 0.25f, 5, 1.0f);
        }
    }

    /// <summary>
    /// Snaps y to blockHeight * ren, for example 0.63 on row 3, to remove tween drift. Any bubble
    /// the tower keeps for this cell takes the block's scale and the mesh position.
    /// </summary>
    public void forceBlockPosition()
    {
        transform.position = new Vector3(transform.position.x, blockHeight * ren, transform.position.z);
        Transform bubble = GameControll.instance.towerControll.getBubble(ren,col);
        if(bubble != null){
            bubble.localScale = transform.localScale;
            bubble.position = blockMesh.position;
        }
    }

    /// <summary>
    /// Keeps an NPC that is already captured. Otherwise it takes whatever NPC the tower reports on
    /// this cell, parents it and pauses its movement.
    /// </summary>
    public void captureNPC()
    {
        if (capturedNPC == null)
        {
            capturedNPC = GameControll.instance.towerControll.getAnyNPC(ren, col);
        }

        if (capturedNPC != null)
        {
            capturedNPC.parent = transform;
            capturedNPC.GetComponent<NPC>().pauseMovement();
        }
    }

    /// <summary>
    /// Hands the NPC the block's final cell, unparents it, resets its scale to 1 and asks the tower
    /// to recalculate every NPC path.
    /// </summary>
    public void releaseNPC()
    {
        if (capturedNPC != null)
        {
            capturedNPC.parent = null;
            capturedNPC.GetComponent<NPC>().ren = ren;
            capturedNPC.GetComponent<NPC>().col = col;
            capturedNPC.localScale = new Vector3(1f,1f,1f);
            capturedNPC = null;
            GameControll.instance.towerControll.recalculateNPCPaths();
        }
    }

    /// <summary>
    /// When the block's landing row is at or below posRen, a prisoner is rescued: a HUD animation
    /// plays, the prisoners win counter goes up, the plushie achievement is added, the block is
    /// released and a cascade follows 0.1 s later. A pool-8 ball at that row goes to releasePool8
    /// instead, and a prisoner above the threshold only moves down.
    /// </summary>
    public void releasePrisoner(int posRen)
    {
        bool isPrisoner = winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isPrisoner();
        if ((ren - rowsToGetDown) <= posRen && isPrisoner)
        {
            GameControll.instance.cameraControll.gameHuds.tigerControl.playRescue();
            winConditionInstance.GetComponent<WinCondition>().releasePrisoner();
            GameControll.instance.dataBase.updateWinCondition("prisoners", 1);
            spawnUpdateConditionParticle();
            GameControll.instance.dataBase.achivementAddPlushie();
            releaseBlock();
            StartCoroutine(releasePrisonerCascadeCoroutine());
        }
        else if ((ren - rowsToGetDown) <= posRen && winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isPool8())
        {
            releasePool8(posRen);
        }else if(isPrisoner)
        {
            winConditionInstance.GetComponent<WinCondition>().prisonerGoDown();
        }
    }

    /// <summary>
    /// After 0.1 s, asks the tower to continue the prisoner release starting from this cell.
    /// </summary>
    private IEnumerator releasePrisonerCascadeCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        GameControll.instance.towerControll.releasereleasePrisonerCascade(ren, col);
    }

    /// <summary>
    /// Uses the same landing-row test as releasePrisoner. Each of the two methods calls the other
    /// only when its own condition type does not match, so they cannot call each other in a loop.
    /// </summary>
    public void releasePool8(int posRen)
    {
        if ((ren - rowsToGetDown) <= posRen && winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isPool8())
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.poolBall,GameControll.instance.soundControll.transform.position);
            Instantiate(GameControll.instance.vfxControll.particleOpenBall, jumpPoint.position, Quaternion.identity);
            winConditionInstance.GetComponent<WinCondition>().releasePool8();
            releaseBlock();
            StartCoroutine(releasePool8CascadeCoroutine());
        }
        else if ((ren - rowsToGetDown) <= posRen && winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isPrisoner())
        {
            releasePrisoner(posRen);
        }
    }

    private IEnumerator releasePool8CascadeCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        GameControll.instance.towerControll.releasereleasePool8Cascade(ren, col);
    }

    /// <summary>
    /// Tests the target row ren + rowsToGetDown against posRen. A balloon there raises the balloons
    /// win counter and is released without a column detach. A voodoo balloon goes to its own
    /// method. Otherwise, if posRen lies below the top two rows, the column is detached from row
    /// getRen() - 2.
    /// </summary>
    public void releaseBallon(int posRen)
    {
        if ((ren + rowsToGetDown) >= posRen && winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isBallon())
        {
            GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.ballonFree);
            Instantiate(GameControll.instance.vfxControll.particleOnBallonFree, jumpPoint.position, Quaternion.identity);
            GameControll.instance.dataBase.updateWinCondition("ballons", 1);
            spawnUpdateConditionParticle();
            releaseBlock();
            StartCoroutine(releaseBallonCascadeCoroutine());
        }
        else if ((ren + rowsToGetDown) >= posRen && winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isVoodieBallon())
        {
            releaseVoodieBallon(posRen);
        }
        else if( posRen < GameControll.instance.towerControll.getRen() - 2 ){
            transform.parent.GetComponent<TowerControll>().detachColumn(GameControll.instance.towerControll.getRen()-2, col, 0);
        }
    }

    private IEnumerator releaseBallonCascadeCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        GameControll.instance.towerControll.releasereleaseBallonCascade(ren, col);
    }

    /// <summary>
    /// Whenever the target row is exactly 8 and the block holds a voodoo balloon, the HUD plays its
    /// last-moves animation, whatever posRen is.
    /// </summary>
    public void releaseVoodieBallon(int posRen)
    {
        if (( ren+rowsToGetDown) == 8 && winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isVoodieBallon())
        {
            GameControll.instance.cameraControll.gameHuds.tigerControl.playLastMoves();
        }

        // A voodoo balloon reaching posRen raises the voodieBallons lose counter rather than a win
        // counter, then releases the block and cascades like an ordinary balloon.
        if ((ren + rowsToGetDown) >= posRen && winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isVoodieBallon())
        {
            GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.ballonFree);
            Instantiate(GameControll.instance.vfxControll.particleOnBallonFree, jumpPoint.position, Quaternion.identity);
            GameControll.instance.dataBase.updateLooseCondition("voodieBallons", 1);
            spawnUpdateConditionParticle();
            releaseBlock();
            StartCoroutine(releaseVoodieBallonCascadeCoroutine());
        }
        else if( posRen < GameControll.instance.towerControll.getRen() - 2)
        {
           transform.parent.GetComponent<TowerControll>().detachColumn(GameControll.instance.towerControll.getRen()-2, col, 0);
        }
    }

    private IEnumerator releaseVoodieBallonCascadeCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        GameControll.instance.towerControll.releasereleaseVoodieBallonCascade(ren, col);
    }

    /// <summary>
    /// Starts the prisoner fall once, when the landing row is at or below 0 and the block holds a
    /// prisoner.
    /// </summary>
    public void countPrisoner()
    {
        if (!prisonerReleased  && ren - rowsToGetDown <= 0 && winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isPrisoner())
        {
            winConditionInstance.GetComponent<WinCondition>().prisonerStartFall();
            prisonerReleased = true;
        }
    }

    /// <summary>
    /// Replaces only the rendered material. color and originalColor stay unchanged, so a later
    /// setMaterial or pooling restores the real colour.
    /// </summary>
    public void forceMaterial(Material nMat)
    {
        blockMesh.GetComponent<MeshRenderer>().material = nMat;
    }

    /// <summary>
    /// Marks an unoccupied, closed, non-static block as open without any animation and arms
    /// webReady.
    /// </summary>
    public void prepareWeb()
    {
        if (!open && !staticBlock && !GameControll.instance.towerControll.isThereAnyNPC(ren, col))
        {
            open = true;
            webReady = true;
        }
    }

    /// <summary>
    /// Must follow prepareWeb. Flipping open back to false lets the following OpenClose run the
    /// real opening animation and its side effects with the new material.
    /// </summary>
    public void fireWeb(Material nMat, Transform nPart)
    {
        if (webReady)
        {
            open = !open;
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound,GameControll.instance.soundControll.transform.position);
            Instantiate(nPart, decalPoint.position, Quaternion.identity);
            forceMaterial(nMat);
            OpenClose();
            webReady = false;
        }
    }

    /// <summary>
    /// Both delays are step counts times baseDelayToOpen. For example, delay 3 and max 5 at 0.01
    /// give 0.03 and 0.05.
    /// </summary>
    public void OpenCloseDelayed(int delay, int maxDelay)
    {
        maxDelayToOpen = baseDelayToOpen * maxDelay;
        actualDelayToOpen = baseDelayToOpen * delay;
        StartCoroutine(OpenCloseCorutine());
    }

    private IEnumerator OpenCloseCorutine()
    {
        // A power-up staged by firePowerUpStage1 is sent to the tower's stage 2 before the open
        // starts.
        if (firePowerUpStage != null)
        {
            GameControll.instance.towerControll.forceFirePowerUpStage2(ren, col, firePowerUpStage.GetComponent<blockPowerUp>().powerUpType);
        }

        // During the wait, open already reads as the state the block is heading to. It is flipped
        // back just before OpenClose, which then toggles it for real.
        open = !open;
        yield return new WaitForSeconds(actualDelayToOpen);
        open = !open;
        OpenClose();
        // Opening spawns its particle at once. Closing waits for the close tween to finish first.
        if (open)
        {
            spawnParticleOnOpenClose();
        }
        else
        {
            yield return new WaitForSeconds(timeToOpen);
            spawnParticleOnOpenClose();
        }
    }

    /// <summary>
    /// Uses the same delay arithmetic as OpenCloseDelayed, so it also changes the delays used by
    /// later detach waits. After the delay, it kills the NPC on this block's own cell.
    /// </summary>
    public void KillVoodieDelayed(int delay, int maxDelay)
    {
        maxDelayToOpen = baseDelayToOpen * maxDelay;
        actualDelayToOpen = baseDelayToOpen * delay;
        StartCoroutine(KillVoodieDelayedCorutine());
    }

    private IEnumerator KillVoodieDelayedCorutine()
    {
        yield return new WaitForSeconds(actualDelayToOpen);
        GameControll.instance.towerControll.killNPC(ren, col);
    }

    /// <summary>
    /// A plain block spawns the select particle, plus a pow-hit burst once if powHit is set. A fire
    /// flag swaps that for a single firework and is then cleared. An occluded plain block spawns
    /// nothing. A block with a condition gets an effect chosen by the condition's type.
    /// </summary>
    public void spawnParticleOnOpenClose()
    {
        if (!isOcluded() && !enableFireParticle && winConditionInstance == null)
        {
            if (winConditionInstance == null)
            {
                if (powHit)
                {
                    Instantiate(GameControll.instance.vfxControll.powHitBlock, jumpPoint.position, Quaternion.identity);
                    powHit = false;
                }

                Instantiate(GameControll.instance.vfxControll.particleOnSelect, jumpPoint.position, jumpPoint.rotation);
            }
        }
        else if (!isOcluded() && enableFireParticle && winConditionInstance == null)
        {
            Instantiate(GameControll.instance.vfxControll.particleFireWorkEnd, jumpPoint.position, Quaternion.identity);
            enableFireParticle = false;
        }
        else if (winConditionInstance != null)
        {
            switch (winConditionInstance.GetComponent<WinCondition>().typeCondition)
            {
                case WinCondition.conditionType.ballon:
                case WinCondition.conditionType.voodieBallon:
                    Instantiate(GameControll.instance.vfxControll.particleOnBallonDestroy, jumpPoint.position, Quaternion.identity);
                    // The first open of a balloon only sets spawnCoolDown. The next one, with the
                    // flag already set, hides the balloon object.
                    if( (winConditionInstance.GetComponent<WinCondition>().spawnCoolDown))
                    {
                        winConditionInstance.gameObject.SetActive(false);
                    } else 
                    {
                        winConditionInstance.GetComponent<WinCondition>().spawnCoolDown = true;
                    }
                break;
                case WinCondition.conditionType.ball:
                case WinCondition.conditionType.poolColor:
                Instantiate(GameControll.instance.vfxControll.particleOpenBall, jumpPoint.position, Quaternion.identity);
                    break;
                case WinCondition.conditionType.ice:
                Instantiate(GameControll.instance.vfxControll.particleOpenBox, jumpPoint.position, Quaternion.identity);
                    break;
                case WinCondition.conditionType.jail:
                case WinCondition.conditionType.lego:
                case WinCondition.conditionType.colorLego:
                    break;
                case WinCondition.conditionType.bchameleon:
                Instantiate(GameControll.instance.vfxControll.particleOpenBchameleon, jumpPoint.position, Quaternion.identity);
                    break;
                case WinCondition.conditionType.moneyBox:
                Instantiate(GameControll.instance.vfxControll.particleOpenBox, jumpPoint.position, Quaternion.identity);
                    break;
                case WinCondition.conditionType.matcher:
                Transform particleOnMatchOpen = Instantiate(GameControll.instance.vfxControll.particleOnMatchOpen, jumpPoint.position, Quaternion.identity);
                particleOnMatchOpen.parent = winConditionInstance;
                break;
                case WinCondition.conditionType.reward:
                Instantiate(GameControll.instance.vfxControll.particleOpenReward, jumpPoint.position, Quaternion.identity);
                // Opening a reward raises the HUD reward counter and, in arcade mode, also spawns
                // the update-condition particle.
                GameControll.instance.cameraControll.gameHuds.rewardCounter++;
                GameControll.instance.cameraControll.gameHuds.updateRewardCounter();
                if(GameControll.instance.arcadeMode > 0){
                    spawnUpdateConditionParticle();
                }
                    break;
                default:
                Instantiate(GameControll.instance.vfxControll.particleOpenBall, jumpPoint.position, Quaternion.identity);
                    break;
            }
        }
    }

    /// <summary>
    /// Plain blocks play no sound here even when playSound is set. Conditions play a clip chosen by
    /// type. The flag is always reset at the end.
    /// </summary>
    public void playSoundOnOpenClose()
    {
        if (winConditionInstance == null && playSound)
        {
            
        }
        else if (winConditionInstance != null)
        {
            switch (winConditionInstance.GetComponent<WinCondition>().typeCondition)
            {
                case WinCondition.conditionType.ballon:
                case WinCondition.conditionType.voodieBallon:
                    GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.ballonBurst);
                    break;
                case WinCondition.conditionType.ball:
                case WinCondition.conditionType.ice:
                    GameControll.instance.soundControll.openCondition1Sound();
                    break;
                case WinCondition.conditionType.poolColor:
                    GameControll.instance.soundControll.openCondition3Sound();
                    break;
                case WinCondition.conditionType.jail:
                case WinCondition.conditionType.lego:
                case WinCondition.conditionType.colorLego:
                    break;
                case WinCondition.conditionType.moneyBox:
                    GameControll.instance.soundControll.openCondition2Sound();
                    break;
                case WinCondition.conditionType.reward:
                    GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.rewardOpen);
                    break;
                case WinCondition.conditionType.mole:
                    GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.turtle);
                    break;
                case WinCondition.conditionType.clam:
                    GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.chicken);
                    break;
                default:
                    GameControll.instance.soundControll.openCondition1Sound();
                    break;
            }
        }

        playSound = false;
    }

    /// <summary>
    /// The mesh and current decals appear only for a block with a playable condition, no power-up
    /// and no static flag. An attached condition is shown in every case.
    /// </summary>
    public void showBlock()
    {
        if (powerUpInstance == null && isPlayableCondition() && !staticBlock)
        {
            blockMesh.gameObject.SetActive(true);
            if (decalMesh != null)
            {
                decalMesh.gameObject.SetActive(true);
            }
            if (comboDecals != null && comboDecals.Length > 0 && comboDecals[comboDecalIndex] != null)
            {
                comboDecals[comboDecalIndex].gameObject.SetActive(true);
            }
        }
        if (winConditionInstance != null)
        {
            winConditionInstance.GetComponent<WinCondition>().show();
        }
    }

    /// <summary>
    /// Hides everything without any checks, including the attached condition.
    /// </summary>
    public void hideBlock()
    {
        blockMesh.gameObject.SetActive(false);
        if (decalMesh != null)
        {
            decalMesh.gameObject.SetActive(false);
        }
        if (comboDecals != null && comboDecals.Length > 0 && comboDecals[comboDecalIndex] != null)
        {
            comboDecals[comboDecalIndex].gameObject.SetActive(false);
        }
        if (winConditionInstance != null)
        {
            winConditionInstance.GetComponent<WinCondition>().hide();
        }
    }

    public bool isOcluded()
    {
        return ocluded;
    }

    /// <summary>
    /// Clears the blinking flag and marks the block selected. A non-static block plays the next
    /// clip from the tower's scale sequence, and a static block plays the static sound.
    /// </summary>
    public void selectBlock()
    {
        alreadyBlinking = false;
        alreadySelected = true;
        if (!staticBlock)
        {
            GameControll.instance.soundControll.destroyConditionSound(transform.parent.GetComponent<TowerControll>().nextScaleClip());
        }
        else
        {
            GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.soundOnStatic);
        }
    }

    /// <summary>
    /// Destroys the current selection marker object. The field keeps its reference, and addMarker
    /// replaces it.
    /// </summary>
    public void deselectBlock()
    {
        alreadySelected = false;
        if (selectionMarker != null)
        {
            Destroy(selectionMarker.gameObject);
        }
    }

    public void deselectBlockWithSound()
    {
        deselectBlock();
        GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.soundOnStatic);
    }

    /// <summary>
    /// A block with no gem, or holding a money box or a green sequencer, is destroyed after 0.05 s.
    /// An inactive object is activated first because StartCoroutine needs an active GameObject. A
    /// block with a gem bounces back instead.
    /// </summary>
    public void destroyBlock()
    {
        if (gemValue <= 0 || (winConditionInstance != null && (winConditionInstance.GetComponent<WinCondition>().isMoneyBox() || winConditionInstance.GetComponent<WinCondition>().isSecuencerGreen() || winConditionInstance.GetComponent<WinCondition>().isRandomSecuencerGreen())))
        {
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
            StartCoroutine(destroyBlockCorutine(0.05f));
        }
        else
        {
            hitBack();
        }
    }

    public void destroyBlockOnAir(float delay)
    {
        StartCoroutine(destroyBlockCorutine(delay));
    }

    public void destroyBlockOnAir()
    {
        StartCoroutine(destroyBlockCorutine(0.0f));
    }

    /// <summary>
    /// Clears gemValue so that the destroyBlock call at the end of the bounce destroys the block. A
    /// random divisor from 2 to 4 sets the height and time. For example, ren 4 with a divisor of 2
    /// rises to 0.42 over 0.21 s.
    /// </summary>
    public void hitBack()
    {
        gemValue = 0;
        float hitValue = UnityEngine.Random.Range(2f, 4f);
        transform.DOMoveY(ren * blockHeight / hitValue, blockHeight * ren * (1 / weight) / hitValue).SetEase(Ease.OutQuad, 1f, 1f).OnComplete(destroyBlock);
        transform.DOScale(new Vector3(originalScale + 0.15f, originalScale, originalScale), blockHeight * ren * (1 / weight) / hitValue).SetEase(Ease.InOutBack, 1f, 1f);
    }

    /// <summary>
    /// Marks the block busy and turns its collider off first, so no trigger hits or row moves can
    /// start during the wait. Effects play when the block is visible or holds a condition. The grid
    /// cell is cleared before pooling.
    /// </summary>
    private IEnumerator destroyBlockCorutine(float waitTime)
    {
        isBussyFalling = true;
        this.gameObject.GetComponent<Collider>().enabled = false;
        
        if(!isOcluded() || winConditionInstance != null)
        {
            playSoundOnDestroy();
            spawnParticleOnDerstroy();
        }
        yield return new WaitForSeconds(waitTime);
        transform.parent.GetComponent<TowerControll>().clearBlockPosition(ren, col, this.gameObject);
        SimulateDestroy(this.gameObject);
    }

    /// <summary>
    /// Adds a condition-specific effect when a condition is attached, then always adds smoke. A
    /// block with a power-up gets the generic burst, and one without gets the colour burst when
    /// color indexes into the colour array, or the generic burst otherwise.
    /// </summary>
    public void spawnParticleOnDerstroy()
    {
        if (winConditionInstance != null)
        {
            switch (winConditionInstance.GetComponent<WinCondition>().typeCondition)
            {
                case WinCondition.conditionType.ballon:
                case WinCondition.conditionType.voodieBallon:
                    break;
                case WinCondition.conditionType.moneyBox:
                    Instantiate(GameControll.instance.vfxControll.particleOnDestroyGlassBox, decalPoint.position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
                    break;
                case WinCondition.conditionType.matcher:
                    Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlock, winConditionInstance.position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
                    break;
                case WinCondition.conditionType.reward:
                Instantiate(GameControll.instance.vfxControll.particleDestroyReward, jumpPoint.position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
                    break;
                default:
                    Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlock, decalPoint.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
                    break;
            }
        }
        if (powerUpInstance != null)
        {
            Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlockSmoke, decalPoint.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
            Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlock, decalPoint.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
        }
        else
        {
            Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlockSmoke, decalPoint.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
            if (color < GameControll.instance.vfxControll.particleOnDestroyBlockByColor.Length) {
                Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlockByColor[color], decalPoint.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
            } else {
                Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlock, decalPoint.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
            }
            
        }
    }

    /// <summary>
    /// Only colours 0 to 5 spawn an eat burst. It uses the colour-specific prefab when the array
    /// has that entry and the generic one otherwise.
    /// </summary>
    public void spawnEatParticles(){
            if( color < 6 && color >= 0)
            {
                if(color < GameControll.instance.vfxControll.particleOnDestroyBlockByColor.Length)
                {
                    Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlockByColor[color], decalPoint.position, Quaternion.Euler(new Vector3(-90f,0f,0f)));
                } else {
                    Instantiate(GameControll.instance.vfxControll.particleOnDestroyBlock, decalPoint.position, Quaternion.Euler(new Vector3(-90f,0f,0f)));
                }
            }
    }

    /// <summary>
    /// Plays the generic destroy sound for plain blocks. Conditions choose a clip by type, and
    /// balloons stay silent.
    /// </summary>
    public void playSoundOnDestroy()
    {
        if (winConditionInstance != null)
        {
            switch (winConditionInstance.GetComponent<WinCondition>().typeCondition)
            {
                case WinCondition.conditionType.ballon:
                case WinCondition.conditionType.voodieBallon:
                    break;
                case WinCondition.conditionType.ball:
                case WinCondition.conditionType.ice:
                case WinCondition.conditionType.matcher:
                case WinCondition.conditionType.poolColor:
                    GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.yarnPop);
                    break;
                case WinCondition.conditionType.secuencer:
                case WinCondition.conditionType.randomSecuencer:
                    GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.spotLightBreak);
                    break;
                case WinCondition.conditionType.lego:
                case WinCondition.conditionType.colorLego:
                    GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.pinCushionPop);
                    break;
                case WinCondition.conditionType.moneyBox:
                    GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.glassBoxPop);
                    break;
                case WinCondition.conditionType.reward:
                    AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.rewardDestroy,GameControll.instance.soundControll.transform.position,1f);
                    break;
                default:
                    GameControll.instance.soundControll.destroyBlockSound();
                    break;
            }
        }
        else
        {
            GameControll.instance.soundControll.destroyBlockSound();
        }
    }

    /// <summary>
    /// Returns the block to the pool instead of deleting it. The condition and power-up are
    /// parented back to the block before being freed. Then the timings, flags, colour, scale and
    /// collider are reset, the block is parked at y -100 and placed in cell 0,0.
    /// </summary>
    public void SimulateDestroy(GameObject gameObject)
    {
        if (winConditionInstance != null)
        {
            winConditionInstance.transform.parent = this.transform;
        }
        if (powerUpInstance != null)
        {
            powerUpInstance.transform.parent = this.transform;
        }

        // Undoes any timing override from setTimeToOpen, using the copies Start made.
        timeToOpen = tmpTimeToOpen;
        timeToDetach = tmpTimeToDetach;
        baseDelayToOpen = tmpBaseDelayToOpen;

        deselectBlock();
        gameObject.transform.position = new Vector3(0f, -100f, 0f);
        staticBlock = false;
        avoidUndone = false;
        isDetached = false;
        isBussyFalling = true;
        alreadySelected = false;
        visited = false;
        gemValue = 0;
        ocluded = false;

        color = originalColor; 
        
        setMaterial(originalColor);
        open = false;
        transform.localScale = new Vector3(originalScale, originalScale, originalScale);
        transform.GetComponent<Collider>().enabled = true;
        transform.GetComponent<Collider>().isTrigger = false;
        // Stops any iTween still running on the object, such as a colour fade from swapMaterial.
        iTween.Stop(gameObject);
        ren = 0;
        col = 0;
        freeWinCondition();
        freePowerUp();
        enableBlock();

        // Blocks whose original colour is one of the available materials go back to
        // initialBlockList and the rest to remanentBlockList. Each is inserted only if not already
        // present, at a random index from 1 to Count - 2; for example, a list of 10 gets index 1
        // to 8.
        if (originalColor < GameControll.instance.towerControll.avalibleMaterials)
        {
            if (!GameControll.instance.towerControll.initialBlockList.Contains(gameObject.transform))
            {
                int randomposition = UnityEngine.Random.Range(1, GameControll.instance.towerControll.initialBlockList.Count - 1);
                gameObject.name = "onPool";
                GameControll.instance.towerControll.initialBlockList.Insert(randomposition, gameObject.transform);
            }
        }
        else
        {
            if (!GameControll.instance.towerControll.remanentBlockList.Contains(gameObject.transform))
            {
                int randomposition = UnityEngine.Random.Range(1, GameControll.instance.towerControll.remanentBlockList.Count - 1);
                GameControll.instance.towerControll.remanentBlockList.Insert(randomposition, gameObject.transform);
            }
        }
    }

    /// <summary>
    /// A flying NPC takes the hit and any gem is picked up, but the block keeps falling. A ground
    /// NPC (found on the collider's parent) or an ornament also destroys the block. Setting
    /// gemValue to -1 makes destroyBlock take the direct path instead of bouncing.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "NPC")
        {
            if (other.GetComponent<FliyingNPC>() != null)
            {
                other.GetComponent<FliyingNPC>().getHit(hitPower);
                if (gemInstance != null)
                {
                    gemInstance.GetComponent<Gem>().pickUpGem();
                }
                gemValue = -1;
            }
            else if (other.transform.parent.GetComponent<NPC>() != null )
            {
                other.transform.parent.GetComponent<NPC>().getHit(hitPower);
                if (gemInstance != null)
                {
                    gemInstance.GetComponent<Gem>().pickUpGem();
                }
                gemValue = -1;
                destroyBlock();
            }
        }
        if (other.tag == "Ornament")
        {
            gemValue = -1;
            destroyBlock();
        }
    }

    /// <summary>
    /// Hides the block and all its visuals and turns off its collider, so triggers and physics
    /// ignore it.
    /// </summary>
    public void disableBlock(){
        hideBlock();
        gameObject.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Works only when the mesh is hidden and the block would be visible, so it does nothing for
    /// static blocks, power-up holders and non-playable conditions.
    /// </summary>
    public void enableBlock()
    {
        if (!blockMesh.gameObject.activeSelf && powerUpInstance == null && isPlayableCondition() && !staticBlock)
        {
            showBlock();
            gameObject.GetComponent<Collider>().enabled = true;
        }
    }
    
    /// <summary>
    /// Places winPoint 0.05 above climbPointC and jumpPointC 0.05 above jumpPoint, keeping their x
    /// and z.
    /// </summary>
    public void fixWinPoint() {
        winPoint.localPosition = new Vector3(winPoint.localPosition.x, climbPointC.localPosition.y + 0.05f, winPoint.localPosition.z);
        jumpPointC.localPosition = new Vector3(jumpPointC.localPosition.x, jumpPoint.localPosition.y + 0.05f, jumpPointC.localPosition.z);
    }

    /// <summary>
    /// Any previous marker is destroyed. The new marker is parented to the block and placed 0.07
    /// along local x from jumpPoint.
    /// </summary>
    public void addMarker(Transform marker)
    {
        if (selectionMarker != null)
        {
            Destroy(selectionMarker.gameObject);
        }
        selectionMarker = marker;
        selectionMarker.parent = transform;
        selectionMarker.localPosition = new Vector3(jumpPoint.localPosition.x + 0.07f, jumpPoint.localPosition.y, jumpPoint.localPosition.z);
    }

    /// <summary>
    /// These values last until SimulateDestroy restores the ones Start saved.
    /// </summary>
    public void setTimeToOpen(float newTimeToOpen, float newTimeToDetach, float delayToOpen)
    {
        timeToOpen = newTimeToOpen;
        timeToDetach = newTimeToDetach;
        baseDelayToOpen = delayToOpen;
    }

    /// <summary>
    /// Changes decals only when the current entry still exists. The new decal is hidden while the
    /// block is occluded.
    /// </summary>
    public void selectDecal(int decalNumber)
    {
        
        if (comboDecals[comboDecalIndex] != null)
        {
            comboDecals[comboDecalIndex].gameObject.SetActive(false);
            comboDecalIndex = decalNumber;
            if (!isOcluded())
            {
                comboDecals[comboDecalIndex].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Replaces the visible block with a power-up: the block is hidden, any condition is freed, and
    /// the power-up is created at the mesh pose, matched to the block's scale and given the target
    /// colour. color becomes 99.
    /// </summary>
    public void setPowerUp(Transform powerUpPrefab, int tColor)
    {
        name = "I WAS A POWER UP";
        hideBlock();
        freeWinCondition();
        powerUpInstance = Instantiate(powerUpPrefab, blockMesh.position, blockMesh.rotation);
        powerUpInstance.parent = gameObject.transform;
        powerUpInstance.localScale = transform.localScale;
        powerUpInstance.GetComponent<blockPowerUp>().colorTarget = tColor;
        powerUpInstance.GetComponent<blockPowerUp>().setMeshByTarget();
        color = 99;
    }
    
    public void firePowerUp()
    {
        color = originalColor;
        freePowerUp();
        showBlock();
    }

    /// <summary>
    /// Moves the power-up into firePowerUpStage, so checks on powerUpInstance see none while the
    /// object stays visible. firePowerUpStage2 later destroys it and shows the block.
    /// </summary>
    public void firePowerUpStage1()
    {
        color = originalColor;
        if (powerUpInstance != null)
        {
            firePowerUpStage = powerUpInstance;
            powerUpInstance = null;
        }
    }

    public void firePowerUpStage2()
    {
        if (firePowerUpStage != null)
        {
            Destroy(firePowerUpStage.gameObject);
            firePowerUpStage = null;
        }
        showBlock();
    }

    public void firePowerUpDelay(float timeToWait)
    {
        StartCoroutine(firePowerUpDelayCoroutine(timeToWait));
    }

    /// <summary>
    /// Fires only if the power-up is still present and the block is not moving when the wait ends.
    /// The tower fires it at this cell and then runs the current chain.
    /// </summary>
    private IEnumerator firePowerUpDelayCoroutine(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        if (powerUpInstance != null && !isBussyFalling)
        {
            GameControll.instance.towerControll.fireBlockPowerUp(ren, col, powerUpInstance.GetComponent<blockPowerUp>().powerUpType, 0f);
            GameControll.instance.towerControll.fireActualChain();
        }
    }

    public void resetPowerUp()
    {
        color = originalColor;
        freePowerUp();
        showBlock();
    }

    public void freePowerUp()
    {
        if (powerUpInstance != null)
        {
            Destroy(powerUpInstance.gameObject);
            powerUpInstance = null;
        }
    }

    /// <summary>
    /// Only a plain, settled block qualifies. When checkPlayOnCol is true, the block also qualifies
    /// only if the tower reports no play in its column.
    /// </summary>
    public bool isValidForFlyingVoodie(bool checkPlayOnCol)
    {
        if (winConditionInstance == null && powerUpInstance == null && !staticBlock && !isBussyFalling)
        {
            if (!checkPlayOnCol)
            {
                return true;
            }
            else
            {
                if (!GameControll.instance.towerControll.isPlayOnThisColumn(ren, col))
                {
                    return true;
                }
            }
        }
        return false;
    }
    
    public bool isValidForBlockGenerator()
    {
        if (winConditionInstance == null && powerUpInstance == null && !staticBlock && !isBussyFalling)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Generator, balloon, laser-auto, red sequencer, bomb and chameleon conditions never count.
    /// Every other attached condition decides through its own isValid test for colorB. No condition
    /// returns false.
    /// </summary>
    public bool isValidWinCondition(int colorB)
    {
        if (winConditionInstance != null && !winConditionInstance.GetComponent<WinCondition>().isBBomb() && !winConditionInstance.GetComponent<WinCondition>().isBChameleon() && !winConditionInstance.GetComponent<WinCondition>().isIceGenerator() && !winConditionInstance.GetComponent<WinCondition>().isSecuencerRed() && !winConditionInstance.GetComponent<WinCondition>().isRandomSecuencerRed() && !winConditionInstance.GetComponent<WinCondition>().isBallon() && !winConditionInstance.GetComponent<WinCondition>().isBallonGenerator() && !winConditionInstance.GetComponent<WinCondition>().isVoodieBallon() && !winConditionInstance.GetComponent<WinCondition>().isVoodieBallonGenerator() && !winConditionInstance.GetComponent<WinCondition>().isLaserAuto())
        {
            return winConditionInstance.GetComponent<WinCondition>().isValid(colorB);
        }
        return false;
    }

    /// <summary>
    /// Has side effects. A matcher is matched and a manual laser is charged by 1, and both then
    /// return false. Other conditions qualify unless they are one of the excluded types, and a
    /// block with no condition qualifies.
    /// </summary>
    public bool isValidForPU()
    {
        if (winConditionInstance != null && !winConditionInstance.GetComponent<WinCondition>().isMatcher() && !winConditionInstance.GetComponent<WinCondition>().isLaserManual())
        {
            return !winConditionInstance.GetComponent<WinCondition>().isPrisoner() && !winConditionInstance.GetComponent<WinCondition>().isIceGenerator() && !winConditionInstance.GetComponent<WinCondition>().isSecuencerRed() && !winConditionInstance.GetComponent<WinCondition>().isRandomSecuencerRed() && !winConditionInstance.GetComponent<WinCondition>().isMatcher() && !winConditionInstance.GetComponent<WinCondition>().isBallonGenerator() && !winConditionInstance.GetComponent<WinCondition>().isVoodieBallonGenerator()  && !winConditionInstance.GetComponent<WinCondition>().isLaserAuto();
        }
        else if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isMatcher())
        {
            winConditionInstance.GetComponent<WinCondition>().match();
            return false;
        }
        else if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isLaserManual())
        {
            winConditionInstance.GetComponent<WinCondition>().laserCharge(1);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Most condition setters hide the block and set color to 98. The jail, bomb and chameleon
    /// setters change nothing, which matches the types that isPlayableCondition treats as playable.
    /// </summary>
    public void setWinConditionBall()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionIce()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionJail()
    {
        
    }

    public void setWinConditionLego()
    {
        hideBlock();
        color = 98;
    }


    public void setWinConditionColorLego()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionPrisoner()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionMoneyBox()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionBbomb()
    {

    }

    public void setWinConditionBchameleon()
    {
        
    }

    public void setWinConditionRandBlock()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionRandObject()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionRandBObject()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionToaster()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionVoodieJail()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionSewingMachine()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionSandClock()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionSecuencer()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionRandomSecuencer()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionMagnet()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionMatcher()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionBallon()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionBallonGenerator()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionVoodieBallon()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionVoodieBallonGenerator()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionLaserAuto()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionLaserManual()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionPoolColor()
    {
        hideBlock();
        color = 98;
    }
    public void setWinConditionPool8()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionReward()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionBlockGenerator()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionMole()
    {
        hideBlock();
        color = 98;
    }


    public void setWinConditionClam()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionTarget()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionJelly()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionUfo()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionCurtain()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionHoneyComb()
    {
        hideBlock();
        color = 98;
    }

    public void setWinConditionLightSerie()
    {
        hideBlock();
        color = 98;
    }

    /// <summary>
    /// Sets safeAction, which stops updateConditionHits from counting the pool-8 penalty for this
    /// condition.
    /// </summary>
    public void setSafeAction(){
        if(winConditionInstance != null){
            winConditionInstance.GetComponent<WinCondition>().safeAction = true;
        }
    }

    /// <summary>
    /// Returns the hits left on the condition, or 1 for sewing machines and block generators, or 0
    /// for green sequencers and plain blocks. A sand clock also adds 3 to the moves counter, and an
    /// unsafe pool-8 counts a loss before the other checks run.
    /// </summary>
    public int updateConditionHits(int colorHit)
    {
        int conditionHits = 0;

        if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isSandClock())
        {
            GameControll.instance.dataBase.looseConditions["moves"] = (int)GameControll.instance.dataBase.looseConditions["moves"] + 3;
        }

        if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isPool8() && !winConditionInstance.GetComponent<WinCondition>().safeAction)
        {
            GameControll.instance.dataBase.updateLooseCondition("pool8s", 1);

            Instantiate(GameControll.instance.vfxControll.particleOpenBbomb, jumpPoint.position, Quaternion.identity);
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.pool8,GameControll.instance.soundControll.transform.position);
        }

        if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isSewingMachine())
        {
            // The update particle appears only when the database reports that the win counter
            // changed.
            if(GameControll.instance.dataBase.updateWinCondition("sewingMachines", 1)){
                spawnUpdateConditionParticle();
            }

            winConditionInstance.GetComponent<WinCondition>().shakeSewing();
            Instantiate(GameControll.instance.vfxControll.particleOnSewing, jumpPoint.position, Quaternion.Euler(new Vector3(-90f,0f,0f)));
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.sewing,GameControll.instance.soundControll.transform.position);
            return 1;
        }

        if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isBlockGenerator())
        {
            winConditionInstance.GetComponent<WinCondition>().shakeSewing();
            winConditionInstance.GetComponent<WinCondition>().hitAcumulator++;

            // Cycles through three hits. For example, hits 1, 2 and 3 show the cake, show the
            // berry, and then clear both and start spawning blocks, and hit 4 begins again.
            int moduleHit = (winConditionInstance.GetComponent<WinCondition>().hitAcumulator) % 3;

            if (moduleHit == 1)
            {
                //CREATE CAKE COLOR
                if( winConditionInstance.GetComponent<WinCondition>().colorGenerator == 0 ) {
                    // A colorGenerator of 0 draws a random colour from 0 to 4. Any other value is
                    // used minus one, capped at 5.
                    generatorColor = UnityEngine.Random.Range(0,5);
                } else {
                    generatorColor = winConditionInstance.GetComponent<WinCondition>().colorGenerator - 1; 
                }
                

                if(generatorColor >= 6)
                {
                    generatorColor =  5;
                }

                winConditionInstance.GetComponent<WinCondition>().cakeOptions[generatorColor].gameObject.SetActive(true);
                winConditionInstance.GetComponent<WinCondition>().hitCake(1);
            }
            else if (moduleHit == 2)
            {
                //CREATE CHERRY
                winConditionInstance.GetComponent<WinCondition>().berry.gameObject.SetActive(true);
                winConditionInstance.GetComponent<WinCondition>().hitCake(2);
            }
            else if (moduleHit == 0)
            {
                //DESTORY FULL
                winConditionInstance.GetComponent<WinCondition>().cakeOptions[generatorColor].gameObject.SetActive(false);
                winConditionInstance.GetComponent<WinCondition>().berry.gameObject.SetActive(false);
                int generatorColorType = winConditionInstance.GetComponent<WinCondition>().colorGenerator;
                
                if( generatorColorType == 0 )
                {
                    GameControll.instance.towerControll.blockGeneratorStartSpawning(ren, col, generatorColor);
                } else {
                    GameControll.instance.towerControll.blockGeneratorStartSpawning(ren, col, generatorColorType - 1);
                }

                winConditionInstance.GetComponent<WinCondition>().hitCake(3);
            }
            return 1;
        }

        if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isSecuencerGreen())
        {
            return conditionHits;
        }

        if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().isRandomSecuencerGreen())
        {
            return conditionHits;
        }

        // Only conditions that still have hits are updated, and the remaining count is what gets
        // returned.
        if (winConditionInstance != null && winConditionInstance.GetComponent<WinCondition>().hits > 0)
        {
            winConditionInstance.GetComponent<WinCondition>().updateHits(colorHit);
            winConditionInstance.GetComponent<WinCondition>().updatePins(colorHit);
            conditionHits = winConditionInstance.GetComponent<WinCondition>().hits;
        }

        return conditionHits;
    }

    /// <summary>
    /// Lets the condition delete itself, then drops the reference and restores originalColor.
    /// inmediateFreeWinCondition does the same through the condition's immediate delete.
    /// </summary>
    public void freeWinCondition()
    {
        if (winConditionInstance != null)
        {
            winConditionInstance.GetComponent<WinCondition>().deleteCondition();
            winConditionInstance = null;
            color = originalColor;
        }
    }

    public void inmediateFreeWinCondition()
    {
        if (winConditionInstance != null)
        {
            winConditionInstance.GetComponent<WinCondition>().inmediateDeleteCondition();
            winConditionInstance = null;
            color = originalColor;
        }
    }

    /// <summary>
    /// Playable means no condition, or a jail, bomb or chameleon condition. Only these show the
    /// block mesh.
    /// </summary>
    public bool isPlayableCondition()
    {
        if (winConditionInstance == null)
        {
            return true;
        }
        else if (winConditionInstance.GetComponent<WinCondition>().isJail() || winConditionInstance.GetComponent<WinCondition>().isBBomb() || winConditionInstance.GetComponent<WinCondition>().isBChameleon())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each of these wrappers returns false when no condition is attached and otherwise asks the
    /// condition.
    /// </summary>
    public bool isSecuencerRed()
    {
        if (winConditionInstance != null)
        {
            return winConditionInstance.GetComponent<WinCondition>().isSecuencerRed();
        }
        return false;
    }
    
    public bool isSecuencerGreen()
    {
        if (winConditionInstance != null)
        {
            return winConditionInstance.GetComponent<WinCondition>().isSecuencerGreen();
        }
        return false;
    }

    public void setSecuencerGreen()
    {
        if (winConditionInstance != null)
        {
            winConditionInstance.GetComponent<WinCondition>().setSecuencerGreen();
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.spotLightOn,GameControll.instance.soundControll.transform.position);
        }
    }

    public bool isRandomSecuencerRed()
    {
        if (winConditionInstance != null)
        {
            return winConditionInstance.GetComponent<WinCondition>().isRandomSecuencerRed();
        }
        return false;
    }
    
    public bool isRandomSecuencerGreen()
    {
        if (winConditionInstance != null)
        {
            return winConditionInstance.GetComponent<WinCondition>().isRandomSecuencerGreen();
        }
        return false;
    }

    public void setRandomSecuencerGreen()
    {
        if (winConditionInstance != null)
        {
            winConditionInstance.GetComponent<WinCondition>().setRandomSecuencerGreen();
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.spotLightOn,GameControll.instance.soundControll.transform.position);
        }
    }

    public bool isJail()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isJail();
    }

    public bool isPrisoner()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isPrisoner();
    }

    public bool isRandBlock()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isRandBlock();
    }

    public bool isRandObject()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isRandObject();
    }

    public bool isRandBObject()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isRandBObject();
    }

    public bool isVoodieJail()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isVoodieJail();
    }

    public bool isMatcher()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isMatcher();
    }

    public bool isBallon()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isBallon();
    }

    public bool isVoodieBallon()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isVoodieBallon();
    }

    public bool isIceGenerator()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isIceGenerator();
    }

    public bool isBallonGenerator()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isBallonGenerator();
    }

    public bool isVoodieBallonGenerator()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isVoodieBallonGenerator();
    }

    public bool isLaserManual()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isLaserManual();
    }

    public bool isLaserAuto()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isLaserAuto();
    }

    public bool isMole()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isMole();
    }

    public bool isClam()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isClam();
    }

    public bool isTarget()
    {
        if (winConditionInstance == null)
        {
            return false;
        }
        return winConditionInstance.GetComponent<WinCondition>().isTarget();
    }

    /// <summary>
    /// Frees a power-up, then a condition. Each one also detaches the column above, except on row
    /// 0, while the block is moving, when the column is already detaching, or for balloon types.
    /// postReleaseActions runs only for a freed condition.
    /// </summary>
    private void releaseBlock()
    {
        if (powerUpInstance != null)
        {
            freePowerUp();
            if (!isBussyFalling && ren > 0 && !GameControll.instance.towerControll.isDetachOnThisColumn(col))
            {
                transform.parent.GetComponent<TowerControll>().detachColumn(ren, col, 0);
            }
            showBlock();
        }

        if (winConditionInstance != null)
        {
            WinCondition.conditionType type = winConditionInstance.GetComponent<WinCondition>().typeCondition;
            freeWinCondition();
            if (!isBussyFalling && ren > 0 && !GameControll.instance.towerControll.isDetachOnThisColumn(col) && type != WinCondition.conditionType.ballon && type != WinCondition.conditionType.voodieBallon)
            {
                transform.parent.GetComponent<TowerControll>().detachColumn(ren, col, 0);
            }
            showBlock();

            postReleaseActions(type,0);
        }
    }

    /// <summary>
    /// Same as releaseBlock, but the condition is removed at once and never detaches the column.
    /// Its type and spawnObject are read before freeing because the reference is null afterwards.
    /// </summary>
    private void inmediateReleaseBlock()
    {
        if (powerUpInstance != null)
        {
            freePowerUp();
            if (!isBussyFalling && ren > 0 && !GameControll.instance.towerControll.isDetachOnThisColumn(col))
            {
                transform.parent.GetComponent<TowerControll>().detachColumn(ren, col, 0);
            }
            showBlock();
        }

        if (winConditionInstance != null)
        {
            WinCondition.conditionType type = winConditionInstance.GetComponent<WinCondition>().typeCondition;
            int t = winConditionInstance.GetComponent<WinCondition>().spawnObject;
            inmediateFreeWinCondition();
            showBlock();
            postReleaseActions(type, t);
        }
    }

    /// <summary>
    /// Random-object conditions have the tower spawn the stored object at this cell. Decals are
    /// refreshed in every case.
    /// </summary>
    public void postReleaseActions(WinCondition.conditionType t, int randObject)
    {
        if (t == WinCondition.conditionType.randObject || t == WinCondition.conditionType.randBObject)
        {
            GameControll.instance.towerControll.spawnRandObject(ren, col, randObject);
        }
        else if (t == WinCondition.conditionType.randBlock)
        {
        }
        GameControll.instance.towerControll.startDecalReplasement();
    }

    /// <summary>
    /// Waits the same aligned delay as the detach countdown, then detaches the column when the
    /// block is settled above row 0.
    /// </summary>
    private IEnumerator waitRelease()
    {
        yield return new WaitForSeconds(timeToDetach + (maxDelayToOpen - actualDelayToOpen));
        if (!isBussyFalling && ren > 0)
        {
            transform.parent.GetComponent<TowerControll>().detachColumn(ren, col, 0);
        }
    }

    public void spawnUpdateConditionParticle()
    {
        GameControll.instance.vfxControll.spawnUpdateConditionParticle(jumpPoint.position);
    }

    public void explode()
    {
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.bbombExplode,GameControll.instance.soundControll.transform.position);
        Instantiate(GameControll.instance.vfxControll.particleOpenBbomb, jumpPoint.position, Quaternion.identity);
    }

    public void swap()
    {
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound,GameControll.instance.soundControll.transform.position);
    }

    /// <summary>
    /// The x punch is originalScale / 30, for example 0.033 at scale 1. It is skipped while a
    /// previous punch is still running.
    /// </summary>
    public void punchBlockScale()
    {
        if (animateBlock)
        {
            transform.DOPunchScale(new Vector3((1f*originalScale)/30f, 0.05f, 0.05f), 0.5f, 4, 0.3f).OnComplete(resetAnimation);
            animateBlock = false;
        }
    }

    /// <summary>
    /// Same as punchBlockScale with the direction reversed, and it also plays the swap sound when a
    /// condition is attached.
    /// </summary>
    public void inversePunchBlockScale()
    {
        if(animateBlock)
        {
            transform.DOPunchScale(new Vector3((-1f * originalScale) / 30f, -0.05f, -0.05f), 0.5f, 4, 0.3f).OnComplete(resetAnimation);
            animateBlock = false;

            if (winConditionInstance != null)
            {
                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.swapSound,GameControll.instance.soundControll.transform.position);
            }
        }
    }

    public void resetAnimation()
    {
        animateBlock = true;
    }

    /// <summary>
    /// Saves the current pose and cell, takes the destination's cell at once and tweens to the
    /// destination's pose over 0.33 s.
    /// </summary>
    public void startSwap(GameObject swapDestiny, int dRen, int dCol)
    {
        swapPositionOrigin = transform.position;
        swapRotationOrigin = transform.rotation.eulerAngles;
        swapRenOrigin = ren;
        swapColOrigin = col;

        swapPositionDestiny = swapDestiny.transform.position;
        swapRotationDestiny = swapDestiny.transform.rotation.eulerAngles;
        ren = dRen;
        col = dCol;

        transform.DOMove(swapPositionDestiny, 0.33f);
        transform.DORotate(swapRotationDestiny, 0.33f);

        deselectBlock();
    }

    public void cancelSwap(){
        // Kills any running tweens on the transform first, so the swap-out tween does not fight
        // the return tween. Then it restores the saved cell.
        transform.DOKill();
        transform.DOMove(swapPositionOrigin, 0.33f);
        transform.DORotate(swapRotationOrigin, 0.33f);
        ren = swapRenOrigin;
        col = swapColOrigin;
        deselectBlock();
    }
}
