/*
 * Sets the particle system's start colour once, in Start, from the inspector colour.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleColorChanger : MonoBehaviour
{
    public Color particleColor;

    ParticleSystem partSystem;

    private void Awake()
    {
        partSystem = GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start()
    {
        var mainModule = partSystem.main;

        mainModule.startColor = particleColor;
    }
}
