/*
 * Spins every listed RectTransform about its own z axis at rotationSpeed degrees per second,
 * independent of frame rate.
 */
using UnityEngine;

public class RadialEffectBehaviour : MonoBehaviour
{
    [SerializeField] private RectTransform[] backgroundParts;
    [SerializeField] private float rotationSpeed;

    void Update()
    {
        for (int i = 0; i < backgroundParts.Length; i++)
        {
            backgroundParts[i].Rotate(Vector3.forward, Time.deltaTime * rotationSpeed);
        }
    }
}
