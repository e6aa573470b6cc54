/*
 * Drives the tint of every child particle material. OnEnable schedules ChangeColor every
 * repeatRate seconds. Each call picks a random gradient colour at alpha 0.45 and starts one blend
 * coroutine per material from its current _TintColor. OnDisable stops both the schedule and any
 * running blends.
 */
using System.Collections;
using UnityEngine;

public class FireworksColorPicker : MonoBehaviour
{
    [SerializeField] Gradient gradient;

    Material[] materials;
    [SerializeField] float repeatRate = 6f;
    [SerializeField] float blendDuration = 0.3f;

    public float RepeatRate
    {
        set
        {
            repeatRate = value;
            CancelInvoke();
            // CancelInvoke comes first, so only one repeating schedule runs after a rate change.
            InvokeRepeating("ChangeColor", 0, repeatRate);
        }
    }

    private void Awake()
    {
        var particleSystems = GetComponentsInChildren<ParticleSystemRenderer>();

        materials = new Material[particleSystems.Length];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = particleSystems[i].material;            
        }
    }

    private void OnEnable()
    {        
        InvokeRepeating("ChangeColor", 0, repeatRate);
    }

    void ChangeColor()
    {
        var newColor = gradient.Evaluate(Random.value);
        newColor.a = .45f;

        if (materials != null)
        {
            for (int i = 0; i < materials.Length; i++)
            {
                var prevColor = materials[i].GetColor("_TintColor");
                // The loop variable is shared by every lambda, so each callback needs its own copy
                // of the index.
                int idx = i;

                StartCoroutine(BlendColorCorrutine(prevColor, newColor, (result) =>
                {
                    materials[idx].SetColor("_TintColor", result);
                }));
            }
        }
    }

    IEnumerator BlendColorCorrutine(Color original, Color target, System.Action<Color> callback)
    {
        var t = 0f;

        do
        {
            // With blendDuration 0.3 and 0.1-second frames, t goes 0.33, 0.67, 1.0, so the blend
            // ends on the third frame.
            t += Time.deltaTime / blendDuration;
            var result = Color.Lerp(original, target, t);

            callback(result);

            yield return null;
        } while (t < 1);

        // Sets the exact target after the loop, whatever value t ended on.
        callback(target);
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        CancelInvoke();
    }

    private void OnValidate()
    {
        // Going through the setter restarts the schedule when the rate is edited in the inspector.
        RepeatRate = repeatRate;
    }
}
