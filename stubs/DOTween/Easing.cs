// Stand-in for DOTween (DG.Tweening): the standard (Penner) ease formulas over a normalised time 0..1, shared
// with the iTween stand-in.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal static class Easing
    {
        const float HalfPi = Mathf.PI / 2f;
        internal const float DefaultOvershoot = 1.70158f;

        // The ends are exact (0 and 1), so a finished tween lands exactly on its end value.
        internal static Func<float, float> Get(Ease ease, float s, float p)
        {
            Func<float, float> f = Formula(ease, s, p);
            return t => t <= 0f ? 0f : t >= 1f ? 1f : f(t);
        }

        static Func<float, float> Formula(Ease ease, float s, float p)
        {
            switch (ease)
            {
                case Ease.Linear: return t => t;
                case Ease.InSine: return t => 1f - Mathf.Cos(t * HalfPi);
                case Ease.OutSine: return t => Mathf.Sin(t * HalfPi);
                case Ease.InOutSine: return t => -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
                case Ease.OutQuad: return t => 1f - (1f - t) * (1f - t);
                case Ease.InCubic: return InCubic;
                case Ease.OutCubic: return OutCubic;
                case Ease.InQuart: return t => t * t * t * t;
                case Ease.OutQuart: return t => 1f - Mathf.Pow(1f - t, 4f);
                case Ease.InOutQuint: return t => t < 0.5f ? 16f * t * t * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 5f) / 2f;
                case Ease.OutExpo: return OutExpo;
                case Ease.InCirc: return t => 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
                case Ease.OutCirc: return t => Mathf.Sqrt(Mathf.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case Ease.InElastic: return t => InElastic(t, s, p);
                case Ease.OutElastic: return t => OutElastic(t, s, p);
                case Ease.InBack: return t => t * t * ((s + 1f) * t - s);
                case Ease.OutBack: return t => OutBack(t, s);
                case Ease.InOutBack:
                    {
                        float c = s * 1.525f;
                        return t => t < 0.5f
                            ? 2f * t * 2f * t * ((c + 1f) * 2f * t - c) / 2f
                            : ((2f * t - 2f) * (2f * t - 2f) * ((c + 1f) * (2f * t - 2f) + c) + 2f) / 2f;
                    }
                case Ease.OutBounce: return OutBounce;
                default: return t => t;
            }
        }

        internal static float InCubic(float t) { return t * t * t; }
        internal static float OutCubic(float t) { return 1f - (1f - t) * (1f - t) * (1f - t); }
        internal static float InOutCubic(float t) { return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) / 2f; }
        internal static float OutExpo(float t) { return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t); }
        internal static float OutBack(float t, float s) { t -= 1f; return t * t * ((s + 1f) * t + s) + 1f; }

        // Elastic: amplitude a (at least 1) and period p (in normalised time, 0.3 when unset).
        static void ElasticShape(ref float a, ref float p, out float s)
        {
            // The period is taken in normalised time whatever the tween's length, while DOTween
            // measures an explicitly set elastic period in seconds, so the same SetEase period
            // gives a different wave in DOTween unless the duration is one second.
            if (p <= 0f) p = 0.3f;
            if (a < 1f) { a = 1f; s = p / 4f; }
            else s = p / (2f * Mathf.PI) * Mathf.Asin(1f / a);
        }
        internal static float OutElastic(float t, float a, float p)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            ElasticShape(ref a, ref p, out float s);
            return a * Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - s) * (2f * Mathf.PI) / p) + 1f;
        }
        internal static float InElastic(float t, float a, float p)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            ElasticShape(ref a, ref p, out float s);
            t -= 1f;
            return -(a * Mathf.Pow(2f, 10f * t) * Mathf.Sin((t - s) * (2f * Mathf.PI) / p));
        }

        internal static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
