/*
 * Animates a pop-up window open section by section and closes it as a whole. ShowWindow resets
 * every section to zero scale, builds one scale coroutine per section, and starts a sequence that
 * waits for each section's delay before launching its coroutine, so start times add up. Closing
 * scales the window root to zero, or to outScaleOverride, over fadeOutDuration, and then
 * deactivates it unless stayActive is set. The window adds itself to the exit script's OpenWindows
 * list on show and removes itself on close. The background manager opens or closes the backdrop
 * for windowLevel, and ChangeState keeps only one show or hide sequence tracked at a time.
 */
using UnityEngine;
using System.Collections;

public class WindowAnimation : MonoBehaviour
{
    [System.Serializable]
    public struct AnimatedSection
    {
        [Tooltip("Window object to transform.")]
        public Transform section;
        [Tooltip("If this value is greater or equal than 0, it overrides this section's delay top start the animation.")]
        public float overrideDelay;
        [Tooltip("If this value is greater or equal than 0, it overrides this section's animation duration.")]
        public float overrideDuration;
        [Tooltip("If this value is greater than 0, it overrides this section's final localScale.")]
        public float overrideTargetScale;
    }

    [Tooltip("Array of sections to animate.")]
    [SerializeField] AnimatedSection[] animatedSections;

    [Header("Animation Properties")]
    [Tooltip("This value is the sorting level this window belongs to.")]
    [SerializeField] int windowLevel = 1;
    [Tooltip("Background manager reference to show or hide transparency or gradient back panels on different sorting levels.")]
    [SerializeField] BackgroundManager backgroundManager;
    [Tooltip("Value over time every section object's scale is going to be driven by.")]
    [SerializeField] AnimationCurve curve;
    [Tooltip("If greater than 0, multiplies by (1,1,1) to set the final close scale of this window.")]
    [SerializeField] float outScaleOverride;
    [Tooltip("States if this window should be deactivated after Start function finishes")]
    [SerializeField] bool deactivateAfterStart = true;
    [Tooltip("States if this window should remain active after closed.")]
    [SerializeField] bool stayActive;
    [Tooltip("Value that states this is the LevelRequirments Window.")]
    [SerializeField] bool isLevelReqWindow;

    [Header("Time Properties")]
    [Tooltip("Time every section will take to start if not overriden by overrideDelay.")]
    [SerializeField] float delay;
    [Tooltip("Time every section will take to finish it's open animation, if not overriden by overrideDuration.")]
    [SerializeField] float fadeInDuration;
    [Tooltip("Time this window takes to finish it's close animation. Can't be overriden.")]
    [SerializeField] float fadeOutDuration;
    [Tooltip("Overall animation duration.")]
    [SerializeField] float duration;

    [Header("XL Device Only")]
    [Tooltip(" LocalScale multiplier if extra large device.")]
    [SerializeField] float eLDscaleMultiplier = .85f;
    [Tooltip(" Window height overrider if extra large device.")]
    [SerializeField] float androidHeightOverride;

    /// <summary>
    /// Init builds these anew on every show, because a finished IEnumerator cannot be started
    /// again.
    /// </summary>
    IEnumerator[] animationChunks;
    IEnumerator currentState;
    float[] startDelays;

    /// <summary>
    /// This becomes false only once every section has been started, not when their scaling ends;
    /// closing sets it back to true.
    /// </summary>
    bool isClosed = true;

    Vector3 rootScale;

    public float Duration { get { return duration; } }
    public float FadeInDuration { get { return fadeInDuration; } }
    public bool IsClosed { get { return isClosed; } }
    public bool StayActive { get { return stayActive; } }


    void Awake()
    {
        rootScale = transform.localScale;
    }

    void Start()
    {
        // On extra large devices, a non-zero androidHeightOverride replaces the window's
        // RectTransform height before the window is hidden.
        if (GameControll.instance.extraLargeDevice && androidHeightOverride != 0 )
        {
            Vector2 d = (transform as RectTransform).sizeDelta;
            d.y = androidHeightOverride;
            (transform as RectTransform).sizeDelta = d;
        }
        // With the default deactivateAfterStart, the window starts hidden until ShowWindow
        // activates it.
        gameObject.SetActive(!deactivateAfterStart);
    }

    void Init()
    {
        // The root gets back the scale a close took from it; then sections start at zero scale so
        // that nothing shows before its own delay has elapsed (the root too, where it is one).
        transform.localScale = rootScale;
        for (int i = 0; i < animatedSections.Length; i++)
            animatedSections[i].section.localScale = Vector3.zero;

        gameObject.SetActive(true);

        animationChunks = new IEnumerator[animatedSections.Length];
        startDelays = new float[animatedSections.Length];

        SetAnimationChunks();
    }

