/*
 * Advances a level's scripted tutorial by one step on each call to showTutorialDefend. The script
 * is chosen by maxLevel, and the step by the instance field tutorialIndex, which keeps its value
 * between calls. Each step combines a dialog fetched by a "level_step" key, calls that mask or
 * unmask the tower, hand pointers and a numbered tutorialDefend action. It then increments the
 * counter so that the next call reaches the next case. Calling past a level's last step, or on a
 * level with no script, reaches a default that runs cleanTutorialDefend and sets disableTutorial.
 * Every accepted call reports (maxLevel, tutorialIndex) to GA_tutorial, and the call that ends the
 * tutorial also plays the cheer.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using DG.Tweening;
using UnityEngine.EventSystems;

public partial class GameTutorial : MonoBehaviour {

    /// <summary>
    /// Performs exactly one step and returns. The method never calls itself, so the tutorial moves
    /// at the pace of its callers and of the coroutines it starts. A level with N scripted steps
    /// needs N + 1 accepted calls: one per step, plus the call that lands in the default and closes
    /// the tutorial.
    /// </summary>
    public void showTutorialDefend()
    {
        // All four conditions must hold: the tutorial is still enabled, the level being played
        // equals maxLevel, no special event is active, and the map is not a dlcMap. The level
        // equality is what ties a script to the level on screen. For example, replaying level 1
        // while maxLevel is 5 fails here and goes to the else branch, which switches the tutorial
        // off.
        if (!disableTutorial &&
            GameControll.instance.level == GameControll.instance.maxLevel &&
            !GameControll.instance.specialEvent && !GameControll.instance.dlcMap)
        {

            // Runs at the start of every accepted call, before the step is chosen. In the levels
            // that call forceThreePowerUps (11, 13, 17, 23, 27), the forced power-up is therefore
            // applied after this call within the same step, never before it.
            disablePowerUps();

            // Switching on maxLevel is equivalent to switching on level here, because the guard
            // made the two equal. Only the levels listed have a script, and the cases are not in
            // numeric order (251 comes before 237), which makes no difference in a switch. Any
            // other level reaches the outer default on its first accepted call.
            switch (GameControll.instance.maxLevel)
            {
                // Level 1 has three visible steps and closes on the fourth call. Its dialogs pass
                // "ul", "ur" and "ul" as the third argument; apart from level 2's fifth step
                // ("bl"), every other dialog in this method passes string.Empty.
                case 1:
                    // tutorialIndex is read once here and changed only inside the chosen case. A
                    // value of 0 or less, or one above the last case, therefore goes straight to
                    // the default and ends the tutorial in this call.
                    switch (tutorialIndex)
                    {
                        // The dialog key is built from level and tutorialIndex before the
                        // increment, so step 1 of level 1 looks up "1_1". The `as string` cast
                        // gives null instead of throwing when the stored value is not a string.
                        case 1:
                            // Masks the tower here; unMasckTower in step 3 is the matching call.
                            // Step 2 changes only the dialog and the pointers in between.
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, "ul", false);
                            // Step 1 calls tutorialDefend(1). Step 2 calls no tutorialDefend at
                            // all, and instead switches pointers directly.
                            tutorialDefend(1);
                            // The increment must stay after the dialog lookup. Moving it above
                            // would make step 1 fetch "1_2" and shift every later dialog by one.
                            // After this call, GA_tutorial reports (1, 2).
                            tutorialIndex++;
                            break;
                        case 2:
                            // The first and last boolean arguments are true here, while steps 1
                            // and 3 pass false for both. The position string also changes from
                            // "ul" to "ur".
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, "ur", true);
                            // stopHand3d runs before pointToLeft, so the 3D hand is stopped first
                            // and then the pointer is aimed at conditions.
                            stopHand3d();
                            pointToLeft(conditions);
                            tutorialIndex++;
                            break;
                        case 3:
                            // Step 3 undoes the masking from step 1 before the dialog opens, then
                            // stops the pointer that step 2 aimed at conditions.
                            unMasckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, "ul", false);
                            stopHand();
                            // Unity runs a coroutine up to its first yield inside StartCoroutine
                            // and then returns. Any later part of markDragTowerCoroutine therefore
                            // runs after the camera release and the increment below. The same 0.1f
                            // argument is used in level 3.
                            StartCoroutine(markDragTowerCoroutine(0.1f));
                            // The camera is released in the same step that unmasks the tower.
                            // Level 3's final visible step repeats this pairing.
                            GameControll.instance.cameraControll.doReleaseCamera();
                            tutorialIndex++;
                            break;
                        // On the fourth call, index 4 has no case, so the tutorial ends here
                        // without an increment. GA_tutorial then reports (1, 4) and the cheer
                        // plays.
                        default:
                            // Cleanup runs before the flag is set. The flag is what makes the
                            // check after the switch play the cheer in this same call.
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 2 has five steps with a pause after step 2 and closes on the sixth call.
                // Tracing the calls, GA_tutorial receives (2,2), (2,3), (2,4), (2,5), (2,6) and
                // finally (2,6) again when the default ends it.
                case 2:
                    switch (tutorialIndex)
                    {
                        case 1:
                            // The dialogs in this level pass string.Empty as the position
                            // argument, unlike level 1.
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            // In most levels the number passed to tutorialDefend equals the
                            // current step, so a new step needs a matching tutorialDefend number
                            // as well as a "level_step" dialog entry.
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        // Step 3 shows no dialog and calls no tutorialDefend; it only starts
                        // waitForTutorial with 1.0f.
                        case 3:
                            // The increment happens before StartCoroutine. The counter therefore
                            // already reads 4 while the wait runs, and the next call to this
                            // method lands on case 4. This call reports (2, 4) to GA_tutorial.
                            tutorialIndex++;
                            StartCoroutine(waitForTutorial(1.0f));
                            break;

                        case 4:
                            // Calls masckTower again, as step 1 did, although nothing in this
                            // method unmasks between the two.
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(4);
                            tutorialIndex++;
                            break;
                        case 5:
                            // The only step outside level 1 that passes a nonempty position string
                            // ("bl"); its last boolean argument is also true.
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, "bl", true);
                            tutorialDefend(5);
                            tutorialIndex++;
                            break;
                        // Reached on the sixth call, with tutorialIndex at 6.
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 3 ends much like level 1. Its third step unmasks the tower, stops both
                // hands, passes 0.1f to markDragTowerCoroutine and releases the camera. Steps 1
                // and 2 call tutorialDefend(1) and tutorialDefend(2) instead of aiming a pointer
                // at conditions.
                case 3:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            unMasckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            // Both stopHand3d and stopHand run here, because this level never
                            // stops either hand between steps 1 and 2, unlike level 1's step 2.
                            stopHand3d();
                            stopHand();
                            StartCoroutine(markDragTowerCoroutine(0.1f));
                            GameControll.instance.cameraControll.doReleaseCamera();
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 4 has three steps. The third stops the 3D hand and aims pointToLeft at
                // timeCounter instead of calling tutorialDefend, as level 1 does with conditions.
                case 4:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            // The first and last boolean arguments are both true here, matching
                            // level 1's step 2, which also sets up a pointToLeft pointer.
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, true);
                            stopHand3d();
                            pointToLeft(timeCounter);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // A one-step level closes on its second call. Both calls report (5, 2): the first
                // increments 1 to 2, and the second reaches the default without incrementing.
                case 5:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 6 is a single step like level 5, and follows the same two-call trace.
                case 6:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            dialogWindow.position = new Vector3(dialogWindow.position.x, dialogWindow.position.y, dialogWindow.position.z);

                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 10 has three steps. The first two pass true as the first argument and stop
                // the 3D hand between them.
                case 10:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            // stopHand3d runs before the dialog, so the step-1 3D hand is gone
                            // when step 2's dialog opens.
                            stopHand3d();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            // The only dialog call with a fifth argument (100); every other call
                            // uses the four-argument form.
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, true, 100);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;

                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 11 forces the first of the power-ups and points at its button. The
                // argument to forceThreePowerUps and the button follow a fixed pairing: 1 with
                // blockPUButton here, 2 with rowPUButton in 13, 3 with colPUButton in 17, 4 with
                // areaPUButton in 23, and 5 with colorPUButton in 27.
                case 11:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            // This runs after the disablePowerUps call at the top of this method,
                            // so the forced state is applied after the blanket disable within the
                            // same step.
                            GameControll.instance.cameraControll.gameHuds.forceThreePowerUps(1);
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            // All five power-up levels pass 60 as the Y displacement, so the hand
                            // sits at the same offset from each button.
                            pointToRightDisplacementY(GameControll.instance.cameraControll.gameHuds.blockPUButton.transform, 60);
                            // Unlike levels 13, 17, 23 and 27, this first power-up step also calls
                            // tutorialDefend(1).
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            // Stops the hand that step 1 aimed at blockPUButton before the second
                            // dialog opens.
                            stopHand();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // In level 13, forceThreePowerUps runs before masckTower, the reverse of level 11.
                // Step 1 calls no tutorialDefend, so tutorialDefend is first called with 2 on the
                // next step. Levels 17, 23 and 27 have the same shape.
                case 13:
                    switch (tutorialIndex)
                    {
                        case 1:
                            GameControll.instance.cameraControll.gameHuds.forceThreePowerUps(2);
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            pointToRightDisplacementY(GameControll.instance.cameraControll.gameHuds.rowPUButton.transform, 60);
                            tutorialIndex++;
                            break;
                        case 2:
                            // Stops the pointer from step 1; the second dialog then opens without
                            // a hand.
                            stopHand();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 15 is a single step, closed on the second call.
                case 15:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Same two-step shape as level 13, paired with forceThreePowerUps(3) and
                // colPUButton.
                case 17:
                    switch (tutorialIndex)
                    {
                        case 1:
                            GameControll.instance.cameraControll.gameHuds.forceThreePowerUps(3);
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            pointToRightDisplacementY(GameControll.instance.cameraControll.gameHuds.colPUButton.transform, 60);
                            tutorialIndex++;
                            break;
                        case 2:
                            stopHand();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 21 has three steps. Its last step opens no dialog: it runs
                // cleanTutorialDefend and then tutorialDefend(3), and the fourth call runs
                // cleanTutorialDefend again in the default. Many later levels end the same way.
                case 21:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            // Cleanup here comes before the step's tutorialDefend call. Whatever
                            // that call starts is therefore left in place until the default's
                            // cleanup on the next call.
                            cleanTutorialDefend();

                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Same two-step shape as level 13, paired with forceThreePowerUps(4) and
                // areaPUButton.
                case 23:
                    switch (tutorialIndex)
                    {
                        case 1:
                            GameControll.instance.cameraControll.gameHuds.forceThreePowerUps(4);
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            pointToRightDisplacementY(GameControll.instance.cameraControll.gameHuds.areaPUButton.transform, 60);
                            tutorialIndex++;
                            break;
                        case 2:
                            stopHand();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Same three-step shape as level 21: the first dialog passes true, and the third
                // step cleans up and calls tutorialDefend(3) without a dialog.
                case 24:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            cleanTutorialDefend();

                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Same two-step shape as level 13, paired with forceThreePowerUps(5) and
                // colorPUButton.
                case 27:
                    switch (tutorialIndex)
                    {
                        case 1:
                            GameControll.instance.cameraControll.gameHuds.forceThreePowerUps(5);
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            pointToRightDisplacementY(GameControll.instance.cameraControll.gameHuds.colorPUButton.transform, 60);
                            tutorialIndex++;
                            break;
                        case 2:
                            stopHand();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 30 passes true as the last boolean argument in all three dialogs, and true
                // as the first argument in the first two.
                case 30:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, true);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, true);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, true);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 34 has two steps with plain dialogs and closes on the third call.
                case 34:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;

                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 46 has two steps, and its default does more than the others. It calls
                // tutorialDefend(3) and increments before cleanup, so the third call runs
                // tutorialDefend(3), moves the index from 3 to 4, cleans up, disables the tutorial
                // and reports (46, 4).
                case 46:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;

                        default:
                            // tutorialDefend runs here before cleanTutorialDefend. Level 834 uses
                            // the opposite order in its default.
                            tutorialDefend(3);
                            tutorialIndex++;
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 58 is a single step, closed on the second call.
                case 58:
                    switch (tutorialIndex) {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 71 has two steps. The second cleans up and calls tutorialDefend(2) without
                // a dialog, and the third call cleans up again in the default.
                case 71:
                    switch (tutorialIndex) {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;

                // Level 89 stops the 2D hand before its second dialog. Its third step is the
                // clean-then-tutorialDefend step without a dialog.
                case 89:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            stopHand();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            cleanTutorialDefend();

                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 111 has two steps, the second passing true as the first dialog argument.
                case 111:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 130's third step calls only tutorialDefend(3): no dialog, no stop calls
                // and no cleanup. Cleanup happens only on the fourth call, in the default.
                case 130:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;

                        case 3:
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;

                // Levels 143 and 152 have the same two plain steps and close on the third call.
                case 143:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                case 152:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;

                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 160 has three steps. The third stops both hands, cleans up and then calls
                // tutorialDefend(3).
                case 160:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, true);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // In level 176, step 2 calls masckTower after showDialogWindow, the reverse of
                // step 1. Both dialogs pass true as the last argument.
                case 176:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, true);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, true);
                            masckTower();
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 186 stops both hands at the start of steps 2 and 3, before the new dialog
                // or the cleanup.
                case 186:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            stopHand();
                            stopHand3d();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Levels 201 and 212 share the two-step shape of level 71.
                case 201:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                case 212:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // In level 226, step 2 stops both hands before calling pointToLeft(timeCounter),
                // the same order as level 4's step 3 and level 351's step 3.
                case 226:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            stopHand();
                            stopHand3d();
                            pointToLeft(timeCounter);
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 251 has four steps. Steps 1 to 3 each call masckTower before their dialog,
                // and step 4 stops the hands, cleans up and calls tutorialDefend(4). It closes on
                // the fifth call.
                case 251:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        case 4:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(4);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 237 shares the two-step shape of level 71, although it is listed after
                // 251.
                case 237:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 276 has three dialog steps. Like level 46, its default calls
                // tutorialDefend(4) and increments before cleanup, so the fourth call reports
                // (276, 5).
                case 276:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            tutorialDefend(4);
                            tutorialIndex++;
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 328 has four steps. The hands are stopped in step 2, the tower is masked
                // again in step 3, and step 4 cleans up before tutorialDefend(4).
                case 328:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            stopHand();
                            stopHand3d();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        case 4:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(4);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 351 has four steps. Step 3 masks the tower, stops both hands and then aims
                // pointToLeft at conditions before tutorialDefend(3).
                case 351:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            stopHand();
                            stopHand3d();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            stopHand();
                            stopHand3d();
                            // The pointer is aimed after the two stop calls just above, and step 4
                            // stops it again before cleanup.
                            pointToLeft(conditions);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        case 4:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(4);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 426 has three steps. The third cleans up and calls tutorialDefend(3)
                // without a dialog.
                case 426:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            cleanTutorialDefend();

                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 434 follows the same shape as 251: three masked dialog steps, then a step
                // that stops the hands and cleans up.
                case 434:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        case 4:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(4);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 501 has five steps, closed on the sixth call. Step 4 masks the tower and
                // stops both hands before its dialog, and step 5 does the stop-and-clean ending
                // with tutorialDefend(5).
                case 501:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        case 4:
                            masckTower();
                            stopHand();
                            stopHand3d();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(4);
                            tutorialIndex++;
                            break;
                        case 5:
                            stopHand();
                            stopHand3d();
                            cleanTutorialDefend();

                            tutorialDefend(5);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // Level 601 shares the two-step shape of level 71.
                case 601:
                    switch (tutorialIndex) {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;

                // In level 701, step 2 runs cleanTutorialDefend first and then masks again and
                // opens a new dialog. This cleanup-then-setup order lets a step start fresh while
                // the tutorial continues.
                case 701:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;

                // Level 726 has three dialog steps. Cleanup happens only in the default, on the
                // fourth call.
                case 726:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;


                // Level 834 cleans up and re-masks at the start of steps 2 and 3. Its default runs
                // cleanTutorialDefend before tutorialDefend(4) and does not increment, so the
                // fourth call reports (834, 4).
                case 834:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            cleanTutorialDefend();

                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();

                            // This runs after cleanTutorialDefend, so whatever tutorialDefend(4)
                            // starts is not cleared in this call; the flag below makes any later
                            // call take the else branch.
                            tutorialDefend(4);
                            disableTutorial = true;
                            break;
                    }
                    break;

                // Level 876 never calls masckTower. Each later step cleans up before its dialog,
                // and the default, like level 834's, cleans up and then calls tutorialDefend(4)
                // without an increment.
                case 876:
                    switch (tutorialIndex)
                    {
                        case 1:
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            cleanTutorialDefend();

                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();

                            tutorialDefend(4);
                            disableTutorial = true;
                            break;
                    }
                    break;

                // Level 1001 has three steps. Steps 2 and 3 clean up, re-mask and open a new
                // dialog, the same order as level 701.
                case 1001:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            cleanTutorialDefend();

                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;

                // Level 1026 has four steps with the cleanup, re-mask and dialog order in steps 2
                // to 4. It closes on the fifth call, which reports (1026, 5).
                case 1026:
                    switch (tutorialIndex)
                    {
                        case 1:
                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(1);
                            tutorialIndex++;
                            break;
                        case 2:
                            cleanTutorialDefend();

                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(2);
                            tutorialIndex++;
                            break;
                        case 3:
                            cleanTutorialDefend();

                            masckTower();
                            showDialogWindow(false, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(3);
                            tutorialIndex++;
                            break;
                        case 4:
                            cleanTutorialDefend();

                            masckTower();
                            showDialogWindow(true, GameControll.instance.dataBase.tutorialWoolyDialogENG[GameControll.instance.level + "_" + tutorialIndex] as string, string.Empty, false);
                            tutorialDefend(4);
                            tutorialIndex++;
                            break;
                        default:
                            cleanTutorialDefend();
                            disableTutorial = true;
                            break;
                    }
                    break;
                // A maxLevel with no script ends here on its first accepted call, with
                // tutorialIndex unchanged. GA_tutorial still receives that index, and the cheer
                // still plays once.
                default:
                    cleanTutorialDefend();
                    disableTutorial = true;
                    break;
            }

            //Game Analytics
            GameControll.instance.GA_tutorial(GameControll.instance.maxLevel, tutorialIndex);

            // The guard rejects calls once disableTutorial is already true. The flag can therefore
            // only be true here if a default branch set it in this call, so the cheer plays
            // exactly once, after GA_tutorial has recorded the final index.
            if (disableTutorial)
            {
                // Reached through tigerControl on gameHuds, on the same call that ran the closing
                // cleanup.
                GameControll.instance.cameraControll.gameHuds.tigerControl.playCheers();
            }

        }
        else
        {
            // Unlike the default branches, this path skips cleanTutorialDefend, GA_tutorial and
            // playCheers, and leaves tutorialIndex as it was. Within this method nothing clears
            // the flag again. For example, one call made while replaying an earlier level switches
            // the tutorial off even if the script was only part way through.
            disableTutorial = true;
        }
    }


}
