/*
 * Runs one obstacle or goal piece on the board. Its kind is picked by typeCondition, and nearly
 * every method branches on that kind. The piece keeps a count of hits still needed and a set of
 * pin objects, which show remaining hits, an accepted color or a current match. On each hit it
 * plays a sound, a scale punch and particles, and it may fly a pin off along a path captured in
 * Start. Feedback, sounds, particles and stats go through the GameControll singleton. When the
 * piece is destroyed it reports to the challenge counter and, for most kinds, to the database.
 * Some kinds keep their own state: a countdown for bbomb, a charge level with a beep loop for
 * laser pieces, a rotating cylinder for matcher, and turn toggles for mole and clam.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Hit feedback and several other methods read Block.jumpPoint from transform.parent, so this
/// component expects to sit on a child of an object that carries a Block.
/// </summary>
public class WinCondition : MonoBehaviour
{

    /// <summary>
    /// Unity stores enum fields as their integer position, so inserting or reordering members here
    /// changes the kind of every piece already set up in scenes and prefabs.
    /// </summary>
    public enum conditionType { bubble, ball, ice, jail, lego, colorLego, prisoner, moneyBox, bomb, bbomb, bchameleon, randBlock, randObject, toaster, voodieJail, poolColor, pool8, iceGenerator, sewingMachine, sandClock, secuencer, randomSecuencer, magnet, matcher, ballon, ballonGenerator, laserAuto, laserManual, voodieBallon, voodieBallonGenerator, randBObject, flyingVoodie, reward, blockGenerator, star, voodie, mole, clam, target, jelly, ufo, curtain, honeyComb, lightSerie, pup1, pup2, pup3}
    public int ren;
    /// <summary>
    /// setRandMatch adds col to its random pick before the modulo, so pieces with different col
    /// values start from different matcher faces.
    /// </summary>
    public int col;
    public Transform model;
    /// <summary>
    /// The meaning of a pin depends on the kind. For lego, ball and moneyBox each pin is one
    /// remaining hit. For colorLego, poolColor, randObject and jail the pins are indexed by color.
    /// Secuencer kinds use slots 0 and 1 as their two states. Matcher uses one pin per face.
    /// </summary>
    public Transform[] pins;
    /// <summary>
    /// In setPins this material goes only on the first hits pins of a lego piece.
    /// </summary>
    public Material modifierMaterial;
    public conditionType typeCondition;
    /// <summary>
    /// hits is the number of hits still needed; updateHits lowers it by one per hit. forceColorHit
    /// stays -1 when no color is set. When it is 0 or more, isValid checks colors instead of kinds,
    /// and setPins keeps pin forceColorHit - 1, so a value of 3 keeps pin 2.
    /// </summary>
    public int hits = 0, forceColorHit = -1;
    /// <summary>
    /// Start overwrites whatever is set in the Inspector, so changing this value in a prefab has no
    /// effect.
    /// </summary>
    public bool gravityOff = false;
    public Transform[] expelPoints;
    public delegate void EndFalling();
    public delegate void StartFalling();
    /// <summary>
    /// Holds the world positions of expelPoints, copied once in Start. Moving the points later does
    /// not change the flight path. If there are no expelPoints, this stays null, and expelPin and
    /// expelNeddle have no path to follow.
    /// </summary>
    private Vector3[] expelPath;
    [HideInInspector]
    public int spawnObject = 0;
    public TextMesh timerLabel;
    [HideInInspector]
    public int timerCounter = 0;
    public Transform fan;
    [HideInInspector]
    public bool startShakeSewing = false;
    /// <summary>
    /// Turned around Y by -120 degrees per matcher index, so index 1 faces -120 and index 2 faces
    /// -240.
    /// </summary>
    public Transform matchImgCilinder;
    public int order = 0;
    /// <summary>
    /// The laser methods use slot 0 as the charge-1 effect and slot 1 as the charge-2 effect.
    /// </summary>
    public Transform[] particles;
    public Transform ledOn;
    /// <summary>
    /// Sets the seconds between laser beeps. A value of 0 makes laserBeep end on its next pass, and
    /// ledOnCoroutine also reads it to choose how long the LED stays lit.
    /// </summary>
    private float laserTime = 1f;
    [HideInInspector]
    public bool spawnCoolDown = false;
    [HideInInspector]
    public int hitAcumulator = 0, colorGenerator;
    [HideInInspector]
    public float originalScale = 1f;
    public Transform[] cakeOptions;
    public Transform berry;
    public Animator animationRoot;
    [HideInInspector]
    public bool directionIsH = true;
    [HideInInspector]
    public bool safeAction = false;
    /// <summary>
    /// updatePins sets this flag when a mole or clam pin is shown. The next hideMole or hideClam
    /// call only clears it, so the shown pin survives one extra call before the piece closes again.
    /// </summary>
    private bool waitTurn = false;

    void Start()
    {
        // This runs before any hit, so the scale saved here is the resting size rather than a size
        // partway through a punch tween.
        originalScale = transform.localScale.x;
        // These kinds stay in their cells. Every other kind gets gravityOff = false.
        if (typeCondition == conditionType.jail || typeCondition == conditionType.ice || typeCondition == conditionType.lego || typeCondition == conditionType.colorLego || typeCondition == conditionType.mole || typeCondition == conditionType.jelly || typeCondition == conditionType.honeyComb || typeCondition == conditionType.lightSerie)
        {
            gravityOff = true;
        }
        else
        {
            gravityOff = false;
        }
        // The path is stored as a snapshot of world positions, which DOPath takes as its waypoint
        // array.
        if (expelPoints != null && expelPoints.Length > 0)
        {
            expelPath = new Vector3[expelPoints.Length];
            for (int i = 0; i < expelPoints.Length; i++)
            {
                expelPath[i] = expelPoints[i].position;
            }
        }
    }

    /// <summary>
    /// Only the Renderer on the model and on each pin transform is turned on. Renderers on their
    /// children, and pins that are null or have no Renderer, are left as they are.
    /// </summary>
    public void show()
    {
        if (model != null && model.GetComponent<Renderer>() != null)
        {
            model.GetComponent<Renderer>().enabled = true;

        }
        for (int i = 0; i < pins.Length; i++)
        {
            if (pins[i] != null && pins[i].GetComponent<Renderer>() != null)
            {
                pins[i].GetComponent<Renderer>().enabled = true;

            }
        }
    }

    /// <summary>
    /// The inverse of show, and it follows the same rule: only the direct Renderer on the model and
    /// each pin is switched off.
    /// </summary>
    public void hide()
    {
        if (model != null && model.GetComponent<Renderer>() != null)
        {
            model.GetComponent<Renderer>().enabled = false;

        }
        for (int i = 0; i < pins.Length; i++)
        {
            if (pins[i] != null && pins[i].GetComponent<Renderer>() != null)
            {
                pins[i].GetComponent<Renderer>().enabled = false;

            }
        }
    }

    /// <summary>
    /// The challenge counter and database run before anything is destroyed. Pins are destroyed one
    /// by one as well as this object, which also removes pins that releasePrisoner or releasePool8
    /// moved out of this hierarchy by setting parent to null.
    /// </summary>
    public void destroyCondition(Vector3 partSpawnPoint)
    {
        GameControll.instance.challengeCounter(typeCondition);
        updateDB();
        GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.bubblePop);
        Instantiate(GameControll.instance.vfxControll.particleOnDestroyRope, partSpawnPoint, Quaternion.identity);
        if (pins != null)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                if (pins[i] != null)
                {
                    Destroy(pins[i].gameObject);
                }
            }
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Adds 1 to a database counter named for the kind. Ballon, laserAuto and voodieBallon have
    /// explicit empty cases, and kinds with no case at all, such as bomb or star, record nothing.
    /// </summary>
    public void updateDB()
    {
        switch (typeCondition)
        {
            case conditionType.bubble: GameControll.instance.dataBase.updateWinCondition("bubbles", 1); break;
            case conditionType.ball: GameControll.instance.dataBase.updateWinCondition("balls", 1); break;
            case conditionType.ice: GameControll.instance.dataBase.updateWinCondition("ices", 1); break;
            case conditionType.jail: GameControll.instance.dataBase.updateWinCondition("jails", 1); break;
            case conditionType.lego: GameControll.instance.dataBase.updateWinCondition("legos", 1); break;
            case conditionType.colorLego: GameControll.instance.dataBase.updateWinCondition("colorLegos", 1); break;
            case conditionType.prisoner: GameControll.instance.dataBase.updateWinCondition("prisoners", 1); break;
            case conditionType.moneyBox: GameControll.instance.dataBase.updateWinCondition("moneyBoxs", 1); break;
            case conditionType.bbomb: GameControll.instance.dataBase.updateWinCondition("bbomb", 1); break;
            case conditionType.bchameleon: GameControll.instance.dataBase.updateWinCondition("bchameleon", 1); break;
            case conditionType.randBlock: GameControll.instance.dataBase.updateWinCondition("randBlock", 1); break;
            case conditionType.randObject: GameControll.instance.dataBase.updateWinCondition("randObject", 1); break;
            case conditionType.toaster: GameControll.instance.dataBase.updateWinCondition("toaster", 1); break;
            case conditionType.voodieJail: GameControll.instance.dataBase.updateWinCondition("voodieJail", 1); break;
            case conditionType.poolColor: GameControll.instance.dataBase.updateWinCondition("poolColor", 1); break;
            case conditionType.pool8: GameControll.instance.dataBase.updateWinCondition("pool8", 1); break;
            case conditionType.sewingMachine: GameControll.instance.dataBase.updateWinCondition("sewingMachine", 1); break;
            case conditionType.sandClock: GameControll.instance.dataBase.updateWinCondition("sandClock", 1); break;
            case conditionType.secuencer: GameControll.instance.dataBase.updateWinCondition("secuencer", 1); break;
            case conditionType.randomSecuencer: GameControll.instance.dataBase.updateWinCondition("randomSecuencer", 1); break;
            case conditionType.magnet: GameControll.instance.dataBase.updateWinCondition("magnet", 1); break;
            case conditionType.matcher: GameControll.instance.dataBase.updateWinCondition("matcher", 1); break;
            case conditionType.ballon: break;
            case conditionType.laserAuto: break;
            case conditionType.laserManual: GameControll.instance.dataBase.updateWinCondition("laserManual", 1); break;
            case conditionType.voodieBallon: break;
            case conditionType.randBObject: GameControll.instance.dataBase.updateWinCondition("randBObject", 1); break;
            case conditionType.reward: GameControll.instance.dataBase.updateWinCondition("reward", 1); break;
            case conditionType.mole: GameControll.instance.dataBase.updateWinCondition("moles", 1); break;
            case conditionType.clam: GameControll.instance.dataBase.updateWinCondition("clams", 1); break;
            case conditionType.target: GameControll.instance.dataBase.updateWinCondition("targets", 1); break;
            case conditionType.jelly: GameControll.instance.dataBase.updateWinCondition("jellys", 1); break;
            case conditionType.ufo: GameControll.instance.dataBase.updateWinCondition("ufos", 1); break;
            case conditionType.curtain: GameControll.instance.dataBase.updateWinCondition("curtains", 1); break;
            case conditionType.honeyComb: GameControll.instance.dataBase.updateWinCondition("honeyCombs", 1); break;
            case conditionType.lightSerie: GameControll.instance.dataBase.updateWinCondition("lightSeries", 1); break;
        }
    }

    /// <summary>
    /// Sets the starting pin layout for the kind: which pins are visible, which are tinted, and
    /// their starting scale. hideMole and hideClam call it again to close those pieces, so the mole
    /// and clam branches must be safe to repeat.
    /// </summary>
    public void setPins()
    {
        if (typeCondition == conditionType.lego)
        {
            // Shuffles pin positions and tilts before any pins are hidden, so the pins left
            // visible end up at random slots.
            randomizePins();
            if (pins.Length > hits)//si la cantidad de pines alcanza a las hits cubiertas.
            {
                for (int i = 0; i < pins.Length; i++)
                {
                    // With 5 pins and hits = 3, pins 0 to 2 get modifierMaterial and pins 3 and 4
                    // are turned off.
                    if (i < hits)
                    {
                        if (hits < pins.Length)
                        {
                            pins[i].GetComponent<Renderer>().material = modifierMaterial;
                        }

                    }
                    else
                    {
                        pins[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // When the pins cannot cover every hit, this sets a non-negative forceColorHit.
                // That sends isValid into its color branch and makes updatePins skip its
                // index-by-hits branch.
                forceColorHit = 6;
            }
        }
        else if (typeCondition == conditionType.colorLego)
        {
            randomizePins();
            for (int i = 0; i < pins.Length; i++)
            {
                // Only pin forceColorHit - 1 is kept. With forceColorHit = -1 no index matches, so
                // every pin is turned off.
                if (i != forceColorHit - 1)
                {
                    pins[i].gameObject.SetActive(false);
                }
            }
        }
        else if (typeCondition == conditionType.poolColor)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                if (i != forceColorHit - 1)
                {
                    pins[i].gameObject.SetActive(false);
                }
            }
        }
        else if (typeCondition == conditionType.randObject || typeCondition == conditionType.randBObject)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                if (i != forceColorHit - 1)
                {
                    pins[i].gameObject.SetActive(false);
                }
            }
        }
        else if (typeCondition == conditionType.jail)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                if (i != forceColorHit - 1)
                {
                    // Jail clears array slots instead of turning objects off. Later null checks in
                    // updatePins, isValid, removeRandomPin and destroyCondition skip these slots,
                    // and destroyCondition no longer destroys their objects.
                    pins[i] = null;
                }
            }
        }
        else if (typeCondition == conditionType.prisoner)
        {
            // Truncating a float drawn from 0 to Length - 0.1 gives each index from 0 to Length -
            // 1. With 3 pins the draw falls in 0 to 2.9, so one of pins 0, 1 or 2 is kept.
            int pinMantain = (int)UnityEngine.Random.Range(0, pins.Length - 0.1f);
            for (int i = 0; i < pins.Length; i++)
            {
                if (pinMantain != i)
                {
                    pins[i].gameObject.SetActive(false);
                }
            }
        }
        else if (typeCondition == conditionType.ball || typeCondition == conditionType.moneyBox)
        {
            // Counts down from the last pin to index hits - 1. With 5 pins and hits = 3, pins 4, 3
            // and 2 are hidden and pins 0 and 1 stay, which leaves hits - 1 pins visible.
            for (int i = pins.Length - 1; i >= hits - 1; i--)
            {
                pins[i].gameObject.SetActive(false);
            }
        }
        else if (typeCondition == conditionType.randBObject)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                if (i != forceColorHit - 1)
                {
                    pins[i].gameObject.SetActive(false);
                }
            }
        }
        else if (typeCondition == conditionType.mole)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                // Scales the mole pins to zero rather than turning them off, so showTurtle can
                // grow them back to 1.
                pins[i].gameObject.transform.DOScale(0, 0.25f).SetEase(Ease.InBack);
            }
        }
        else if (typeCondition == conditionType.clam)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                // Returns the clam pins to the scale that showChiken shrinks them from.
                pins[i].gameObject.transform.DOScale(new Vector3(0.31f, 0.31f, 0.38f), 0.25f).SetEase(Ease.OutBack);
            }
        }
    }

    /// <summary>
    /// The first pass swaps each pin's local position with that of a pin picked at random, which
    /// may be itself, so slots are shuffled among pins. The second pass replaces Y with a random
    /// depth between -0.09 and -0.05 and tilts each pin by up to 15 degrees on X and Z.
    /// </summary>
    public void randomizePins()
    {
        for (int i = 0; i < pins.Length; i++)
        {
            Vector3 tempPos = pins[i].transform.localPosition;
            int j = UnityEngine.Random.Range(0, pins.Length);
            pins[i].transform.localPosition = pins[j].transform.localPosition;
            pins[j].transform.localPosition = tempPos;
        }
        for (int i = 0; i < pins.Length; i++)
        {
            float heightRandom = UnityEngine.Random.Range(-0.09f, -0.05f);
            float verticalRandom = UnityEngine.Random.Range(-15f, 15f);
            float horizontalRandom = UnityEngine.Random.Range(-15f, 15f);
            pins[i].transform.localPosition = new Vector3(pins[i].transform.localPosition.x, heightRandom, pins[i].transform.localPosition.z);
            pins[i].transform.localRotation = Quaternion.Euler(verticalRandom, 0, horizontalRandom);
        }
    }

    /// <summary>
    /// Only rotation changes. Each pin is laid at 90 degrees on X with a random Z tilt of up to 15
    /// degrees, and positions are left alone.
    /// </summary>
    public void randomizePinsZ()
    {
        for (int i = 0; i < pins.Length; i++)
        {
            float horizontalRandom = UnityEngine.Random.Range(-15f, 15f);
            pins[i].transform.localRotation = Quaternion.Euler(90f, 0, horizontalRandom);
        }
    }

    /// <summary>
    /// Chooses which pin to remove after a hit. The choice uses the current value of hits, so the
    /// result depends on whether updateHits has already lowered it.
    /// </summary>
    public void updatePins(int color)
    {
        if (typeCondition == conditionType.colorLego || typeCondition == conditionType.lego || typeCondition == conditionType.jail)
        {
            // With no forced color, the pin at index hits is expelled. If hits has just gone from
            // 4 to 3, that is pin 3, the highest of the original four.
            if (pins.Length > 0 && forceColorHit < 0 && pins[hits] != null)
            {
                expelPin(hits);
            }
            else if (pins != null && pins.Length > color && pins[color] != null && pins[color].gameObject.activeSelf)
            {
                expelPin(color);
            }
            else
            {
                // If neither rule found a pin, the first active one is removed so that each hit
                // still takes a pin off.
                removeRandomPin();
            }
        }
        else if (typeCondition == conditionType.ball && hits > 0)
        {
            // Ball expels pin hits - 1 with the needle flight. MoneyBox below hides the same index
            // at once, with no flight.
            expelNeddle(hits - 1);
        }
        else if (typeCondition == conditionType.moneyBox && hits > 0)
        {
            deletePin(hits - 1);
        }
        else if (typeCondition == conditionType.mole && hits > 0)
        {
            showTurtle(hits-1);
            // Set after the reveal so that the next hideMole call lets the shown pin stay up.
            waitTurn = true;
        }
        else if (typeCondition == conditionType.clam && hits > 0)
        {
            showChiken(hits - 1);
            waitTurn = true;
        }

    }

    public void showTurtle(int pinNum)
    {
        pins[pinNum].gameObject.transform.DOScale(1, 0.25f).SetEase(Ease.OutBack);
    }

    public void showChiken(int pinNum)
    {
        pins[pinNum].gameObject.transform.DOScale(new Vector3(0.26f, 0.26f, 0.19f), 0.25f).SetEase(Ease.InBack);
    }

    /// <summary>
    /// Takes the first non-null active pin in array order. Setting i to pins.Length ends the loop
    /// after one expel, so at most one pin leaves per call.
    /// </summary>
    public void removeRandomPin()
    {
        if (typeCondition == conditionType.colorLego || typeCondition == conditionType.lego || typeCondition == conditionType.jail)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                if (pins[i] != null && pins[i].gameObject.activeSelf)
                {
                    expelPin(i);
                    i = pins.Length;
                }
            }
        }
    }

    /// <summary>
    /// Rotation is reset so that the spin starts from a known pose. The pin follows a CatmullRom
    /// curve through expelPath for 1.3 s while it turns 180 degrees over 1.5 s. It is turned off
    /// when the path ends, which can be before the spin finishes.
    /// </summary>
    public void expelPin(int pinNum)
    {
        pins[pinNum].localRotation = Quaternion.identity;
        pins[pinNum].DOPath(expelPath, 1.3f, PathType.CatmullRom, PathMode.Full3D, 5).OnComplete(() =>
        {
            deletePin(pinNum);
        }).SetEase(Ease.InSine);
        pins[pinNum].DOLocalRotate(new Vector3(180, 0, 0), 1.5f, RotateMode.FastBeyond360);
    }

    /// <summary>
    /// Same flight as expelPin, but at constant speed and with a 580 degree spin on X.
    /// </summary>
    public void expelNeddle(int pinNum)
    {
        pins[pinNum].localRotation = Quaternion.identity;
        pins[pinNum].DOPath(expelPath, 1.3f, PathType.CatmullRom, PathMode.Full3D, 5).OnComplete(() =>
        {
            deletePin(pinNum);
        }).SetEase(Ease.Linear);
        pins[pinNum].DOLocalRotate(new Vector3(580, 0, 0), 1.5f, RotateMode.FastBeyond360);
    }

    /// <summary>
    /// Deactivating keeps the array slot, so activeSelf checks elsewhere skip this pin and indexes
    /// stay stable.
    /// </summary>
    public void deletePin(int pinNum)
    {
        pins[pinNum].gameObject.SetActive(false);
    }

    /// <summary>
    /// Feedback runs before the decrement, so it sees the count as it was before this hit. On the
    /// last hit, hits is 1, so the branches that need hits &gt; 1 stay silent.
    /// </summary>
    public void updateHits(int color)
    {
        playSoundOnHit();
        punchScaleOnHit();
        spawnParticleOnHit();
        hits--;
    }

    public void playSoundOnHit()
    {
        // These kinds sound on every hit, including the last one, when hits is 1.
        if (hits > 0)
        {
            if (typeCondition == conditionType.jail)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.safetyPinBurst);
            }
            else if (typeCondition == conditionType.lego || typeCondition == conditionType.colorLego)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.pinBurst);
            }
            else if (typeCondition == conditionType.randBlock)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.openRandBlock);
            }
            else if (typeCondition == conditionType.randObject)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.openRandObject);
            }
            else if (typeCondition == conditionType.voodieJail)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.jailBreak);
            }
            else if (typeCondition == conditionType.sandClock)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.clockOpen);
            }
            else if (typeCondition == conditionType.matcher)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.yarnOpen);
            }
            else if (typeCondition == conditionType.randBObject)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.openRandObject);
            }
        }
        // These kinds sound only on hits that do not finish the piece.
        if (hits > 1)
        {
            if (typeCondition == conditionType.ball)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.yarnNeddleExpeled);
            }
            else if (typeCondition == conditionType.moneyBox)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.glassBoxHit);
            }
            else if (typeCondition == conditionType.mole)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.turtleInOut);
            }
            else if (typeCondition == conditionType.clam)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.eggHatch);
            }
        }
    }

    public void punchScaleOnHit()
    {
        // Jail passes the punch on to the parent Block. Lego, colorLego and ball punch their own
        // scale.
        if (hits > 0)
        {
            if (typeCondition == conditionType.jail)
            {
                transform.parent.GetComponent<Block>().punchBlockScale();
            }
            else if (typeCondition == conditionType.lego || typeCondition == conditionType.colorLego || typeCondition == conditionType.ball)
            {
                // The Y punch is negative and scaled to a quarter of the resting size. With
                // originalScale 0.8 the piece squashes by 0.2 on Y, with four bounces over one
                // second.
                transform.DOPunchScale(new Vector3(0.05f, (-1f * originalScale) / 4f, 0.05f), 1f, 4, 0.3f);
            }
        }
    }

    public void spawnParticleOnHit()
    {
        if (hits > 0)
        {
            if (typeCondition == conditionType.jail)
            {
                Instantiate(GameControll.instance.vfxControll.particleSafetyPinHit, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.lego || typeCondition == conditionType.colorLego)
            {
                Instantiate(GameControll.instance.vfxControll.particleBlockHit, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.ball)
            {
                Instantiate(GameControll.instance.vfxControll.particleOpenBall, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.moneyBox && hits > 1)
            {
                Instantiate(GameControll.instance.vfxControll.particleOnDestroyBar, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.randBlock && hits > 0)
            {
                Instantiate(GameControll.instance.vfxControll.particleOpenRandBlock, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.randObject && hits > 0)
            {
                Instantiate(GameControll.instance.vfxControll.particleOpenRandObject, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.voodieJail && hits > 0)
            {
                Instantiate(GameControll.instance.vfxControll.particleOnDestroyBar, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.sandClock)
            {
                // The sand clock sends a copy of updateConditionPrefab from the jump point toward
                // the moves HUD. The flight takes half of the HUD's update delay.
                Transform newSandClock = Instantiate(GameControll.instance.vfxControll.updateConditionPrefab, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
                newSandClock.DOMove(GameControll.instance.cameraControll.gameHuds.movesPosition(), GameControll.instance.cameraControll.gameHuds.delayForUpdate / 2f).SetEase(Ease.InSine);
                Instantiate(GameControll.instance.vfxControll.particleOnSandClock, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.randBObject && hits > 0)
            {
                Instantiate(GameControll.instance.vfxControll.particleOpenRandObject, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.mole && hits > 0)
            {
                Instantiate(GameControll.instance.vfxControll.particleTurtle, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
            else if (typeCondition == conditionType.clam && hits > 0)
            {
                Instantiate(GameControll.instance.vfxControll.particleChiken, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// In color mode, returns true only when colorB is the index of a non-null active pin and
    /// forceColorHit is no larger than the pin count. For example, a colorLego with forceColorHit 3
    /// has only pin 2 active, so only isValid(2) is true. The kinds listed next never accept a hit
    /// here, and every other kind always does.
    /// </summary>
    public bool isValid(int colorB)
    {
        if (forceColorHit >= 0)
        {

            if (forceColorHit <= pins.Length && colorB >= 0 && colorB < pins.Length && pins[colorB] != null)
            {
                if (pins[colorB].gameObject.activeSelf)
                {
                    return true;
                }
            }
            return false;
        }
        else if (typeCondition == conditionType.prisoner || typeCondition == conditionType.moneyBox || typeCondition == conditionType.pool8 || typeCondition == conditionType.ballon || typeCondition == conditionType.ballonGenerator || typeCondition == conditionType.voodieBallon || typeCondition == conditionType.voodieBallonGenerator || typeCondition == conditionType.laserAuto)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Each of the following is checks one kind. The secuencer checks further down also need an
    /// active pin.
    /// </summary>
    public bool isIce()
    {
        if (typeCondition == conditionType.ice)
        {
            return true;
        }
        return false;
    }

    public bool isIceGenerator()
    {
        if (typeCondition == conditionType.iceGenerator)
        {
            return true;
        }
        return false;
    }

    public bool isBallon()
    {
        if (typeCondition == conditionType.ballon)
        {
            return true;
        }
        return false;
    }

    public bool isBallonGenerator()
    {
        if (typeCondition == conditionType.ballonGenerator)
        {
            return true;
        }
        return false;
    }

    public bool isVoodieBallon()
    {
        if (typeCondition == conditionType.voodieBallon)
        {
            return true;
        }
        return false;
    }

    public bool isVoodieBallonGenerator()
    {
        if (typeCondition == conditionType.voodieBallonGenerator)
        {
            return true;
        }
        return false;
    }

    public bool isLaserAuto()
    {
        if (typeCondition == conditionType.laserAuto)
        {
            return true;
        }
        return false;
    }

    public bool isLaserManual()
    {
        if (typeCondition == conditionType.laserManual)
        {
            return true;
        }
        return false;
    }

    public bool isJail()
    {
        if (typeCondition == conditionType.jail)
        {
            return true;
        }
        return false;
    }

    public bool isBBomb()
    {
        if (typeCondition == conditionType.bbomb)
        {
            return true;
        }
        return false;
    }

    public bool isBChameleon()
    {
        if (typeCondition == conditionType.bchameleon)
        {
            return true;
        }
        return false;
    }

    public bool isRandBlock()
    {
        if (typeCondition == conditionType.randBlock)
        {
            return true;
        }
        return false;
    }

    public bool isRandObject()
    {
        if (typeCondition == conditionType.randObject)
        {
            return true;
        }
        return false;
    }

    public bool isRandBObject()
    {
        if (typeCondition == conditionType.randBObject)
        {
            return true;
        }
        return false;
    }

    public bool isToaster()
    {
        if (typeCondition == conditionType.toaster)
        {
            return true;
        }
        return false;
    }

    public bool isVoodieJail()
    {
        if (typeCondition == conditionType.voodieJail)
        {
            return true;
        }
        return false;
    }

    public bool isPoolColor()
    {
        if (typeCondition == conditionType.poolColor)
        {
            return true;
        }
        return false;
    }

    public bool isPool8()
    {
        if (typeCondition == conditionType.pool8)
        {
            return true;
        }
        return false;
    }

    public bool isPrisoner()
    {
        if (typeCondition == conditionType.prisoner)
        {
            return true;
        }
        return false;
    }

    public bool isMoneyBox()
    {
        if (typeCondition == conditionType.moneyBox)
        {
            return true;
        }
        return false;
    }

    public bool isSewingMachine()
    {
        if (typeCondition == conditionType.sewingMachine)
        {
            return true;
        }
        return false;
    }

    public bool isSandClock()
    {
        if (typeCondition == conditionType.sandClock)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only for a secuencer whose slot 0 is active. Any other kind gives false without
    /// touching pins.
    /// </summary>
    public bool isSecuencerRed()
    {
        if (typeCondition == conditionType.secuencer)
        {
            if (pins[0].gameObject.activeSelf)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool isSecuencerGreen()
    {
        if (typeCondition == conditionType.secuencer)
        {
            if (pins[1].gameObject.activeSelf)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Switches slot 0 off and slot 1 on, without checking the kind, so it needs at least two pins.
    /// </summary>
    public void setSecuencerGreen()
    {
        pins[0].gameObject.SetActive(false);
        pins[1].gameObject.SetActive(true);
    }

    public bool isRandomSecuencerRed()
    {
        if (typeCondition == conditionType.randomSecuencer)
        {
            if (pins[0].gameObject.activeSelf)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool isRandomSecuencerGreen()
    {
        if (typeCondition == conditionType.randomSecuencer)
        {
            if (pins[1].gameObject.activeSelf)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public void setRandomSecuencerGreen()
    {
        pins[0].gameObject.SetActive(false);
        pins[1].gameObject.SetActive(true);
    }

    public bool isMagnet()
    {
        if (typeCondition == conditionType.magnet)
        {
            return true;
        }
        return false;
    }

    public bool isMatcher()
    {
        if (typeCondition == conditionType.matcher)
        {
            return true;
        }
        return false;
    }

    public bool isBlockGenerator()
    {
        if (typeCondition == conditionType.blockGenerator)
        {
            return true;
        }
        return false;
    }

    public bool isMole()
    {
        if (typeCondition == conditionType.mole)
        {
            return true;
        }
        return false;
    }

    public bool isClam()
    {
        if (typeCondition == conditionType.clam)
        {
            return true;
        }
        return false;
    }

    public bool isTarget()
    {
        if (typeCondition == conditionType.target)
        {
            return true;
        }
        return false;
    }

    public bool isJelly()
    {
        if (typeCondition == conditionType.jelly)
        {
            return true;
        }
        return false;
    }

    public bool isUfo()
    {
        if (typeCondition == conditionType.ufo)
        {
            return true;
        }
        return false;
    }

    public bool isCurtain()
    {
        if (typeCondition == conditionType.curtain)
        {
            return true;
        }
        return false;
    }

    public bool isHoneyComb()
    {
        if (typeCondition == conditionType.honeyComb)
        {
            return true;
        }
        return false;
    }

    public bool isLightSerie()
    {
        if (typeCondition == conditionType.lightSerie)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Random.Range on ints excludes its upper bound, so the offset runs from 0 to Length - 2
    /// before col is added and the sum wrapped. With 3 pins and col 1 the result is 1 or 2. The
    /// redraw loop ensures this piece never shows the same match as lastMatch, which is shared
    /// through towerControll.
    /// </summary>
    public void setRandMatch()
    {
        int newMatch = ((UnityEngine.Random.Range(0, pins.Length - 1)) + col) % pins.Length;
        while (newMatch == GameControll.instance.towerControll.lastMatch)
        {
            newMatch = ((UnityEngine.Random.Range(0, pins.Length - 1)) + col) % pins.Length;
        }
        GameControll.instance.towerControll.lastMatch = newMatch;
        pins[newMatch].gameObject.SetActive(true);
        if (matchImgCilinder != null)
        {
            matchImgCilinder.DOLocalRotate(new Vector3(0, newMatch * -120f, 0), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine);
        }
    }

    /// <summary>
    /// Wraps num into range, so num 4 with 3 pins gives match 1. It also stores the result as the
    /// shared lastMatch.
    /// </summary>
    public void setMatch(int num)
    {
        GameControll.instance.towerControll.lastMatch = num % pins.Length;
        pins[num % pins.Length].gameObject.SetActive(true);
        if (matchImgCilinder != null)
        {
            matchImgCilinder.DOLocalRotate(new Vector3(0, (num % pins.Length) * -120f, 0), 0.5f, RotateMode.Fast).SetEase(Ease.InOutSine);
        }
    }

    /// <summary>
    /// Moves to the next match in a cycle. If pin 2 of 3 is active, pin 0 becomes active and the
    /// cylinder turns back to 0 degrees. If no pin is active, num stays -1 and pin 0 is chosen.
    /// </summary>
    public void match()
    {
        int num = -1;
        for (int i = 0; i < pins.Length; i++)
        {
            if (pins[i].gameObject.activeSelf)
            {
                pins[i].gameObject.SetActive(false);
                num = i; //no uso break porque no puedo setear dentro del if la i antes del break
            }
        }
        pins[(num + 1) % pins.Length].gameObject.SetActive(true);

        if (matchImgCilinder != null)
        {
            matchImgCilinder.DOLocalRotate(new Vector3(0, ((num + 1) % pins.Length) * -120f, 0), 0.5f, RotateMode.Fast).SetEase(Ease.InOutSine);
        }
        Instantiate(GameControll.instance.vfxControll.particleBlockHit, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
        GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.matcherChange);
    }

    /// <summary>
    /// Returns the first active pin's index, or 0 when none are active, so that case looks the same
    /// as a match of 0.
    /// </summary>
    public int getMatch()
    {
        for (int i = 0; i < pins.Length; i++)
        {
            if (pins[i].gameObject.activeSelf)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Turns on pin num and spins the model to a random angle around Z, so neighbouring pieces
    /// don't look identical. setJelly below does the same.
    /// </summary>
    public void setIce(int num)
    {

        pins[num].gameObject.SetActive(true);
        model.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));
    }

    public void setJelly(int num)
    {
        pins[num].gameObject.SetActive(true);
        model.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));
    }

    /// <summary>
    /// Each event is raised with a null check, so calling the raiser with no subscribers does
    /// nothing.
    /// </summary>
    public event EndFalling OnEndFalling;
    public event StartFalling OnStartFalling;

    public void prisonerStartFall()
    {
        if (OnStartFalling != null)
        {
            OnStartFalling();
        }
    }

    public void prisonerGoDown()
    {
        if (OnEndFalling != null)
        {
            OnEndFalling();
        }
    }

    /// <summary>
    /// The counter is updated at once, but destruction waits one second. Coroutines cannot start on
    /// an inactive object, so an inactive piece is counted but stays in the scene.
    /// </summary>
    public void deleteCondition()
    {
        GameControll.instance.challengeCounter(typeCondition);
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(deleteConditionCoroutine());
        }
    }

    /// <summary>
    /// Counts and destroys at once. Unlike destroyCondition, it does not update the database or
    /// play effects.
    /// </summary>
    public void inmediateDeleteCondition()
    {
        GameControll.instance.challengeCounter(typeCondition);
        Destroy(this.transform.gameObject);
    }

    IEnumerator deleteConditionCoroutine()
    {
        yield return new WaitForSeconds(1f);
        Destroy(this.transform.gameObject);
    }

    /// <summary>
    /// The sound is chosen by the pin's index, so soundControll.prisoners needs at least as many
    /// entries as there are pins. LocalReset runs while the pin is still parented, and
    /// InstantiateReleaseParent runs after it is detached.
    /// </summary>
    public void releasePrisoner()
    {
        for (int i = 0; i < pins.Length; i++)
        {
            if (pins[i].gameObject.activeSelf)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.prisoners[i]);

                JumpAndPuff jumpAndPuffScript = pins[i].gameObject.GetComponent(typeof(JumpAndPuff)) as JumpAndPuff;
                jumpAndPuffScript.LocalReset();
                pins[i].parent = null;
                jumpAndPuffScript.InstantiateReleaseParent(transform);
                jumpAndPuffScript.jumpAndPuff();
            }
        }
    }

    public void hideMole()
    {
        // If a hit has just revealed a pin, waitTurn is set, so this call only clears it. The next
        // call with hits still at 1 puts hits back to 2 and hides the pins again through setPins.
        if (hits == 1 && !waitTurn)
        {
            hits = 2;
            GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.turtleInOut);
            setPins();
        }
        else
        {
            waitTurn = false;
        }
    }

    public void hideClam()
    {
        if (hits == 1 && !waitTurn)
        {
            hits = 2;
            GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.eggHatch);
            setPins();
        }
        else
        {
            waitTurn = false;
        }
    }

    public void releasePool8()
    {
        for (int i = 0; i < pins.Length; i++)
        {
            if (pins[i].gameObject.activeSelf)
            {
                GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.prisoners[i]);

                // The pin jumps to half a unit above the parent's jump point and is then detached,
                // so destroying this piece later does not remove it with the hierarchy.
                pins[i].gameObject.GetComponent<JumpAndPuff>().jumpAndPuff(transform.parent.GetComponent<Block>().jumpPoint.position + Vector3.up * 0.5f);
                pins[i].parent = null;
            }
        }
    }

    /// <summary>
    /// Leaves only pinNum active. An index outside the array turns every pin off.
    /// </summary>
    public void forcePin(int pinNum)
    {
        for (int i = 0; i < pins.Length; i++)
        {
            if (i == pinNum)
            {
                pins[i].gameObject.SetActive(true);
            }
            else
            {
                pins[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only a bbomb with a positive count ticks. val is added, so -1 counts down. It returns true
    /// while the count stays above 0: from 3 to 2 gives true, and from 1 to 0 gives false. Once the
    /// count is 0, later calls return false and change nothing.
    /// </summary>
    public bool updateTimer(int val)
    {
        if (timerCounter > 0 && isBBomb())
        {
            timerCounter += val;
            timerLabel.text = "" + timerCounter;
            if (timerCounter > 0)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Only raises the count, never lowers it. With a count of 1 and minVal 3 the label shows 3. It
    /// does not check the kind.
    /// </summary>
    public void normalizeTimerBy(int minVal)
    {
        if (timerCounter < minVal)
        {
            timerCounter = minVal;
            timerLabel.text = "" + timerCounter;
        }
    }

    public void switchTarget()
    {

    }

    public void startShake()
    {
        // Pieces whose model has no ShakeBomb component ignore this call.
        if (model.GetComponent<ShakeBomb>() != null)
        {
            model.GetComponent<ShakeBomb>().shakeBomb();
        }
    }

    public void startFan()
    {
        if (fan != null)
        {
            GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.fan);
            fan.GetComponent<Fan>().speedUPFan(1000f);
        }
    }

    /// <summary>
    /// The guard is cleared after one second, while the punch tween lasts 1.5 s, so a new shake can
    /// start during the last half second of the old one.
    /// </summary>
    public void shakeSewing()
    {
        if (!startShakeSewing)
        {
            StartCoroutine(shakeCoroutineX());
        }
    }

    IEnumerator shakeCoroutineX()
    {
        startShakeSewing = true;
        model.transform.DOPunchRotation(new Vector3(0, 10, 0), 1.5f, 5, 0.3f);
        yield return new WaitForSeconds(1f);
        startShakeSewing = false;
    }

    public void inflateBallon()
    {
        // Tweens to 0.85 over 1.5 s with a bounce. The immediate version sets the same size
        // without animating.
        model.DOScale(new Vector3(0.85f, 0.85f, 0.85f), 1.5f).SetEase(Ease.OutBounce);
    }

    public void inflateBallonInmediate()
    {
        model.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
    }

    public void inflateVoodieBallon()
    {
        model.DOScale(new Vector3(0.85f, 0.85f, 0.85f), 1.5f).SetEase(Ease.OutBounce);
    }

    public void inflateVoodieBallonInmediate()
    {
        model.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
    }

    /// <summary>
    /// Adds chargeAmount to the charge level. At level 1 the first effect shows and beeps come
    /// every 1.4 s. At level 2 the second effect shows and beeps come every 0.7 s. At 0 both
    /// effects go off and laserTime drops to 0, so the running beep loop ends on its next pass.
    /// Other levels change only the counter.
    /// </summary>
    public void laserCharge(int chargeAmount)
    {
        timerCounter += chargeAmount;
        if (timerCounter == 0)
        {
            particles[0].gameObject.SetActive(false);
            particles[1].gameObject.SetActive(false);
            laserTime = 0f;
            StopCoroutine(laserBeep());
        }
        if (timerCounter == 1)
        {
            particles[0].gameObject.SetActive(true);
            particles[1].gameObject.SetActive(false);
            laserTime = 1.4f;
            // Stopping by name before starting ensures only one beep loop runs at the new
            // interval.
            StopCoroutine("laserBeep");
            StartCoroutine("laserBeep");
        }
        else if (timerCounter == 2)
        {
            particles[0].gameObject.SetActive(false);
            particles[1].gameObject.SetActive(true);
            laserTime = 0.7f;
            StopCoroutine("laserBeep");
            StartCoroutine("laserBeep");
        }
    }

    /// <summary>
    /// Sets the charge directly, for example after firing. Only a reset to 0 clears the effects and
    /// stops the beeps.
    /// </summary>
    public void laserReset(int resetTo = 0)
    {
        timerCounter = resetTo;
        if (timerCounter == 0)
        {
            particles[0].gameObject.SetActive(false);
            particles[1].gameObject.SetActive(false);
            laserTime = 0f;
            StopCoroutine(laserBeep());
        }
    }

    public void fireLaser()
    {
        if (model != null)
        {
            GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.laserOpen);
            model.gameObject.GetComponent<Animator>().Play("CuboLaserRojo");
            // Zeroing laserTime makes the beep loop stop rescheduling itself.
            laserTime = 0f;
            StopCoroutine(laserBeep());
        }
    }

    public void fireLaserOnOpen()
    {
        if (model != null)
        {
            model.gameObject.GetComponent<Animator>().Play("CuboLaserAmarillo");
            laserTime = 0f;
            StopCoroutine(laserBeep());
        }
    }

    /// <summary>
    /// Plays a beep at the sound controller's position, flashes the LED, waits laserTime, then
    /// starts itself again by name so that a StopCoroutine by name can end the cycle. laserTime is
    /// read on each pass, so a change in charge takes effect from the next beep.
    /// </summary>
    IEnumerator laserBeep()
    {
        if (laserTime > 0f)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.laserBeep, GameControll.instance.soundControll.transform.position);

            StartCoroutine(ledOnCoroutine());
            yield return new WaitForSeconds(laserTime);

            StartCoroutine("laserBeep");
        }
    }

    /// <summary>
    /// A 1.4 s interval keeps the LED on for 0.5 s and a 0.7 s interval for 0.25 s. Any other value
    /// turns it off in the same frame.
    /// </summary>
    IEnumerator ledOnCoroutine()
    {
        ledOn.gameObject.SetActive(true);
        if (laserTime > 1f && laserTime < 2f)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else if (laserTime > 0f && laserTime < 1f)
        {
            yield return new WaitForSeconds(0.25f);
        }
        ledOn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restarts the cupcake_Idle state on animationRoot, then plays the block-hit particles and the
    /// cupcake sound at the parent's jump point.
    /// </summary>
    public void hitCake(int hitNum)
    {
        animationRoot.Play("cupcake_Idle");
        Instantiate(GameControll.instance.vfxControll.particleBlockHit, transform.parent.GetComponent<Block>().jumpPoint.position, Quaternion.identity);
        GameControll.instance.soundControll.destroyConditionSound(GameControll.instance.soundControll.cupCake);
    }
}
