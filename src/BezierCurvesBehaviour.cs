/*
 * Moves its object along a cubic Bezier curve through the four bezierPoints (start, two control
 * points, end) in bezierDuration seconds, starting on the first frame, and leaves it on the last
 * point. The points are transforms, so the curve follows them if they move.
 */
using UnityEngine;

public class BezierCurvesBehaviour : MonoBehaviour
{
    public Transform[] bezierPoints = new Transform[4];
    public float bezierDuration = 1f;

    private float elapsed;

    void Update()
    {
        if (bezierPoints == null || bezierPoints.Length < 4)
        {
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            if (bezierPoints[i] == null)
            {
                return;
            }
        }

        float t = bezierDuration > 0f ? Mathf.Clamp01(elapsed / bezierDuration) : 1f;
        float u = 1f - t;
        transform.position = u * u * u * bezierPoints[0].position
            + 3f * u * u * t * bezierPoints[1].position
            + 3f * u * t * t * bezierPoints[2].position
            + t * t * t * bezierPoints[3].position;

        elapsed += Time.deltaTime;
    }
}
