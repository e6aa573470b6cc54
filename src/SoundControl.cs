/*
 * Central sound player holding the game's clips; most play as one-shots at the position of
 * GameControll.instance.soundControll. Several plays are rate-limited: allowSound,
 * allowSoundCondition and allowExecutionSoundCondition are cleared when a sound plays and set
 * again every 0.1 s by a self-restarting coroutine. The stamina and health cues lock themselves
 * out for one or two seconds. Indexed families (combo, coin, star) pick a clip by a 1-based value
 * and fall back to the last clip. The two pitch methods use this object's own AudioSource instead.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Runtime.ConstrainedExecution;


public class SoundControl : MonoBehaviour
{

    /// <summary>
    /// Shared gate: destroyBlockSound and the four openCondition sounds all clear it, so within one
    /// 0.1 s window only the first of them is heard.
    /// </summary>
    public bool allowSound = true;
    public bool allowSoundCondition = true;
    public bool allowExecutionSoundCondition = true;

    //audios sounds-sfx
    public AudioClip[] coinSounds;
    public AudioClip[] starSounds;
    public AudioClip achiveStar;
    public AudioClip[] comboSounds;
    public AudioClip achiveCombo;
    public AudioClip gearSound;
    /// <summary>
    /// Holds the last degree passed to playGear; a gear tick sounds only when the new degree
    /// differs from it.
    /// </summary>
    public int gearDegree;
    public AudioClip soundOnStatic;
    public AudioClip soundOnOpenClose;
    public AudioClip soundOnDestroy;
    public AudioClip[] scaleOnDestroy;
    public AudioClip[] selectionAudioScale;
    public AudioClip freezeSound;
    public AudioClip unFreezeSound;
    public AudioClip reverseSound;
    public AudioClip slowDownSound;
    public AudioClip speedUpSound;
    public AudioClip chainSound;
    public AudioClip swapSound;
    public AudioClip selectPowerUp;
    public AudioClip deselectPowerUp;
    public AudioClip buttonSound;
    public AudioClip swordSound;
    public AudioClip clockSound;

    public AudioClip energyDrain;
    public AudioClip energyDepleated;
    public AudioClip healtDrain;
    /// <summary>
    /// Lock flags for the stamina and health cues, true while their cooldown coroutine waits.
    /// </summary>
    public bool depleated = false;
    public bool drain = false;
    public bool hdrain = false;

    //power up sounds
    public AudioClip arrowPU;
    public AudioClip oilLampPU;
    public AudioClip bombPU;
    public AudioClip fireworkPU;
    public AudioClip crossComboPU;
    public AudioClip bigCrossComboPU;
    public AudioClip bombBombComboPU;
    public AudioClip airDrierPU;
    public AudioClip airDrierPU1;
    public AudioClip airDrierPU2;
    public AudioClip planePU;
    public AudioClip hammerPU;
    public AudioClip tntPU;
    public AudioClip megaphonePU;
    public AudioClip unicornPU;

    //block sounds
    public AudioClip shield;
    public AudioClip poolBall;
    public AudioClip pool8;
    public AudioClip bubblePop;
    public AudioClip yarnPop;
    public AudioClip pinCushionPop;
    public AudioClip yarnNeddlePop;
    public AudioClip glassBoxPop;
    public AudioClip glassBoxHit;
    public AudioClip pinBurst;
    public AudioClip safetyPinBurst;
    public AudioClip blockUnestiched;
    public AudioClip openRandBlock;
    public AudioClip openRandObject;
    public AudioClip yarnOpen;
    public AudioClip glassOpen;
    public AudioClip[] prisoners;
    public AudioClip[] prisonersIdle;
    public AudioClip conditionAchived;
    public AudioClip yarnNeddleExpeled;
    public AudioClip bbombTick;
    public AudioClip bbombExplode;
    public AudioClip bbombAlarm;
    public AudioClip bchameleonSwap;
    public AudioClip fan;
    public AudioClip sewing;
    public AudioClip jailMove;
    public AudioClip jailMove2;
    public AudioClip jailBreak;

    public AudioClip clockOpen;
    public AudioClip matcherChange;
    public AudioClip matcherOpen;

    public AudioClip spotLightOn;
    public AudioClip spotLightBreak;

    public AudioClip ballonInflate;
    public AudioClip ballonBurst;
    public AudioClip ballonFree;

    public AudioClip laserBeep;
    public AudioClip laserOpen;
    public AudioClip laserFire;
    public AudioClip laserRafage;
    public AudioClip rewardOpen;
    public AudioClip rewardDestroy;
    public AudioClip ringSwapperSwapps;
    public AudioClip cupCake;
    public AudioClip snakeEatBlock;
    public AudioClip eggHatch;
    public AudioClip chicken;
    public AudioClip turtleInOut;
    public AudioClip turtle; 
    public AudioClip[] tigerSounds;

    //character sounds
    public AudioClip voiceWoolyBlast;
    public AudioClip voodieSpawn;
    public AudioClip flySpawn;
    public AudioClip flyFlies;
    public AudioClip heartBreak;

    //ui sounds
    public AudioClip closeWindow;
    public AudioClip openWindow;
    public AudioClip buyItem;
    public AudioClip buyPowerUp;
    public AudioClip doWoolyBlast;
    [HideInInspector]
    public float incrementalPitch = 0;

    //musics
    public AudioClip baseMusic;
    public AudioClip alternativeMusic;
    public AudioClip achievementSound;
    public AudioClip cameraShuter;
    public float tigerVolumen = 0.8f;

    /// <summary>
    /// Counts block-destroy sounds so that successive ones step through scaleOnDestroy in order.
    /// </summary>
    int destroyIndex = 0;
    // Use this for initialization
    void Start()
    {
        // Starts the loop that reopens the three sound gates every 0.1 s.
        StartCoroutine(allowSoundCoroutine());
        incrementalPitch = 0;
    }

    public void playComboSound(int maxValue)
    {
        // Values of 0 or less play nothing. The value is 1-based, and past the array end the last
        // clip is used. For example, with 3 clips, 2 plays index 1 and 5 plays index 2.
        if (maxValue > 0)
        {
            if (comboSounds.Length >= maxValue)
            {
                AudioSource.PlayClipAtPoint(comboSounds[maxValue - 1], GameControll.instance.soundControll.transform.position, 0.66f);
            }
            else
            {
                AudioSource.PlayClipAtPoint(comboSounds[(comboSounds.Length -1)], GameControll.instance.soundControll.transform.position, 0.66f);
            }
        }
    }

    /// <summary>
    /// Uses the same clamping as playComboSound, at full volume instead of 0.66.
    /// </summary>
    public void playCoinSound(int maxValue)
    {
        if (maxValue > 0)
        {
            if (coinSounds.Length >= maxValue)
            {
                AudioSource.PlayClipAtPoint(coinSounds[maxValue - 1], GameControll.instance.soundControll.transform.position, 1);
            }
            else
            {
                AudioSource.PlayClipAtPoint(coinSounds[(coinSounds.Length -1)], GameControll.instance.soundControll.transform.position, 1);
            }
        }
    }

    public void playCoinSoundSimple()
    {
        // Plays the first coin clip with no gate and no clamping.
        AudioSource.PlayClipAtPoint(coinSounds[0], GameControll.instance.soundControll.transform.position, 1);
    }

    public void playStarSound(int maxValue)
    {
        if (maxValue > 0)
        {
            if (starSounds.Length >= maxValue)
            {
                AudioSource.PlayClipAtPoint(starSounds[maxValue - 1], GameControll.instance.soundControll.transform.position, 1);
            }
            else
            {
                AudioSource.PlayClipAtPoint(starSounds[(starSounds.Length - 1)], GameControll.instance.soundControll.transform.position, 1);
            }
        }
    }

    public void playStaminaDepleated()
    {
        // A second call within the 2 s cooldown is dropped, not queued.
        if (!depleated)
        {
            StartCoroutine(playStaminaDepleatedCoroutine());
        }
    }
    private IEnumerator playStaminaDepleatedCoroutine()
    {
        depleated = true;
        // The flag is set even when no clip is assigned, so the cooldown still runs.
        if(energyDepleated!= null){
            AudioSource.PlayClipAtPoint(energyDepleated, GameControll.instance.soundControll.transform.position, 1);
        }

        yield return new WaitForSeconds(2);
        depleated = false;
    }

    /// <summary>
    /// Same pattern with a 1 s cooldown.
    /// </summary>
    public void playStaminaDrain()
    {
        if (!drain)
        {
            StartCoroutine(playStaminaDrainCoroutine());
        }
    }
    private IEnumerator playStaminaDrainCoroutine()
    {
        drain = true;
        if(energyDrain != null){
            AudioSource.PlayClipAtPoint(energyDrain, GameControll.instance.soundControll.transform.position, 1);
        }
        
        yield return new WaitForSeconds(1);
        drain = false;
    }

    /// <summary>
    /// Plays at most one health cue per second; later calls in that second are ignored.
    /// </summary>
    public void playHealtDrain()
    {
        if (!hdrain)
        {
            StartCoroutine(playHealtDrainCoroutine());
        }
    }
    private IEnumerator playHealtDrainCoroutine()
    {
        hdrain = true;
        AudioSource.PlayClipAtPoint(healtDrain, GameControll.instance.soundControll.transform.position, 1);
        yield return new WaitForSeconds(1);
        hdrain = false;
    }

    public void playGear(int actualDegree)
    {
        // Repeating the same degree is silent; only a change plays the tick, quietly at 0.1
        // volume.
        if (actualDegree != gearDegree)
        {
            gearDegree = actualDegree;
            AudioSource.PlayClipAtPoint(gearSound, GameControll.instance.soundControll.transform.position, 0.1f);
        }
    }

    public void destroyBlockSound()
    {
        if (allowSound)
        {
            // Reads the clip array from the shared soundControll instance but uses this object's
            // own index and gate. The modulo cycles the clips; for example, with 4 clips the fifth
            // call plays index 0 again.
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.scaleOnDestroy[destroyIndex % GameControll.instance.soundControll.scaleOnDestroy.Length], GameControll.instance.soundControll.transform.position, 0.5f);
            destroyIndex++;
            allowSound = false;
        }
    }

    public void destroyConditionSound(AudioClip conditionSound)
    {
        // Plays at most one condition sound per 0.1 s window, using whatever clip the caller
        // passes.
        if (allowSoundCondition)
        {
            AudioSource.PlayClipAtPoint(conditionSound, GameControll.instance.soundControll.transform.position, 1);
            allowSoundCondition = false;
        }

    }

    public void execSound(AudioClip execSound)
    {
        // Same per-window limit for execution sounds, with its own flag.
        if (allowExecutionSoundCondition)
        {
            AudioSource.PlayClipAtPoint(execSound, GameControll.instance.soundControll.transform.position, 1);
            allowExecutionSoundCondition = false;
        }

    }

    public void openCondition1Sound()
    {
        // The four openCondition methods differ only in clip and share allowSound with
        // destroyBlockSound.
        if(allowSound)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.yarnOpen, GameControll.instance.soundControll.transform.position, 1);
            allowSound = false;
        }
    }
    public void openCondition2Sound()
    {
        if (allowSound)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.glassOpen, GameControll.instance.soundControll.transform.position, 1);
            allowSound = false;
        }

    }
    public void openCondition3Sound()
    {
        if (allowSound)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.poolBall, GameControll.instance.soundControll.transform.position, 1);
            allowSound = false;
        }
    }
    public void openCondition4Sound()
    {
        if (allowSound)
        {
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.pool8, GameControll.instance.soundControll.transform.position, 1);
            allowSound = false;
        }
    }

    /// <summary>
    /// Each pass waits 0.1 s, reopens all three gates and starts a fresh copy of itself, so the
    /// loop runs as a chain of coroutines rather than a while loop.
    /// </summary>
    private IEnumerator allowSoundCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        allowSound = true;
        allowSoundCondition = true;
        allowExecutionSoundCondition = true;
        StartCoroutine(allowSoundCoroutine());
    }

    public void playClipWithRandomPitch(AudioClip clip, float volumen = 1)
    {
        // Skips the call while this object's AudioSource is still playing, so overlapping requests
        // are dropped. Otherwise the pitch is set to 1 plus a random offset, giving a value
        // between 0.99 and 1.08.
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            float pitchAdd = UnityEngine.Random.Range(-0.01f, 0.08f);
            gameObject.GetComponent<AudioSource>().clip = clip;
            gameObject.GetComponent<AudioSource>().pitch = 1+pitchAdd;
            gameObject.GetComponent<AudioSource>().volume = volumen;
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void playClipWithIncrementalPitch(AudioClip clip, float volumen = 1)
    {
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().clip = clip;
            // The pitch builds on whatever the source last had. With incrementalPitch 0.05, three
            // plays starting from pitch 1 reach 1.05, 1.10 and 1.15; a random-pitch play sets it
            // back near 1.
            gameObject.GetComponent<AudioSource>().pitch += incrementalPitch;
            gameObject.GetComponent<AudioSource>().volume = volumen;
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
    public void playBuyItem()
    {
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.buyItem, GameControll.instance.soundControll.transform.position, 1f);
    }
    public void playBuyPowerUp()
    {
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.buyPowerUp, GameControll.instance.soundControll.transform.position, 1f);
    }
    /// <summary>
    /// Plays the clip after timeDelay seconds through a coroutine, so this component's GameObject
    /// must stay active until then.
    /// </summary>
    public void playClipDelayed(AudioClip clipDelayed, float timeDelay, float volumen = 1)
    {
        StartCoroutine(playClipDelayedCoroutine(clipDelayed, timeDelay, volumen));
    }
    IEnumerator playClipDelayedCoroutine(AudioClip clipDelayed, float timeDelay, float volumen)
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 holds the sound back.
        yield return new WaitForSeconds(timeDelay);
        AudioSource.PlayClipAtPoint(clipDelayed, GameControll.instance.soundControll.transform.position, volumen);
    }
}
