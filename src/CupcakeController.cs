/*
 * Launches frosting blobs from the cupcake toward a target by spawning the blob prefab and wiring
 * its four bezier control points.
 */
using UnityEngine;

public class CupcakeController : MonoBehaviour
{
    [SerializeField] Transform bezierPoint;
    [SerializeField] FrostingBlobController frostingPrefab;
    public Color[] color;

    [Header("Testing")]
    public Transform currentTarget;

    MaterialPropertyChanger changer;

    private void Awake()
    {
        changer = GetComponent<MaterialPropertyChanger>();
    }

    [ContextMenu("Instanciate Blob")]
    void CreateFrostingBlob()
    {
        CreateFrostingBlob(currentTarget);
    }

    public void CreateFrostingBlob(Transform frostingTarget)
    {
        // Only the first entry of color is used, so an empty array throws here.
        changer.NewColor = color[0];

        // The target's first child is the third control point, so a target with no children makes
        // GetChild throw.
        var quartenionTransform = frostingTarget.GetChild(0);

        var frostingInstance = Instantiate(frostingPrefab, transform.position, transform.rotation);

        // Instantiate has already run the blob's Awake, so its renderer and changer are set before
        // this setter uses them.
        frostingInstance.EffectColor = color[0];

        
        // The points go in order: cupcake, fixed handle, target child, target.
        frostingInstance.bezierCurve.bezierPoints[0] = transform;
        frostingInstance.bezierCurve.bezierPoints[1] = bezierPoint;
        frostingInstance.bezierCurve.bezierPoints[2] = quartenionTransform;
        frostingInstance.bezierCurve.bezierPoints[3] = frostingTarget;
    }
}
