// Stand-in for DOTween (DG.Tweening): the shortcut extensions the game calls (DOMove, DOScale, DORotate, DOPath,
// DOPunch..., DOFade, DOFloat, DOValue, DOKill). Each makes a Tweener on its target, started by the runner.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make(object target, float duration, Action onStart, Action<float> apply)
        {
            return DOTweenComponent.Add(new Tweener { target = target, duration = Mathf.Max(duration, 0f), onStart = onStart, apply = apply });
        }

        static float L(float a, float b, float e) { return e == 1f ? b : a + (b - a) * e; }
        static Vector3 L(Vector3 a, Vector3 b, float e) { return e == 1f ? b : a + (b - a) * e; }
        static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }

        // ---- Transform: position

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.position, e => target.position = L(from, endValue, e));
        }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return Make(target, duration, () => from = target.position.y, e =>
            {
                Vector3 p = target.position;
                p.y = Snap(L(from, endValue, e), snapping);
                target.position = p;
            });
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.localPosition, e => target.localPosition = L(from, endValue, e));
        }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return Make(target, duration, () => from = target.localPosition.x, e =>
            {
                Vector3 p = target.localPosition;
                p.x = L(from, endValue, e);
                target.localPosition = p;
            });
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return Make(target, duration, () => from = target.localPosition.y, e =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(L(from, endValue, e), snapping);
                target.localPosition = p;
            });
        }

        // Jumps numJumps arcs of jumpPower height while moving to endValue (the default ease is linear).
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return Jump(target, endValue, jumpPower, numJumps, duration, false);
        }
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return Jump(target, endValue, jumpPower, numJumps, duration, true);
        }
        /// <summary>
        /// DOTween builds DOJump as a Sequence with a snapping option and returns that Sequence.
        /// This stub returns one Tweener instead, and each jump's height follows 4·frac·(1−frac)
        /// times jumpPower, which peaks at jumpPower mid-jump (frac 0.5 gives 4·0.5·0.5 = 1).
        /// Because of this, a later SetEase reshapes the whole motion, arcs included.
        /// </summary>
        static Tweener Jump(Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool local)
        {
            Vector3 from = Vector3.zero;
            int jumps = Math.Max(numJumps, 1);
            return Make(target, duration, () => from = local ? target.localPosition : target.position, e =>
            {
                Vector3 p = L(from, endValue, e);
                float phase = Mathf.Clamp01(e) * jumps, frac = phase - Mathf.Floor(phase);
                p.y += jumpPower * 4f * frac * (1f - frac);
                if (local) target.localPosition = p;
                else target.position = p;
            }).SetEase(Ease.Linear);
        }

        // Moves through the waypoints, starting from the current position.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType,
            PathMode pathMode, int resolution, Color? gizmoColor = null)
        {
            // This stub ignores pathMode and gizmoColor, whereas in DOTween gizmoColor sets the
            // colour of the path drawn in the editor's scene view.
            TweenPath curve = null;
            return Make(target, duration, () =>
            {
                var points = new Vector3[path.Length + 1];
                points[0] = target.position;
                path.CopyTo(points, 1);
                curve = new TweenPath(points, pathType == PathType.CatmullRom, resolution);
            }, e => target.position = curve.At(e));
        }

        // ---- Transform: scale and rotation

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.localScale, e => target.localScale = L(from, endValue, e));
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        static Vector3 RotationChange(Vector3 from, Vector3 to, RotateMode mode)
        {
            Vector3 change = to - from;
            if (mode == RotateMode.FastBeyond360) return change;
            return new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
        }
        static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            return d;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return Make(target, duration, () => { from = target.eulerAngles; change = RotationChange(from, endValue, mode); },
                e => target.rotation = Quaternion.Euler(e == 1f ? from + change : from + change * e));
        }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return Make(target, duration, () => { from = target.localEulerAngles; change = RotationChange(from, endValue, mode); },
                e => target.localRotation = Quaternion.Euler(e == 1f ? from + change : from + change * e));
        }

        // ---- Transform: punch and shake (oscillate, then return exactly to the start value)

        // Half-swings of decreasing size: toward the punch, then back past the start by elasticity (0..1).
        static float Punch(float e, int swings, float elasticity)
        {
            float phase = Mathf.Clamp01(e) * swings;
            int k = (int)phase;
            if (k >= swings) return 0f;
            float size = 1f - k / (float)swings;
            return size * (k % 2 == 0 ? 1f : -elasticity) * Mathf.Sin((phase - k) * Mathf.PI);
        }
        static int Swings(int vibrato, float duration) { return Mathf.Clamp((int)(vibrato * duration), 2, 100000); }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = Vector3.zero;
            int swings = Swings(vibrato, duration);
            float el = Mathf.Clamp01(elasticity);
            return Make(target, duration, () => from = target.localScale,
                e => target.localScale = e >= 1f ? from : from + punch * Punch(e, swings, el)).SetEase(Ease.Linear);
        }
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Quaternion from = Quaternion.identity;
            int swings = Swings(vibrato, duration);
            float el = Mathf.Clamp01(elasticity);
            return Make(target, duration, () => from = target.localRotation,
                e => target.localRotation = e >= 1f ? from : from * Quaternion.Euler(punch * Punch(e, swings, el))).SetEase(Ease.Linear);
        }

        // Random offsets within strength, each turned from the reverse of the last by up to randomness degrees.
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            Vector3 from = Vector3.zero;
            int steps = Swings(vibrato, duration);
            var offsets = new Vector3[steps + 1];
            return Make(target, duration, () =>
            {
                from = target.localScale;
                Vector3 dir = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
                if (dir == Vector3.zero) dir = Vector3.one.normalized;
                for (int i = 1; i < steps; i++)
                {
                    Vector3 axis = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                    if (axis != Vector3.zero) dir = Quaternion.AngleAxis(UnityEngine.Random.Range(-randomness, randomness), axis) * -dir;
                    else dir = -dir;
                    offsets[i] = Vector3.Scale(dir, strength) * (fadeOut ? 1f - i / (float)steps : 1f);
                }
            }, e =>
            {
                if (e >= 1f) { target.localScale = from; return; }
                float phase = Mathf.Clamp01(e) * steps;
                int k = (int)phase;
                target.localScale = from + Vector3.LerpUnclamped(offsets[k], offsets[k + 1], phase - k);
            }).SetEase(Ease.Linear);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenComponent.Kill(t => t.kind == null && ReferenceEquals(t.target, target), complete);
        }

        // ---- Colours, materials and sliders

        static Tweener Fade(object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            float from = 0f;
            return Make(target, duration, () => from = get().a, e => { Color c = get(); c.a = L(from, endValue, e); set(c); });
        }
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            float from = 0f;
            return Make(target, duration, () => from = target.GetFloat(property), e => target.SetFloat(property, L(from, endValue, e)));
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return Make(target, duration, () => from = target.value, e => target.value = Snap(L(from, endValue, e), snapping));
        }
    }
}
