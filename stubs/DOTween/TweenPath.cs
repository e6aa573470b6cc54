// Stand-in for DOTween (DG.Tweening): a path through waypoints (straight segments or a Catmull-Rom spline),
// travelled at constant speed by arc length; shared with the iTween stand-in.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenPath
    {
        readonly List<Vector3> samples = new List<Vector3>();
        readonly List<float> lengths = new List<float>();

        internal TweenPath(Vector3[] points, bool catmullRom, int resolution)
        {
            int n = points.Length, steps = catmullRom ? Mathf.Max(resolution, 1) * 8 : 1;
            for (int i = 0; i < n - 1; i++)
                for (int j = 0; j < steps; j++)
                    samples.Add(catmullRom ? CatmullRom(points, i, j / (float)steps) : points[i]);
            samples.Add(points[n - 1]);
            float sum = 0f;
            for (int i = 0; i < samples.Count; i++)
            {
                if (i > 0) sum += Vector3.Distance(samples[i - 1], samples[i]);
                lengths.Add(sum);
            }
        }

        static Vector3 CatmullRom(Vector3[] p, int i, float u)
        {
            Vector3 p0 = p[Mathf.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Mathf.Min(i + 2, p.Length - 1)];
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
                + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
        }

        // The point at a fraction (0..1) of the path's length.
        internal Vector3 At(float fraction)
        {
            float total = lengths[lengths.Count - 1];
            if (fraction >= 1f || total <= 0f) return samples[samples.Count - 1];
            if (fraction <= 0f) return samples[0];
            float d = fraction * total;
            int i = lengths.BinarySearch(d);
            if (i >= 0) return samples[i];
            i = ~i;
            float seg = lengths[i] - lengths[i - 1];
            return Vector3.LerpUnclamped(samples[i - 1], samples[i], seg <= 0f ? 0f : (d - lengths[i - 1]) / seg);
        }
    }
}
