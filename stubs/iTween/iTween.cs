// Stand-in for iTween (the global iTween class): real tweens over the engine's simulated time, ticked by the DOTween
// stand-in's hidden runner. Hashtable keys as iTween reads them (time, delay, easetype, looptype, onupdate,
// onupdatetarget, oncomplete, oncompletetarget ...); callbacks are method names sent with SendMessage.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public static class iTween
{
    /// <summary>
    /// Only six eases exist here, whereas iTween defines many more, so the numeric values of these
    /// names also differ from iTween's.
    /// </summary>
    public enum EaseType { easeInCubic, easeOutCubic, easeInOutCubic, easeOutBack, easeOutElastic, linear }
    /// <summary>
    /// iTween also has none; here an unknown looptype, like none, leaves the tween without loops.
    /// </summary>
    public enum LoopType { loop, pingPong }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
        for (int i = 0; i < args.Length - 1; i += 2) table.Add(args[i], args[i + 1]);
        return table;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        // Only the scale key is read; iTween's x, y and z keys are ignored, so a call that uses
        // them tweens to the current scale and nothing moves.
        Vector3 to = args["scale"] is Transform s ? s.localScale : args["scale"] is Vector3 v ? v : t.localScale;
        Vector3 from = Vector3.zero;
        Launch(target, "scale", args, () => from = t.localScale, e => t.localScale = e == 1f ? to : from + (to - from) * e);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        object look = args["looktarget"];
        Action lookAt = () =>
        {
            if (look is Transform lt && lt != null) t.LookAt(lt);
            else if (look is Vector3 lv) t.LookAt(lv);
        };
        if (args["path"] is Vector3[] path && path.Length > 0)
        {
            bool toPath = !(args["movetopath"] is bool b) || b;
            TweenPath curve = null;
            Launch(target, "move", args, () =>
            {
                var points = new Vector3[path.Length + (toPath ? 1 : 0)];
                if (toPath) points[0] = t.position;
                path.CopyTo(points, toPath ? 1 : 0);
                curve = new TweenPath(points, true, 10);
            }, e => { t.position = curve.At(e); lookAt(); });
            return;
        }
        // Only position (a Transform or a Vector3) is read; iTween's x, y, z, islocal and speed
        // keys are ignored, so the move is always in world space and its length always comes from
        // time.
        Vector3 to = args["position"] is Transform p ? p.position : args["position"] is Vector3 v ? v : t.position;
        Vector3 from = Vector3.zero;
        Launch(target, "move", args, () => from = t.position, e => { t.position = e == 1f ? to : from + (to - from) * e; lookAt(); });
    }

    // Sends the current value to the "onupdate" method (on "onupdatetarget", else the target).
    public static void ValueTo(GameObject target, Hashtable args)
    {
        object from = args["from"], to = args["to"];
        GameObject receiver = args["onupdatetarget"] as GameObject ?? target;
        string method = args["onupdate"] as string;
        Launch(target, "value", args, null, e =>
        {
            object value;
            // iTween also blends Vector2 and Rect values; this stub blends only Vector3 and Color
            // and reads any other value through Convert.ToSingle as a single number.
            if (from is Vector3 a && to is Vector3 b) value = e == 1f ? b : a + (b - a) * e;
            else if (from is Color ca && to is Color cb) value = e == 1f ? cb : ca + (cb - ca) * e;
            else { float fa = Convert.ToSingle(from), fb = Convert.ToSingle(to); value = e == 1f ? fb : fa + (fb - fa) * e; }
            if (method != null && receiver != null) receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        });
    }

    // An elastic wobble of the scale by "amount" that settles back on the start scale; the ease is not used.
    public static void PunchScale(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 amount = args["amount"] is Vector3 v ? v : Vector3.zero;
        Vector3 from = Vector3.zero;
        Tween tween = Launch(target, "punchscale", args, () => from = t.localScale, e =>
        {
            float wobble = e <= 0f || e >= 1f ? 0f : Mathf.Pow(2f, -10f * e) * Mathf.Sin(e * 2f * Mathf.PI / 0.3f);
            t.localScale = from + amount * wobble;
        });
        tween.easer = e => e;
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        foreach (Renderer r in target.GetComponentsInChildren<Renderer>(true)) ColorTween(r, null, color, time);
    }

    // Sets the colour at once, then tweens back to the colour each renderer had.
    public static void ColorFrom(GameObject target, Color color, float time)
    {
        foreach (Renderer r in target.GetComponentsInChildren<Renderer>(true))
        {
            Color original = r.material.color;
            r.material.color = color;
            ColorTween(r, color, original, time);
        }
    }

    static void ColorTween(Renderer r, Color? start, Color to, float time)
    {
        Color from = start ?? Color.white;
        Launch(r.gameObject, "color", Hash("time", time), () => { if (start == null) from = r.material.color; },
            e => r.material.color = e == 1f ? to : from + (to - from) * e);
    }

    public static void Stop() { DOTweenComponent.Kill(t => t.kind != null, false); }
    public static void Stop(GameObject target) { DOTweenComponent.Kill(t => t.kind != null && ReferenceEquals(t.target, target), false); }

    // ---- The shared tween set-up

    static Tween Launch(GameObject target, string kind, Hashtable args, Action onStart, Action<float> apply)
    {
        var tween = new Tweener
        {
            target = target, kind = kind, apply = apply, delayEachLoop = true, stopWhenInactive = true,
            duration = Mathf.Max(Float(args, "time", 1f), 0f), delay = Mathf.Max(Float(args, "delay", 0f), 0f),
            easer = EaseFor(args["easetype"])
        };
        tween.onStart = () =>
        {
            // As iTween does, a new tween of the same kind replaces the one running on that object.
            if (kind != "value")
                DOTweenComponent.Kill(o => o != tween && o.kind == kind && o.started && ReferenceEquals(o.target, target), false);
            if (onStart != null) onStart();
        };
        object loop = args["looptype"];
        if (loop is string ls && Enum.TryParse(ls, true, out LoopType parsed)) loop = parsed;
        if (loop is LoopType lt) { tween.loops = -1; tween.loopType = lt == LoopType.pingPong ? DG.Tweening.LoopType.Yoyo : DG.Tweening.LoopType.Restart; }
        if (args["oncomplete"] is string done)
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? target;
            object param = args["oncompleteparams"];
            tween.onComplete = () => { if (receiver != null) receiver.SendMessage(done, param, SendMessageOptions.DontRequireReceiver); };
        }
        return DOTweenComponent.Add(tween);
    }

    static float Float(Hashtable args, string key, float fallback)
    {
        return args[key] == null ? fallback : Convert.ToSingle(args[key]);
    }

    static Func<float, float> EaseFor(object easetype)
    {
        if (easetype is string s && Enum.TryParse(s, true, out EaseType parsed)) easetype = parsed;
        Func<float, float> f;
        switch (easetype is EaseType et ? et : (EaseType)(-1))
        {
            case EaseType.linear: f = e => e; break;
            case EaseType.easeInCubic: f = Easing.InCubic; break;
            case EaseType.easeOutCubic: f = Easing.OutCubic; break;
            case EaseType.easeInOutCubic: f = Easing.InOutCubic; break;
            case EaseType.easeOutBack: f = e => Easing.OutBack(e, Easing.DefaultOvershoot); break;
            case EaseType.easeOutElastic: f = e => Easing.OutElastic(e, 1f, 0.3f); break;
            default: f = Easing.OutExpo; break;   // iTween's default ease
        }
        return e => e <= 0f ? 0f : e >= 1f ? 1f : f(e);
    }
}
