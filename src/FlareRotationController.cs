/*
 * Swings a flare's z rotation between +rotationRange and -rotationRange and its sprite alpha
 * between 0 and 1, back and forth forever, each at a speed drawn at random when StartAnimations
 * runs. Both swings run through PingPongValue, which hands each interpolated value to a callback.
 * Disabling or destroying the object stops both swings, and only another StartAnimations call
 * restarts them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlareRotationController : MonoBehaviour
{
    [SerializeField] private float rotationRange;
    [SerializeField] private Vector2 rotationSpeedRange;
    [SerializeField] private Vector2 fadeSpeedRange;

    private float rotationSpeed;
    private float fadeSpeed;
    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    public void StartAnimations()
    {
        // A speed is the fraction of one half-swing covered per second, so a speed of 0.5 takes 2
        // seconds to go from one end to the other.
        rotationSpeed = Random.Range(rotationSpeedRange.x, rotationSpeedRange.y);
        fadeSpeed = Random.Range(fadeSpeedRange.x, fadeSpeedRange.y);

        
        StartCoroutine(
            PingPongValue(rotationRange, -rotationRange, rotationSpeed, (result) =>
            {
                Vector3 euler = transform.localRotation.eulerAngles;
                euler.z = result;
                transform.localRotation = Quaternion.Euler(euler);
            }
        ));

        StartCoroutine(
            PingPongValue(0, 1, fadeSpeed, (result) =>
            {
                Color color = spriteRenderer.color;
                color.a = result;
                spriteRenderer.color = color;
            }
        ));
    }


    private IEnumerator PingPongValue(float origin, float target, float speed, System.Action<float> callback)
    {
        float currOrigin = origin;
        float curTarget = target;

        float t = 0;
        while (true)
        {
            do
            {
                t += Time.deltaTime * speed;
                float result = Mathf.Lerp(currOrigin, curTarget, t);
                callback(result);
                yield return null;
            } while (t < 1);

            // Carries the overshoot into the next half-swing instead of dropping it. For example,
            // t of 1.2 becomes 0.2, so with the endpoints swapped the value starts 20% of the way
            // back.
            t = (t + 1) % 1;

            float temp = currOrigin;
            currOrigin = curTarget;
            curTarget = temp;

            float result2 = Mathf.Lerp(currOrigin, curTarget, t);
            callback(result2);
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

}
