/*
 * Makes particles travel in circles by driving velocity over lifetime from code. The up axis gets
 * a constant speed of hValue. The other two axes get sine and cosine curves over each particle's
 * lifetime, which trace a circle in their plane. The velocities are built once, in Start.
 */
using UnityEngine;

public class ParticleCircle : MonoBehaviour
{

    [SerializeField] UpAxisType upAxis;

    ParticleSystem partSystem;

    [Space]
    [SerializeField] float frequency = 1.0f;
    [SerializeField] float resolution = 20;

    [SerializeField] float amplitude = 1.0f;
    [SerializeField] float curveMult = 10;

    [SerializeField] float hValue;

    // Use this for initialization
    void Awake()
    {
        partSystem = GetComponent<ParticleSystem>();
    }

    private void Start()
    {
        CreateCircle();
    }

    private void OnEnable()
    {
        // Awake has already cached partSystem, so clearing on enable drops particles left from the
        // last activation.
        partSystem.Clear();
    }

    void CreateCircle()
    {
        var velocityModule = partSystem.velocityOverLifetime;
        velocityModule.enabled = true;
        // Local space keeps the circle turning with the emitter's rotation.
        velocityModule.space = ParticleSystemSimulationSpace.Local;

        var mainModule = partSystem.main;
        // Zero start speed leaves the velocity module as the only thing moving particles.
        mainModule.startSpeed = 0;

        var myAMCurve = new AnimationCurve();
        // A single key gives a flat curve, so the up speed is hValue times curveMult for the whole
        // lifetime.
        myAMCurve.AddKey(0, hValue);        

        switch (upAxis)
        {
            case UpAxisType.XAXIS:
                // A MinMaxCurve built from a multiplier and a curve scales the curve values by
                // curveMult.
                velocityModule.x = new ParticleSystem.MinMaxCurve(curveMult, myAMCurve);

                velocityModule.z = new ParticleSystem.MinMaxCurve(curveMult, CalculateValues());
                velocityModule.y = new ParticleSystem.MinMaxCurve(curveMult, CalculateValues(false));

                break;
            case UpAxisType.YAXIS:
                velocityModule.y = new ParticleSystem.MinMaxCurve(curveMult, myAMCurve);

                velocityModule.x = new ParticleSystem.MinMaxCurve(curveMult, CalculateValues());
                velocityModule.z = new ParticleSystem.MinMaxCurve(curveMult, CalculateValues(false));
                break;
            case UpAxisType.ZAXIS:
                velocityModule.z = new ParticleSystem.MinMaxCurve(curveMult, myAMCurve);

                velocityModule.y = new ParticleSystem.MinMaxCurve(curveMult, CalculateValues());
                velocityModule.x = new ParticleSystem.MinMaxCurve(curveMult, CalculateValues(false));
                break;
            default:
                break;
        }
        
    }

    AnimationCurve CalculateValues(bool sin = true)
    {
        var curve = new AnimationCurve();

        // resolution must be at least 2: with 1, t becomes 0 divided by 0.
        for (int i = 0; i < resolution; i++)
        {
            // With resolution 20, t steps by 1/19 from 0 to 1, and frequency 1 gives exactly one
            // full period over a lifetime.
            var t = i / (resolution - 1f);
            // With amplitude 1, keys lie in -1 to 1 and become -10 to 10 after curveMult 10.
            var c = amplitude * (sin ? Mathf.Sin(t * (frequency * 2f) * Mathf.PI) : Mathf.Cos(t * (frequency * 2f) * Mathf.PI));

            curve.AddKey(t, c);
        }

        return curve;
    }
}
