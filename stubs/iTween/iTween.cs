// Stand-in for iTween (tweening library): Hash, MoveTo/MoveBy, ScaleTo/ScaleFrom/ScaleBy, RotateTo/RotateBy, FadeTo, ValueTo, LookTo, PutOnPath, Stop, Pause, Resume
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds one iTween component to the target; it runs in Update (after "delay" seconds it
/// moves over "time" seconds, or at "speed", through the ease), then sends "oncomplete" to
/// "oncompletetarget" (or the target) and removes itself. Argument keys are read case-insensitively.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only some of iTween's ease types exist here. Names such as spring, easeInBounce or
    /// easeOutElastic are missing, so passing one of them as a string makes Enum.Parse in Launch
    /// throw.
    /// </summary>
    public enum EaseType
    {
        linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInSine, easeOutSine, easeInOutSine,
        easeInCirc, easeOutCirc, easeInOutCirc, easeInBack, easeOutBack, easeInOutBack, easeOutExpo
    }

    public enum LoopType { none, loop, pingPong }

    private enum Kind { Move, Scale, Rotate, Fade, Value, Look }

    private Kind kind;
    private Hashtable args;
    private bool isLocal;
    private Vector3 from, to;
    private float fromValue, toValue;
    private Vector3[] path;
    private float time = 1f, delay, elapsed;
    private EaseType ease = EaseType.easeOutExpo;
    private LoopType loop = LoopType.none;
    private bool paused;
    private bool started;
    private bool reverse;

    // --- arguments ---

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        // An odd argument count silently drops the last argument here. iTween's Hash logs an error
        // and returns null instead.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    private static Hashtable Clean(Hashtable args)
    {
        var table = new Hashtable(args.Count);
        foreach (DictionaryEntry e in args) table[e.Key.ToString().ToLowerInvariant()] = e.Value;
        return table;
    }

    private bool Has(string key) => args.ContainsKey(key);

    private float Float(string key, float fallback) => Has(key) ? Convert.ToSingle(args[key]) : fallback;

    private Vector3 Vec(string key, Vector3 fallback)
    {
        if (!Has(key)) return fallback;
        object v = args[key];
        if (v is Vector3 v3) return v3;
        if (v is Vector2 v2) return new Vector3(v2.x, v2.y, fallback.z);
        if (v is Transform t) return kind == Kind.Rotate ? t.eulerAngles : (kind == Kind.Scale ? t.localScale : t.position);
        return fallback;
    }

    /// <summary>Target from "key" (a Vector3/Transform) with single axes "x", "y", "z" overriding.</summary>
    private Vector3 Target(string key, Vector3 current)
    {
        Vector3 v = Vec(key, current);
        if (Has("x")) v.x = Float("x", v.x);
        if (Has("y")) v.y = Float("y", v.y);
        if (Has("z")) v.z = Float("z", v.z);
        return v;
    }

    private Vector3 Amount(Vector3 none)
    {
        Vector3 v = Vec("amount", none);
        if (Has("x")) v.x = Float("x", 0f);
        if (Has("y")) v.y = Float("y", 0f);
        if (Has("z")) v.z = Float("z", 0f);
        return v;
    }

    private static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = Clean(args);
        tween.isLocal = tween.Has("islocal") && Convert.ToBoolean(tween.args["islocal"]);
        tween.time = tween.Float("time", 1f);
        tween.delay = tween.Float("delay", 0f);
        tween.ease = EaseType.easeOutExpo;
        if (tween.Has("easetype"))
        {
            object e = tween.args["easetype"];
            tween.ease = e is EaseType et ? et : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
        }
        if (tween.Has("looptype"))
        {
            object l = tween.args["looptype"];
            tween.loop = l is LoopType lt ? lt : (LoopType)Enum.Parse(typeof(LoopType), l.ToString(), true);
        }
        return tween;
    }

    // --- tweens ---

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.Move);
        if (t.Has("path"))
        {
            // The tween runs from where the object is, through the path's points.
            object given = t.args["path"];
            Vector3[] points;
            if (given is Transform[] transforms)
            {
                points = new Vector3[transforms.Length];
                for (int i = 0; i < transforms.Length; i++) points[i] = transforms[i].position;
            }
            else
            {
                points = (Vector3[])given;
            }
            t.from = t.Current();
            t.path = new Vector3[points.Length + 1];
            t.path[0] = t.from;
            points.CopyTo(t.path, 1);
            t.to = t.path[t.path.Length - 1];
        }
        else
        {
            t.from = t.Current();
            t.to = t.Target("position", t.from);
        }
        t.ApplySpeed();
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.Move);
        t.isLocal = true;
        t.from = t.Current();
        t.to = t.from + t.Amount(Vector3.zero);
        t.ApplySpeed();
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash("scale", scale, "time", time));

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.Scale);
        t.from = target.transform.localScale;
        t.to = t.Target("scale", t.from);
        t.ApplySpeed();
    }

    /// <summary>Jumps to the given scale and tweens back to the current one.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.Scale);
        t.to = target.transform.localScale;
        t.from = t.Target("scale", t.to);
        target.transform.localScale = t.from;
        t.ApplySpeed();
    }

    /// <summary>Multiplies the current scale by the amount, axis by axis.</summary>
    public static void ScaleBy(GameObject target, Vector3 amount, float time)
    {
        iTween t = Launch(target, Hash("amount", amount, "time", time), Kind.Scale);
        t.from = target.transform.localScale;
        t.to = Vector3.Scale(t.from, amount);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.Rotate);
        t.from = t.Current();
        t.to = t.Target("rotation", t.from);
        // Take the short way round on each axis.
        t.to = new Vector3(t.from.x + Mathf.DeltaAngle(t.from.x, t.to.x), t.from.y + Mathf.DeltaAngle(t.from.y, t.to.y), t.from.z + Mathf.DeltaAngle(t.from.z, t.to.z));
        t.ApplySpeed();
    }

    /// <summary>Rotates by the amount given in whole turns (1 = 360 degrees) on each axis.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.Rotate);
        t.isLocal = true;
        t.from = t.Current();
        t.to = t.from + t.Amount(Vector3.zero) * 360f;
        t.ApplySpeed();
    }

    /// <summary>Fades the alpha of the target's renderers' material colour to "alpha".</summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.Fade);
        Renderer r = target.GetComponent<Renderer>();
        t.fromValue = r != null ? r.material.color.a : 1f;
        t.toValue = t.Float("alpha", t.Float("amount", 0f));
    }

    /// <summary>Tweens a float from "from" to "to", sending each value to "onupdate" on "onupdatetarget" (or the target).</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, Kind.Value);
        // Only floats are handled. iTween's ValueTo also takes Vector2, Vector3, Color and Rect,
        // which make Convert.ToSingle throw here. It also reports an error when onupdate, from or
        // to is missing, where this stub falls back to 0.
        t.fromValue = t.Float("from", 0f);
        t.toValue = t.Float("to", 0f);
    }

    public static void LookTo(GameObject target, Vector3 looktarget, float time)
    {
        iTween t = Launch(target, Hash("time", time), Kind.Look);
        t.from = target.transform.eulerAngles;
        Vector3 e = Quaternion.LookRotation(looktarget - target.transform.position).eulerAngles;
        t.to = new Vector3(t.from.x + Mathf.DeltaAngle(t.from.x, e.x), t.from.y + Mathf.DeltaAngle(t.from.y, e.y), t.from.z + Mathf.DeltaAngle(t.from.z, e.z));
    }

    /// <summary>Places the target at the given fraction (0..1) of the path's length.</summary>
    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        target.transform.position = PointOnPath(path, percent);
    }

    /// <summary>Places the target at the given fraction (0..1) of the path through the transforms' positions.</summary>
    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        var points = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++) points[i] = path[i].position;
        PutOnPath(target, points, percent);
    }

    /// <summary>Stops (removes) every tween on the target.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
    }

    public static void Pause(GameObject target, bool includechildren)
    {
        foreach (iTween t in Tweens(target, includechildren)) t.paused = true;
    }

    public static void Resume(GameObject target, bool includechildren)
    {
        foreach (iTween t in Tweens(target, includechildren)) t.paused = false;
    }

    private static iTween[] Tweens(GameObject target, bool includechildren) =>
        includechildren ? target.GetComponentsInChildren<iTween>(true) : target.GetComponents<iTween>();

    // --- running ---

    private Vector3 Current()
    {
        switch (kind)
        {
            case Kind.Rotate:
            case Kind.Look:
                return isLocal ? transform.localEulerAngles : transform.eulerAngles;
            case Kind.Scale:
                return transform.localScale;
            default:
                return isLocal ? transform.localPosition : transform.position;
        }
    }

    private void ApplySpeed()
    {
        if (Has("speed"))
        {
            float distance = path != null ? PathLength(path) : Vector3.Distance(from, to);
            float speed = Float("speed", 1f);
            time = speed > 0f ? distance / speed : 0f;
        }
    }

    private void Update()
    {
        if (paused) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!started)
        {
            started = true;
            Send("onstart", "onstarttarget", "onstartparams");
        }
        float raw = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        Apply(Ease(ease, reverse ? 1f - raw : raw));
        if (raw < 1f) return;
        switch (loop)
        {
            case LoopType.loop:
                elapsed = delay;
                // A loop restarts from the start values.
                Apply(Ease(ease, 0f));
                return;
            case LoopType.pingPong:
                elapsed = delay;
                reverse = !reverse;
                return;
        }
        Send("oncomplete", "oncompletetarget", "oncompleteparams");
        Destroy(this);
    }

    private void Apply(float t)
    {
        switch (kind)
        {
            case Kind.Move:
                // Paths are followed along straight segments between the points. iTween moves
                // along a curve through them, so positions between points differ; PutOnPath has
                // the same difference.
                Vector3 p = path != null ? PointOnPath(path, t) : Vector3.LerpUnclamped(from, to, t);
                if (isLocal) transform.localPosition = p; else transform.position = p;
                break;
            case Kind.Scale:
                transform.localScale = Vector3.LerpUnclamped(from, to, t);
                break;
            case Kind.Rotate:
            case Kind.Look:
                Vector3 r = Vector3.LerpUnclamped(from, to, t);
                if (isLocal) transform.localEulerAngles = r; else transform.eulerAngles = r;
                break;
            case Kind.Fade:
                // Only renderers on the target itself are faded. iTween's FadeTo also fades the
                // children unless includechildren is false, and this stub ignores that argument.
                foreach (Renderer renderer in GetComponents<Renderer>())
                {
                    Color c = renderer.material.color;
                    c.a = Mathf.LerpUnclamped(fromValue, toValue, t);
                    renderer.material.color = c;
                }
                break;
            case Kind.Value:
                SendValue(Mathf.LerpUnclamped(fromValue, toValue, t));
                break;
        }
    }

    private void SendValue(float value)
    {
        if (!Has("onupdate")) return;
        GameObject target = Has("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
        target.SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
    }

    private void Send(string key, string targetKey, string paramsKey)
    {
        if (!Has(key)) return;
        GameObject target = Has(targetKey) ? (GameObject)args[targetKey] : gameObject;
        if (target == null) return;
        if (Has(paramsKey)) target.SendMessage((string)args[key], args[paramsKey], SendMessageOptions.DontRequireReceiver);
        else target.SendMessage((string)args[key], SendMessageOptions.DontRequireReceiver);
    }

    private static float PathLength(Vector3[] path)
    {
        float length = 0f;
        for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
        return length;
    }

    /// <summary>The point at the given fraction of the path's length, along its straight segments.</summary>
    private static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 1) return path[0];
        float remaining = Mathf.Clamp01(percent) * PathLength(path);
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (remaining <= segment && segment > 0f) return Vector3.Lerp(path[i - 1], path[i], remaining / segment);
            remaining -= segment;
        }
        return path[path.Length - 1];
    }

    private static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) / 2f;
            case EaseType.easeInQuart: return t * t * t * t;
            case EaseType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
            case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 4f) / 2f;
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
            case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
            case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
            case EaseType.easeInOutCirc:
                return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(2f - 2f * t, 2f)) + 1f) / 2f;
            case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
            case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            case EaseType.easeInOutBack:
                const float s2 = s * 1.525f;
                return t < 0.5f ? (4f * t * t * ((s2 + 1f) * 2f * t - s2)) / 2f : ((2f * t - 2f) * (2f * t - 2f) * ((s2 + 1f) * (2f * t - 2f) + s2) + 2f) / 2f;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            default: return t;
        }
    }
}