    [ContextMenu("Show Window")]
    public void ShowWindow()
    {
        Init();
        GameControll.instance.ExitScript.OpenWindows.Remove(this);
        GameControll.instance.ExitScript.OpenWindows.Add(this);
        if (Singleton<MapSoundManager>.instance != null)
            Singleton<MapSoundManager>.instance.PlayOpenWindow();
        ChangeState(AnimationSequence());
    }

    public void HideWindow()
    {
        if (Singleton<MapSoundManager>.instance != null)
            Singleton<MapSoundManager>.instance.PlayCloseWindow();
        ChangeState(ScaleTo(transform.localScale, outScaleOverride <= 0 ? Vector3.zero : Vector3.one * outScaleOverride, fadeOutDuration, stayActive));
        if (isLevelReqWindow && LeaderboadsUIManager._instance != null)
            LeaderboadsUIManager._instance.HideLeaderboards();
    }

    public void HideWindow(bool instant)
    {
        if (instant)
        {
            if (Singleton<MapSoundManager>.instance != null)
                Singleton<MapSoundManager>.instance.PlayCloseWindow();
            InstantScale(Vector3.zero);
        }
        else
            HideWindow();
    }

    private void SetAnimationChunks()
    {
        float duration;
        float targetScale;
        for (var i = 0; i < animationChunks.Length; i++)
        {
            // Negative overrides fall back to the shared values, so zero is a valid override for
            // duration and delay; the target scale falls back to 1 when its override is zero or
            // less.
            duration = animatedSections[i].overrideDuration < 0 ? fadeInDuration : animatedSections[i].overrideDuration;
            startDelays[i] = animatedSections[i].overrideDelay < 0 ? delay : animatedSections[i].overrideDelay;
            targetScale = animatedSections[i].overrideTargetScale <= 0 ? 1 : animatedSections[i].overrideTargetScale;
            // Only the first section is shrunk on extra large devices; for example, a target of 1
            // becomes 0.85 with the default multiplier.
            if (GameControll.instance.extraLargeDevice && i == 0)
                targetScale *= eLDscaleMultiplier;
            int index = i;
            animationChunks[i] = ScaleTo(index, Vector3.zero, Vector3.one * targetScale, duration);
        }
    }

    IEnumerator AnimationSequence()
    {

        int sequenceCount = 0;

        while (sequenceCount < animationChunks.Length)
        {
            // The waits run one after another, so with a delay of 0.1 and three sections, the
            // sections start at 0.1, 0.2 and 0.3 seconds.
            yield return new WaitForSeconds(startDelays[sequenceCount]);
            StartCoroutine(animationChunks[sequenceCount]);
            sequenceCount++;
        }
        isClosed = false;
    }

    IEnumerator ScaleTo(Vector3 current, Vector3 target, float duration, bool stayActive = false)
    {
        float timer = 0;
        // The backdrop starts closing together with the window and uses the same duration.
        if (backgroundManager != null)
            backgroundManager.CloseBackground(windowLevel, duration, false);

        do
        {
            // The timer is normalised time: with a duration of 0.5 and 0.016 s frames, it grows by
            // 0.032 per frame and ends after about 32 frames. LerpUnclamped lets curve values
            // above 1 overshoot the target.
            timer += Time.deltaTime / duration;
            transform.localScale = Vector3.LerpUnclamped(current, target, curve.Evaluate(timer));

            yield return null;

        } while (timer < 1);

        // Deactivating here does not cut off the lines below, because the coroutine has no further
        // yield.
        gameObject.SetActive(stayActive);

        if (GameControll.instance.ExitScript.OpenWindows.Contains(this))
        {
            GameControll.instance.ExitScript.OpenWindows.Remove(this);
            isClosed = true;
        }
    }

    IEnumerator ScaleTo(int i, Vector3 current, Vector3 target, float duration)
    {
        float timer = 0;
        // Only the first section drives the backdrop, using that section's duration.
        if (i == 0)
        {
            if (backgroundManager != null)
                backgroundManager.OpenBackground(windowLevel, duration, false);
        }
        do
        {
            timer += Time.deltaTime / duration;
            animatedSections[i].section.localScale = Vector3.LerpUnclamped(current, target, curve.Evaluate(timer));

            yield return null;

        } while (timer < 1);
    }

    void InstantScale(Vector3 target)
    {
        if (backgroundManager != null)
            backgroundManager.CloseBackground(windowLevel, 0, false);

        transform.localScale = target;

        gameObject.SetActive(stayActive);

        if (GameControll.instance.ExitScript.OpenWindows.Contains(this))
        {
            GameControll.instance.ExitScript.OpenWindows.Remove(this);
            isClosed = true;
        }
    }

    private void ChangeState(IEnumerator nextState)
    {
        // Stops the previous show or hide sequence so that two sequences never drive the window at
        // once; section coroutines that were already launched are not tracked here.
        if (currentState != null)
            StopCoroutine(currentState);

        currentState = nextState;
        StartCoroutine(nextState);
    }
}
