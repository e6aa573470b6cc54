/*
 * Moves a sprite along a chain of transforms in a repeating cycle: fade in, random delay,
 * curve-driven travel, hold at the end, fade out, reset. BaseCorrutine sequences the phases
 * through ChangeState, which keeps only one phase coroutine running at a time. Travel advances the
 * shared particleTime, and SpriteAnimations turns it into three things: a position between path
 * points, a Y curve offset and a Z rotation.
 */
using System.Collections;
using UnityEngine;

public class ParticlePath : MonoBehaviour
{
    /// <summary>
    /// Travel order; steps is its length minus one, and the reset reads the first entry.
    /// </summary>
    [SerializeField] private Transform[] pathPoints;
    [SerializeField] private Vector2 startDelayRange;
    [SerializeField] private float pathDuration = 6.0f;
    /// <summary>
    /// Maps 0 to 1 progress to path progress; the output is scaled by steps, so an output of 1
    /// means the last point.
    /// </summary>
    [SerializeField] private AnimationCurve timeCurve;
    [SerializeField] private AnimationCurve yPosCurve;
    [SerializeField] private AnimationCurve zRotationCurve;
    [SerializeField] private float fadeDuration = 0.25f;
    /// <summary>
    /// The Z curve value is multiplied by an angle drawn from this range.
    /// </summary>
    [SerializeField] private Vector2 endZRotationRange;
    [SerializeField] private bool loop;
    [SerializeField] private Vector2 systemDurationRange = new Vector2(6, 12);
    [SerializeField] private SpriteRenderer spriteRenderer;

    [SerializeField] private float particleTime;
    [SerializeField] private float pathPointTime;

    private bool currLoop;
    private float steps;
    private float endZRotation;
    private float startDelay;
    private float delayTimer;
    private float systemDuration = 6.0f;

    IEnumerator currentState;

    /// <summary>
    /// Re-poses the sprite at once, so an inspector edit through OnValidate previews that progress.
    /// </summary>
    public float ParticleTime
    {
        set
        {
            this.particleTime = Mathf.Abs(value);
            this.SpriteAnimations(this.pathPoints.Length - 1);
        }
    }

    void Awake()
    {
        this.spriteRenderer = this.GetComponent<SpriteRenderer>();
    }
    void Start()
    {
        this.startDelay = Random.Range(this.startDelayRange.x, this.startDelayRange.y);
        this.particleTime = this.pathPointTime = 0;
        this.steps = this.pathPoints.Length - 1;
        this.endZRotation = Random.Range(this.endZRotationRange.x, this.endZRotationRange.y);
        this.systemDuration = Random.Range(this.systemDurationRange.x, this.systemDurationRange.y);
        StartCoroutine(this.BaseCorrutine());
        return;
    }

    private void OnValidate()
    {
        this.ParticleTime = this.particleTime;
    }

    /// <summary>
    /// Values above 1 return early and leave the pose as it was.
    /// </summary>
    void SpriteAnimations(int steps)
    {
        if (this.particleTime > 1)
        {
            return;
        }

        this.SetPositionBetweenPoints(steps);
        // The Y curve is evaluated in segment units, 0 to steps, not in 0 to 1 progress.
        this.transform.position = this.AddAxisValueByCurve(1, this.yPosCurve, this.pathPointTime, this.transform.position);
        this.transform.localRotation = Quaternion.Euler(this.SetAxisValueByCurve(2, this.zRotationCurve, this.particleTime, this.transform.localRotation.eulerAngles, this.endZRotation));
    }

    private void SetPositionBetweenPoints(int steps)
    {
        //Point movement
        this.pathPointTime = this.timeCurve.Evaluate(this.particleTime) * steps;
        // Three points give steps 2. If timeCurve returns 0.7, pathPointTime is 1.4 and the sprite
        // lerps from point 1 to point 2 at 0.4. At 2.0 both indices clamp to 2, the last point.
        this.transform.position = Vector3.Lerp(this.pathPoints[Mathf.Clamp(Mathf.FloorToInt(this.pathPointTime), 0, steps)].position, this.pathPoints[Mathf.Clamp(Mathf.FloorToInt(this.pathPointTime + 1), 0, steps)].position, (this.pathPointTime + 1) % 1);

        return;
    }

