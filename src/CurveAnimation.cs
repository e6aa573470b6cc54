/*
 * Base of the pickup effects (coins, hearts, stars, power-ups) that fly from where they are shown to
 * a target on the interface. TriggerTravel starts the trip; TravelToTarget is the hook the pickups
 * extend with their own effects before calling the base. The trip itself is GetAnimationCoRoutine:
 * the pickup moves along a bent curve from its current position to the target over travelDuration,
 * lands, plays its sound, and with destroySystem hides itself one frame later, so the pickups that
 * their owners show again (the HUD star, the reward power-ups) can be reused and an overriding
 * coroutine still runs its code after the base one. IsPlaying is true while a trip is on its way;
 * IsSkipped cuts the current or next trip short. AddText puts a label on the pickup and RaiseText
 * lifts it by its own height.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public abstract class CurveAnimation : MonoBehaviour
{
    public GameObject finalPosGO;

    [SerializeField] protected float travelDuration = 1f;

    // How far the curve bends away from the straight line, as a share of the distance.
    [SerializeField] private float curveBend = 0.3f;

    protected Vector3 startPos;

    protected Animator animator;
    protected RectTransform rectTransform;

    private Text label;

    public bool IsPlaying { get; set; }
    public bool IsSkipped { get; set; }

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        rectTransform = GetComponent<RectTransform>();
        startPos = transform.position;
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
        IsSkipped = false;
    }

    protected virtual void OnDisable()
    {
        // Coroutines stop with the object, so a trip in progress is over.
        IsPlaying = false;
    }

    public void TriggerTravel()
    {
        if (animator != null)
        {
            animator.SetTrigger("Travel");
        }
        TravelToTarget();
    }

    public virtual void TravelToTarget()
    {
        if (finalPosGO == null)
        {
            return;
        }

        startPos = transform.position;
        IsPlaying = true;
        StartCoroutine(GetAnimationCoRoutine(finalPosGO.transform.position));
    }

    public abstract void PlaySFX();

    protected virtual IEnumerator GetAnimationCoRoutine(Vector3 targetPos, bool destroySystem = true)
    {
        Vector3 from = transform.position;
        Vector3 control = (from + targetPos) * 0.5f + new Vector3(from.y - targetPos.y, targetPos.x - from.x, 0f) * curveBend;

        float elapsed = 0f;
        while (elapsed < travelDuration && !IsSkipped)
        {
            float t = Mathf.SmoothStep(0f, 1f, elapsed / travelDuration);
            transform.position = (1f - t) * (1f - t) * from + 2f * (1f - t) * t * control + t * t * targetPos;
            yield return null;
            elapsed += Time.deltaTime;
        }

        transform.position = targetPos;
        IsPlaying = false;
        IsSkipped = false;

        PlaySFX();

        if (destroySystem)
        {
            StartCoroutine(HideCoroutine());
        }
    }

    private IEnumerator HideCoroutine()
    {
        yield return null;
        gameObject.SetActive(false);
    }

    public void AddText(string text)
    {
        if (label == null)
        {
            GameObject labelGO = new GameObject("Text", typeof(RectTransform), typeof(Text));
            labelGO.transform.SetParent(transform, false);
            label = labelGO.GetComponent<Text>();
        }
        label.text = text;
        label.gameObject.SetActive(true);
    }

    public void RaiseText()
    {
        if (label != null)
        {
            RectTransform labelTransform = label.GetComponent<RectTransform>();
            labelTransform.anchoredPosition += Vector2.up * labelTransform.rect.height;
        }
    }
}
