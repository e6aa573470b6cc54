// Stand-in for DOTween (DG.Tweening): real tweens over the engine's simulated time. A tween captures its start
// value when it starts (after its delay), moves to the end value over its duration with its ease applied, repeats
// its loops (Restart or Yoyo), then fires OnComplete and is killed. A hidden runner ticks every live tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Func<float, float> easer = Easing.Get(Ease.OutQuad, Easing.DefaultOvershoot, 0f);
        internal TweenCallback onComplete;
        internal Action onStart;            // captures the start values
        internal Action<float> apply;       // sets the value for an eased progress (0 start, 1 end)
        internal bool active = true, playing = true, started, complete, autoKill = true;
        internal bool delayEachLoop;        // iTween waits its delay again before each loop
        internal bool stopWhenInactive;     // iTween pauses while its GameObject is inactive
        internal string kind;               // iTween: the kind of tween ("move", "scale" ...); null for DOTween
        internal int completedLoops;
        internal float loopTime, delayLeft = -1f;

        public float fullPosition
        {
            get { return completedLoops * duration + loopTime; }
            set { Goto(value); }
        }

        internal float TotalDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal bool TargetGone { get { return target is UnityEngine.Object o && o == null; } }

        void Start()
        {
            started = true;
            if (onStart != null) onStart();
        }

        void Render()
        {
            float t = duration > 0f ? Mathf.Clamp01(loopTime / duration) : 1f;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) t = 1f - t;
            apply(easer(t));
        }

        internal void Update(float dt)
        {
            if (!active || !playing) return;
            if (TargetGone) { active = false; return; }
            if (stopWhenInactive && target is GameObject go && !go.activeInHierarchy) return;
            if (delayLeft < 0f) delayLeft = delay;
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f) return;
                dt = -delayLeft;
            }
            delayLeft = 0f;
            if (!started) Start();
            loopTime += dt;
            while (loopTime >= duration)
            {
                if (loops >= 0 && completedLoops + 1 >= loops) { loopTime = duration; Render(); Complete(); return; }
                if (duration <= 0f) break;
                if (delayEachLoop && delay > 0f)
                {
                    loopTime = duration; Render();
                    completedLoops++; loopTime = 0f; delayLeft = delay;
                    return;
                }
                loopTime -= duration;
                completedLoops++;
            }
            Render();
        }

        internal void Goto(float position)
        {
            if (!active) return;
            if (!started) Start();
            delayLeft = 0f;
            float total = TotalDuration;
            position = Mathf.Clamp(position, 0f, total);
            if (duration <= 0f) { completedLoops = Math.Max(loops - 1, 0); loopTime = 0f; }
            else
            {
                completedLoops = (int)(position / duration);
                loopTime = position - completedLoops * duration;
                if (loops >= 0 && completedLoops >= loops) { completedLoops = loops - 1; loopTime = duration; }
            }
            Render();
            if (position >= total && !complete) Complete();
        }

        void Complete()
        {
            complete = true;
            playing = false;
            if (autoKill) active = false;
            if (onComplete != null) onComplete();
        }

        internal void Kill(bool completeFirst)
        {
            if (!active) return;
            if (completeFirst && loops >= 0 && !complete && !TargetGone) Goto(TotalDuration);
            active = false;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        /// <summary>
        /// This Init takes no settings and returns nothing, unlike DOTween's Init, which accepts
        /// recycling, safe-mode and logging options and returns its settings object for chaining.
        /// </summary>
        public static void Init() { DOTweenComponent.Ensure(); }
    }

    // The hidden runner: a kept GameObject whose Update advances every live tween by the frame's time.
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Ensure()
        {
            if (instance != null) return;
            tweens.Clear();
            var go = new GameObject("[DOTween]");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<DOTweenComponent>();
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Ensure();
            tweens.Add(t);
            return t;
        }

        internal static int Kill(Func<Tween, bool> match, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && match(t)) { t.Kill(complete); n++; }
            return n;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                try { t.Update(Time.deltaTime); }
                catch (Exception e) { t.active = false; EngineHost.ReportException(e, this); }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t.SetEase(ease, Easing.DefaultOvershoot, 0f);
        }
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t != null && t.active) t.easer = Easing.Get(ease, amplitude, period);
            return t;
        }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween
        {
            if (t != null && t.active && curve != null) t.easer = curve.Evaluate;
            return t;
        }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.started) t.delay = delay;
            return t;
        }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.active && !t.started) { t.loops = loops < 0 ? -1 : Math.Max(loops, 1); t.loopType = loopType; }
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.Kill(complete); }
        public static float Duration(this Tween t) { return t == null || !t.active ? 0f : t.TotalDuration; }
        public static bool IsPlaying(this Tween t) { return t != null && t.active && t.playing && !t.complete; }
    }
}