    private Vector3 AddAxisValueByCurve(int axis, AnimationCurve curve, float time, Vector3 currentVector, float valueMultiplier = 1.0f)
    {
        var pos = currentVector;

        switch (axis)
        {
            case 0:
                pos.x += curve.Evaluate(time) * valueMultiplier;
                break;
            case 1:
                pos.y += curve.Evaluate(time) * valueMultiplier;
                break;
            case 2:
                pos.z += curve.Evaluate(time) * valueMultiplier;
                break;
            default:
                break;
        }

        return pos;
    }

    /// <summary>
    /// Unlike AddAxisValueByCurve, replaces the axis value instead of adding to it.
    /// </summary>
    private Vector3 SetAxisValueByCurve(int axis, AnimationCurve curve, float time, Vector3 currentVector, float valueMultiplier = 1.0f)
    {
        var pos = currentVector;

        switch (axis)
        {
            case 0:
                pos.x = curve.Evaluate(time) * valueMultiplier;
                break;
            case 1:
                pos.y = curve.Evaluate(time) * valueMultiplier;
                break;
            case 2:
                pos.z = curve.Evaluate(time) * valueMultiplier;
                break;
            default:
                break;
        }

        return pos;
    }

    IEnumerator BaseCorrutine()
    {
        // Read at the top of each cycle: clearing it lets the current cycle finish, and false at
        // start plays nothing.
        while (this.loop)
        {
            this.ChangeState(this.Fade(0, 1, this.fadeDuration));

            this.startDelay = Random.Range(this.startDelayRange.x, this.startDelayRange.y);
            // The wait includes the fade, so travel begins startDelay seconds after full opacity.
            yield return new WaitForSeconds(this.fadeDuration + this.startDelay);

            this.ChangeState(this.AnimateByCurve());
            // Travel uses pathDuration of this wait; the remaining systemDuration holds the sprite
            // at the path end.
            yield return new WaitForSeconds(this.systemDuration + this.pathDuration);

            this.ChangeState(this.Fade(1, 0, this.fadeDuration));
            yield return new WaitForSeconds(this.fadeDuration);

            // Resets to the path start while the sprite is invisible.
            this.particleTime = 0;
            this.pathPointTime = 0;
            this.transform.position = this.pathPoints[0].position;
            this.transform.localRotation = Quaternion.Euler(this.SetAxisValueByCurve(2, this.zRotationCurve, 0, this.transform.localRotation.eulerAngles, this.endZRotation));
            this.systemDuration = Random.Range(this.systemDurationRange.x, this.systemDurationRange.y);

            yield return null;
        }
    }

    IEnumerator Fade(float currentAlpha, float targetAlpha, float duration)
    {
        float t = 0.0f;
        var color = this.spriteRenderer.color;

        do
        {
            // A zero duration makes t infinite; Lerp clamps it, so the fade ends in one frame.
            t += Time.deltaTime / duration;

            color.a = Mathf.Lerp(currentAlpha, targetAlpha, t);
            this.spriteRenderer.color = color;
            yield return null;

        } while (t < 1.0f);

        color.a = targetAlpha;
        this.spriteRenderer.color = color;
    }

    IEnumerator AnimateByCurve()
    {
        do
        {
            this.particleTime += Time.deltaTime / this.pathDuration;
            this.SpriteAnimations((int)this.steps);
            yield return null;
        } while (this.particleTime < 1.0f);
    }

    /// <summary>
    /// Stopping the old phase first keeps fade and travel from writing to the sprite together.
    /// </summary>
    private void ChangeState(IEnumerator newState)
    {
        if (currentState != null)
        {
            StopCoroutine(currentState);
        }

        currentState = newState;
        StartCoroutine(currentState);
    }
}
