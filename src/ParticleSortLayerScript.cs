/*
 * Puts this object's particle renderer on the Foreground sorting layer once at start; it needs a
 * ParticleSystem on the same object.
 */
using UnityEngine;


public class ParticleSortLayerScript: MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        var theSystem = GetComponent<ParticleSystem>();
        var theRenderer = theSystem.GetComponent<Renderer>();
        theRenderer.sortingLayerName = "Foreground";
    }

    // Update is called once per frame
    void Update()
    {

    }
}
