/*
 * Drives the tiger character on the game screen. It lays the tiger, and the HUD groups attached to
 * it, out for a horizontal or a vertical screen, and it plays Spine animations, sound clips and
 * TigerDialogs bubbles in answer to game events. The horizontal flag, set by the two layout
 * methods, makes every reaction pick the '2'-suffixed animation variant. Many reactions share the
 * motionInProgress guard: motionInProgressCoroutine holds it for 1.5 seconds and then calls
 * playIdle, so a reaction is dropped while another is playing and the tiger falls back to an idle
 * loop afterwards. Start applies the vertical layout first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class TigerControl : MonoBehaviour      
{
    //definicion de objetos del tigre

    public Transform tigerMask;

    /// <summary>
    /// World anchors that tigerMask jumps to in the horizontal and vertical layouts. The EX pair
    /// below replaces them when GameControll.instance.extraLargeDevice is true.
    /// </summary>
    public Transform tigerPositionH;
    public Transform tigerPositionV;

    public Transform tigerPositionHEX;
    public Transform tigerPositionVEX;



    /// <summary>
    /// Per-layout anchors for the moves, conditions, menu and star-slider groups. Each group in the
    /// *GO fields is moved onto its H or V anchor and then parented under tigerMask, so later mask
    /// moves and scale changes carry it along.
    /// </summary>
    public Transform movesPositionH;
    public Transform movesPositionV;
    public Transform conditionsPositionH;
    public Transform conditionsPositionV;
    public Transform menuPositionH;
    public Transform menuPositionV;
    public Transform starSliderPositionH;
    public Transform starSliderPositionV;
    public Transform movesGO;
    public Transform conditionsGO;
    public Transform menuGO;
    public Transform starSliderGO;

    /// <summary>
    /// Every animation in this class goes to track 0 of this skeleton. SetAnimation replaces
    /// whatever is playing there, and AddAnimation queues behind the last entry.
    /// </summary>
    public SkeletonGraphic spineTiger;

    /// <summary>
    /// In the shown-UI layouts these two hint objects trade positions on each orientation change.
    /// inverseHints is true while they sit in the swapped, vertical arrangement, so calling the
    /// same layout twice does not swap them back.
    /// </summary>
    public Transform hint3;
    public Transform hint4;
    private bool inverseHints;

    private bool horizontal;

    /// <summary>
    /// Read once in Start from PlayerPrefs, where a missing key gives 0. Any non-zero value makes
    /// both layout methods park the tiger and its groups at (0, 10000, 0) instead of on the
    /// anchors.
    /// </summary>
    private int hideUI;

    // Start is called before the first frame update
    void Start()
    {
        hideUI = PlayerPrefs.GetInt("hideUI");

        // inverseHints begins false, so this first vertical layout also performs the first hint
        // swap.
        MoveTigerVertical();
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// Switches to the horizontal layout, tells gameHuds to do the same, and sets horizontal so
    /// later reactions use the '2' animation variants. It then restarts the idle animation.
    /// </summary>
    public void MoveTigerHorizontal()
    {
        if (hideUI == 0)
        {
            if (GameControll.instance.extraLargeDevice)
            {
                tigerMask.position = tigerPositionHEX.position;
            }
            else
            {
                tigerMask.position = tigerPositionH.position;
            }
            // The mask is scaled before the groups are parented. SetParent keeps world transforms
            // by default, so the groups keep their current world size and follow only scale
            // changes made after parenting.
            tigerMask.localScale = new Vector3(0.55f, 0.55f, 0.55f);

            movesGO.position = movesPositionH.position;
            // The position is set in world space first. SetParent then keeps that world position,
            // so the group stays on its anchor and moves with tigerMask from here on.
            movesGO.transform.SetParent(tigerMask);

            conditionsGO.position = conditionsPositionH.position;
            conditionsGO.transform.SetParent(tigerMask);
            // Set after parenting, so 0.99 is relative to tigerMask, whose own scale is 0.55 at
            // this point.
            conditionsGO.localScale = new Vector3(0.99f, 0.99f, 0.99f);

            menuGO.position = menuPositionH.position;
            menuGO.transform.SetParent(tigerMask);

            starSliderGO.position = starSliderPositionH.position;
            starSliderGO.transform.SetParent(tigerMask);

            GameControll.instance.cameraControll.gameHuds.goHorizontal();

            horizontal = true;

            // The vertical swap is undone only while it is in effect, so repeated horizontal calls
            // leave the hints alone.
            if (inverseHints)
            {
                Vector3 aux = hint3.position;
                hint3.position = hint4.position;
                hint4.position = aux;

                inverseHints = false;
            }
        }
        else
        {
            // Hidden-UI path: every element is parked at (0, 10000, 0) and nothing is reparented.
            // The HUD switch, the horizontal flag and the idle restart still run, so animation
            // choice keeps matching the orientation.
            tigerMask.position = new Vector3(0, 10000, 0);
            tigerMask.localScale = new Vector3(0.55f, 0.55f, 0.55f);

            movesGO.position = new Vector3(0, 10000, 0);

            conditionsGO.position = new Vector3(0, 10000, 0);
            conditionsGO.localScale = new Vector3(0.6f, 0.6f, 0.6f);

            menuGO.position = new Vector3(0, 10000, 0);

            starSliderGO.position = new Vector3(0, 10000, 0);

            GameControll.instance.cameraControll.gameHuds.goHorizontal();

            horizontal = true;

            // Clears inverseHints so that a later vertical call enters its hint branch again. Here
            // the hints are parked rather than swapped.
            if (inverseHints)
            {
                Vector3 aux = hint3.position;
                hint3.position = new Vector3(0, 10000, 0);
                hint4.position = new Vector3(0, 10000, 0);

                inverseHints = false;
            }
        }

        // Restarts idle for the new orientation. playIdle does nothing while a reaction holds the
        // guard, and motionInProgressCoroutine calls it again once the guard drops.
        playIdle();
    }

    /// <summary>
    /// Vertical counterpart of MoveTigerHorizontal. It also swaps hint3 and hint4 on the first call
    /// after a horizontal layout, and on the call from Start.
    /// </summary>
    public void MoveTigerVertical()
    {
        if (hideUI == 0)
        {
            if (GameControll.instance.extraLargeDevice)
            {
                tigerMask.position = tigerPositionVEX.position;
            }
            else
            {
                tigerMask.position = tigerPositionV.position;
            }
            tigerMask.localScale = new Vector3(0.48f, 0.48f, 0.48f);

            movesGO.position = movesPositionV.position;
            movesGO.transform.SetParent(tigerMask);

            conditionsGO.position = conditionsPositionV.position;
            conditionsGO.transform.SetParent(tigerMask);
            // 0.68 is relative to tigerMask: 0.48 here, or 0.42 on extra-large devices after the
            // step below.
            conditionsGO.localScale = new Vector3(0.68f, 0.68f, 0.68f);

            menuGO.position = menuPositionV.position;
            menuGO.transform.SetParent(tigerMask);

            starSliderGO.position = starSliderPositionV.position;
            starSliderGO.transform.SetParent(tigerMask);

            // This runs after the groups are parented, so on extra-large devices the mask and
            // every attached group shrink together from 0.48 to 0.42, which is 12.5 percent
            // smaller.
            if (GameControll.instance.extraLargeDevice)
            {
                tigerMask.localScale = new Vector3(0.42f, 0.42f, 0.42f);
            }

            GameControll.instance.cameraControll.gameHuds.goVertical();

            horizontal = false;

            // The swap happens only when the hints are not already swapped, so repeated vertical
            // calls keep them in place.
            if (!inverseHints)
            {
                Vector3 aux = hint3.position;
                hint3.position = hint4.position;
                hint4.position = aux;

                inverseHints = true;
            }
        }
        else
        {
            tigerMask.position = new Vector3(0, 10000, 0);
            tigerMask.localScale = new Vector3(0.55f, 0.55f, 0.55f);

            movesGO.position = new Vector3(0, 10000, 0);

            conditionsGO.position = new Vector3(0, 10000, 0);
            conditionsGO.localScale = new Vector3(0.6f, 0.6f, 0.6f);

            menuGO.position = new Vector3(0, 10000, 0);

            starSliderGO.position = new Vector3(0, 10000, 0);

            GameControll.instance.cameraControll.gameHuds.goVertical();

            horizontal = false;

            if (!inverseHints)
            {
                Vector3 aux = hint3.position;
                hint3.position = new Vector3(0, 10000, 0);
                hint4.position = new Vector3(0, 10000, 0);

                inverseHints = true;
            }
        }

        playIdle();
    }

    /// <summary>
    /// Makes the last-moves warning fire at most once. playLastMoves sets it, and no method in this
    /// class clears it.
    /// </summary>
    public bool lastMovesFlag = false;

    /// <summary>
    /// Held true by motionInProgressCoroutine. While it is set, playIdle and the guarded reactions
    /// return without touching the animation track.
    /// </summary>
    private bool motionInProgress = false;

    /// <summary>
    /// Only combos of 9 or more qualify, and only once the tutorial is disabled. The reaction
    /// itself waits one second inside playComboDelayed.
    /// </summary>
    public void playCombo(int comboSize) {

        if (comboSize >= 9 && !motionInProgress && GameControll.instance.gameTutorial.disableTutorial) {
            StartCoroutine(playComboDelayed(comboSize));
        }
    }

    /// <summary>
    /// Set on every playLastMoves call, even when the warning animation is blocked. Once set,
    /// playIdle switches to the worried loops.
    /// </summary>
    public bool lastMovesAchived = false;

    public TigerDialogs tigerDialog;

    /// <summary>
    /// The guard and tutorial state are checked again after the one-second wait, because another
    /// reaction may have started in the meantime.
    /// </summary>
    IEnumerator playComboDelayed(int comboSize)
    {
        yield return new WaitForSeconds(1f);
        
        if (!motionInProgress && GameControll.instance.gameTutorial.disableTutorial)
        {
            StartCoroutine(motionInProgressCoroutine());

            if (comboSize >= 9 && !GameControll.instance.towerControll.endSecuence)
            {
                if (horizontal)
                {
                    spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)2", false);
                }
                else
                {
                    spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)", false);
                }

                // The size picks one index for both the sound and the dialog: 9 to 16 gives 9, 17
                // to 40 gives 6, and above 40 gives 7. A combo of 20, for example, plays
                // tigerSounds[6] and shows dialog 6.
                if (comboSize <= 16)
                {
                    if (!GameControll.instance.towerControll.endSecuence)
                    {
                        GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[9], GameControll.instance.soundControll.tigerVolumen);
                    }

                    tigerDialog.showDialog(9);
                }
                else if (comboSize <= 40)
                {
                    if (!GameControll.instance.towerControll.endSecuence)
                    {
                        GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[6], GameControll.instance.soundControll.tigerVolumen);
                    }

                    tigerDialog.showDialog(6);
                }
                else
                {
                    if (!GameControll.instance.towerControll.endSecuence)
                    {
                        GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[7], GameControll.instance.soundControll.tigerVolumen);
                    }

                    tigerDialog.showDialog(7);
                }
            }
        }
    }

    /// <summary>
    /// Reaction to a condition event. Unlike playCombo it fires immediately, ignores the tutorial
    /// state and uses index 8 for both the sound and the dialog.
    /// </summary>
    public void playCondition() {
        if (!motionInProgress && !GameControll.instance.towerControll.endSecuence)
        {
            StartCoroutine(motionInProgressCoroutine());

            if (horizontal)
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)2", false);
            }
            else
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)", false);
            }

            if (!GameControll.instance.towerControll.endSecuence)
            {
                GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[8], GameControll.instance.soundControll.tigerVolumen);
            }

            tigerDialog.showDialog(8);
        }
    }

    /// <summary>
    /// Plays only the celebration animation. Star sounds and dialogs come from playStarSound.
    /// </summary>
    public void playStar(int star)
    {
        if ((!motionInProgress) && !GameControll.instance.towerControll.endSecuence && GameControll.instance.gameTutorial.disableTutorial)
        {
            StartCoroutine(motionInProgressCoroutine());

            if (horizontal)
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)2", false);
            }
            else
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)", false);
            }
        }
    }

    public void playBlank()
    {
        if (!motionInProgress)
        {
            StartCoroutine(motionInProgressCoroutine());

            if (horizontal)
            {
                spineTiger.AnimationState.SetAnimation(0, "blanco2", false);
            }
            else
            {
                spineTiger.AnimationState.SetAnimation(0, "blanco", false);
            }
        }
    }

    /// <summary>
    /// Star 1 maps to index 10, star 2 to index 5, and any other value to index 2, for both the
    /// clip and the dialog. It runs without the motion guard.
    /// </summary>
    public void playStarSound(int star) {

        if (star == 1)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[10], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
            tigerDialog.showDialog(10);
        }
        else if (star == 2)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[5], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
            tigerDialog.showDialog(5);
        }
        else {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[2], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
            tigerDialog.showDialog(2);
        }
    }

    /// <summary>
    /// Worried reaction, played at most once because of lastMovesFlag.
    /// </summary>
    public void playLastMoves() {
        if ((!lastMovesFlag) && !motionInProgress && !GameControll.instance.towerControll.endSecuence)
        {
            StartCoroutine(motionInProgressCoroutine());
            
            if (horizontal)
            {
                spineTiger.AnimationState.SetAnimation(0, "Preocupado (pocos movimientos)2", false);
            }
            else
            {
                spineTiger.AnimationState.SetAnimation(0, "Preocupado (pocos movimientos)", false);
            }

            lastMovesFlag = true;

            if (!GameControll.instance.towerControll.endSecuence)
            {
                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[12], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
            }

            tigerDialog.showDialog(12);
        }

        // This sits outside the guard, so the worried idle is chosen even when the animation above
        // was skipped.
        lastMovesAchived = true;
    }

    /// <summary>
    /// Greeting. It skips the guard check but still starts the guard, so it replaces any running
    /// reaction and blocks others for 1.5 seconds.
    /// </summary>
    public void playCheers() {
        StartCoroutine(motionInProgressCoroutine());

        if (horizontal)
        {
            spineTiger.AnimationState.SetAnimation(0, "Saludo (inicio)2", false);
        }
        else
        {
            spineTiger.AnimationState.SetAnimation(0, "In", false);
            // The greeting starts 0.66 seconds after 'In' starts. A positive Spine queue delay
            // counts from the start of the previous entry.
            spineTiger.AnimationState.AddAnimation(0, "Saludo (inicio)", false, 0.66f);
        }

        if (!GameControll.instance.towerControll.endSecuence)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[11], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
        }

        tigerDialog.showDialog(11);
    }

    /// <summary>
    /// Defeat reaction. It ignores the guard and the end sequence and does not start the guard, so
    /// a pending motionInProgressCoroutine can still call playIdle over it unless playIdle's own
    /// checks stop it.
    /// </summary>
    public void playSad() {
        if (horizontal)
        {
            spineTiger.AnimationState.SetAnimation(0, "Triste (derrota)2", false);
        }
        else
        {
            spineTiger.AnimationState.SetAnimation(0, "Triste (derrota)", false);
        }

        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[13], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
        tigerDialog.showDialog(13);
    }

    private bool playWinFired = false;

    /// <summary>
    /// Only the first call animates, because playWinFired is never cleared in this class. In the
    /// vertical layout, queue delays count from each previous start: idle_6.1 begins at 0.66 s,
    /// idle_6.2 at 2.66 s, and the looping idle_6.1 at 4.66 s.
    /// </summary>
    public void playWin() {

        if (!playWinFired)
        {
            playWinFired = true;

            if (horizontal)
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)2", false);
            }
            else
            {
                spineTiger.AnimationState.SetAnimation(0, "idle_6.0", false);
                spineTiger.AnimationState.AddAnimation(0, "idle_6.1", false, 0.66f);
                spineTiger.AnimationState.AddAnimation(0, "idle_6.2", false, 2);
                spineTiger.AnimationState.AddAnimation(0, "idle_6.1", true, 2);
            }
        }
    }

    public void playOutBoard() {
        spineTiger.AnimationState.SetAnimation(0, "Out", false);
    }

    public void playInBoard()
    {
        spineTiger.AnimationState.SetAnimation(0, "In", false);
    }

    /// <summary>
    /// Sound and dialog index 3, with no animation.
    /// </summary>
    public void playWinSound() {
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[3], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
        tigerDialog.showDialog(3);
    }

    /// <summary>
    /// Rotates the vertical idle sequence 0 → 1 → 2 → 0 across successive playIdle calls.
    /// </summary>
    private int idleSelection = 0;

    /// <summary>
    /// Runs only when no reaction holds the guard, no end sequence is running and the tutorial is
    /// disabled. The horizontal layout uses one looping clip. The vertical layout queues one-shot
    /// clips that always end in a looping clip, so the track never runs empty.
    /// </summary>
    public void playIdle()
    {
        if ((!motionInProgress) && !GameControll.instance.towerControll.endSecuence && GameControll.instance.gameTutorial.disableTutorial)
        {
            if (horizontal)
            {
                if (!lastMovesAchived)
                {
                    spineTiger.AnimationState.SetAnimation(0, "idle2", true);
                }
                else
                {
                    spineTiger.AnimationState.SetAnimation(0, "Preocupado Idle2", true);
                }

            }
            else
            {
                if (!lastMovesAchived)
                {
                    if (idleSelection == 0)
                    {
                        // idle_1.2 starts at 2 s, and the looping idle_1.1 starts at 4 s.
                        spineTiger.AnimationState.SetAnimation(0, "idle_1.1", false);
                        spineTiger.AnimationState.AddAnimation(0, "idle_1.2", false, 2);
                        spineTiger.AnimationState.AddAnimation(0, "idle_1.1", true, 2);

                        idleSelection = 1;
                    }
                    else if (idleSelection == 1)
                    {
                        // Cumulative starts: idle_2.1 at 0.66 s, idle_2.2 at 2.66 s, idle_2.0B at
                        // 4.66 s, then the idle_1.1 loop at 5.32 s. The third sequence below
                        // follows the same timing.
                        spineTiger.AnimationState.SetAnimation(0, "idle_2.0", false);
                        spineTiger.AnimationState.AddAnimation(0, "idle_2.1", false, 0.66f);
                        spineTiger.AnimationState.AddAnimation(0, "idle_2.2", false, 2);
                        spineTiger.AnimationState.AddAnimation(0, "idle_2.0B", false, 2);
                        spineTiger.AnimationState.AddAnimation(0, "idle_1.1", true, 0.66f);

                        idleSelection = 2;
                    }
                    else
                    {
                        spineTiger.AnimationState.SetAnimation(0, "idle_3.0", false);
                        spineTiger.AnimationState.AddAnimation(0, "idle_3.1", false, 0.66f);
                        spineTiger.AnimationState.AddAnimation(0, "idle_3.2", false, 2);
                        spineTiger.AnimationState.AddAnimation(0, "idle_3.0B", false, 2);
                        spineTiger.AnimationState.AddAnimation(0, "idle_1.1", true, 0.66f);

                        idleSelection = 0;
                    }
                }
                else
                {
                    spineTiger.AnimationState.SetAnimation(0, "Preocupado Idle", false);

                    // When looseConditions["moves"] is 5 or less, the shorter idle_5 sequence is
                    // queued; otherwise the idle_4 sequence is. Both end in the looping worried
                    // idle. The (int) cast is an unboxing cast, so the stored value must be a
                    // boxed int.
                    if ((int)GameControll.instance.dataBase.looseConditions["moves"] <= 5)
                    {
                        spineTiger.AnimationState.AddAnimation(0, "idle_5.1", false, 1.3f);
                        spineTiger.AnimationState.AddAnimation(0, "idle_5.0B", false, 2);
                        spineTiger.AnimationState.AddAnimation(0, "Preocupado Idle", true, 0.65f);
                    }
                    else
                    {
                        spineTiger.AnimationState.AddAnimation(0, "idle_4.0", false, 2);
                        spineTiger.AnimationState.AddAnimation(0, "idle_4.1", false, 0.6f);
                        spineTiger.AnimationState.AddAnimation(0, "idle_4.0B", false, 2);
                        spineTiger.AnimationState.AddAnimation(0, "Preocupado Idle", true, 0.65f);
                    }
                }
            }
        }
    }

    public void playKill() {
        StartCoroutine(playKillCoroutine());
    }
        
    /// <summary>
    /// Waits 1.5 seconds, then checks the guard again. It plays tigerSounds[1] with a random pitch
    /// and shows no dialog.
    /// </summary>
    IEnumerator playKillCoroutine()
    {
        yield return new WaitForSeconds(1.5f);

        if (!motionInProgress && !GameControll.instance.towerControll.endSecuence)
        {
            StartCoroutine(motionInProgressCoroutine());

            if (horizontal)
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)2", false);
            }
            else
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)", false);
            }

            if (!GameControll.instance.towerControll.endSecuence)
            {
                GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[1], GameControll.instance.soundControll.tigerVolumen);
            }
        }
    }

    public void playRescue()
    {
        StartCoroutine(playRescueCoroutine());
    }

    /// <summary>
    /// Same delay and checks as playKillCoroutine, using index 4 for both the sound and the dialog.
    /// </summary>
    IEnumerator playRescueCoroutine()
    {
        yield return new WaitForSeconds(1.5f);

        if (!motionInProgress && !GameControll.instance.towerControll.endSecuence)
        {
            StartCoroutine(motionInProgressCoroutine());

            if (horizontal)
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)2", false);
            }
            else
            {
                spineTiger.AnimationState.SetAnimation(0, "Festejo (combo)", false);
            }

            if (!GameControll.instance.towerControll.endSecuence)
            {
                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.tigerSounds[4], GameControll.instance.soundControll.transform.position, GameControll.instance.soundControll.tigerVolumen);
            }

            tigerDialog.showDialog(4);
        }
    }

    public void playPowerOn(Sprite img) {
        
    }

    public void playPowerOff() {
       
    }

    /// <summary>
    /// choseReaction alternates fireTyReaction between two animations. choseTutorialReward keeps
    /// the first tutorial sound silent.
    /// </summary>
    private int choseReaction = 0;
    private int choseTutorialReward = 0;

    /// <summary>
    /// The counter is incremented before the test, so the first call (1, odd) plays idle_3.0, the
    /// second plays idle_2.0, and so on. It ignores the horizontal variants.
    /// </summary>
    public void fireTyReaction() {
        if ((!motionInProgress) && !GameControll.instance.towerControll.endSecuence)
        {
            StartCoroutine(motionInProgressCoroutine());

            choseReaction++;

            GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[1], GameControll.instance.soundControll.tigerVolumen);

            if (choseReaction % 2 == 0)
            {
                spineTiger.AnimationState.SetAnimation(0, "idle_2.0", false);
            }
            else
            {
                spineTiger.AnimationState.SetAnimation(0, "idle_3.0", false);
            }
        }
    }

    /// <summary>
    /// The first call only advances the counter and stays silent. Later calls play tigerSounds[5]
    /// to tigerSounds[9], because integer Random.Range excludes its upper bound, giving 1 to 5,
    /// plus 4.
    /// </summary>
    public void tigerTutorialSound() {

        if (choseTutorialReward == 0)
        {
            choseTutorialReward++;
        }
        else
        {
            int sound = 4 + Random.Range(1, 6);

            GameControll.instance.soundControll.playClipWithRandomPitch(GameControll.instance.soundControll.tigerSounds[sound], GameControll.instance.soundControll.tigerVolumen);
        }
    }

    /// <summary>
    /// Holds the guard for 1.5 seconds, then restarts idle. Several copies can run at once, and the
    /// first to finish clears the flag for all of them.
    /// </summary>
    IEnumerator motionInProgressCoroutine()
    {
        motionInProgress = true;

        yield return new WaitForSeconds(1.5f);

        motionInProgress = false;

        playIdle();
    }
}
