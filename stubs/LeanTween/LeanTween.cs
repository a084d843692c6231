// Stand-in for LeanTween (tweening library): LeanTween static API, LTDescr, LeanTweenType, LTBezierPath.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only some of LeanTween's ease types are here, and their integer values differ from the library's
/// enum, which starts with notUsed. An ease stored or cast as an int does not carry over between
/// the two.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeInSine,
    easeOutSine,
    easeInCirc,
    easeOutCirc,
    easeOutCubic,
    easeSpring,
    easeShake,
    punch
}

/// <summary>Cubic Bezier path: points come in groups of four (start, control, control, end).</summary>
public class LTBezierPath
{
    private readonly Vector3[] pts;

    public LTBezierPath(Vector3[] pts)
    {
        this.pts = pts;
    }

    public Vector3 point(float ratio)
    {
        // In this stub the ratio is split evenly over the curves. LeanTween instead weights each
        // curve by its length, so on a path whose curves differ in length the speed and in-between
        // points differ from the library's.
        int curves = Math.Max(1, pts.Length / 4);
        float scaled = Mathf.Clamp01(ratio) * curves;
        int i = Math.Min((int)scaled, curves - 1);
        float t = scaled - i;
        Vector3 p0 = pts[i * 4], p1 = pts[i * 4 + 1], p2 = pts[i * 4 + 2], p3 = pts[i * 4 + 3];
        float u = 1f - t;
        return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
    }
}

/// <summary>One running tween. The start value is read when the delay has passed.</summary>
public class LTDescr
{
    public int id;
    public int uniqueId;
    public Action onComplete;

    internal GameObject target;
    internal float time;
    internal Func<Vector3> from;
    internal Vector3 to;
    internal Action<Vector3> apply;
    internal Func<float, Vector3> path;

    private float delay;
    private float passed;
    private bool started;
    private bool pingPong;
    private bool backwards;
    private Vector3 fromValue;
    private LeanTweenType ease = LeanTweenType.linear;
    private Action<float> onUpdateFloat;
    private Action<Vector3> onUpdateVector3;
    private Action<object> onCompleteObject;
    private object onCompleteParam;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setOnUpdate(Action<float> callback) { onUpdateFloat = callback; return this; }
    public LTDescr setOnUpdateVector3(Action<Vector3> callback) { onUpdateVector3 = callback; return this; }
    public LTDescr setOnComplete(Action callback) { onComplete = callback; return this; }
    public LTDescr setOnComplete(Action<object> callback, object param = null) { onCompleteObject = callback; onCompleteParam = param; return this; }
    public LTDescr setOnCompleteParam(object param) { onCompleteParam = param; return this; }

    /// <summary>Advances the tween; true once it has reached its end.</summary>
    internal bool Advance(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return false;
            }
            dt = -delay;
        }
        if (!started)
        {
            started = true;
            fromValue = from != null ? from() : Vector3.zero;
        }
        passed += dt;
        float t = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
        float ratio = Ease(ease, backwards ? 1f - t : t);
        Vector3 value = path != null ? path(ratio) : Vector3.LerpUnclamped(fromValue, to, ratio);
        apply?.Invoke(value);
        onUpdateFloat?.Invoke(value.x);
        onUpdateVector3?.Invoke(value);
        if (t < 1f)
        {
            return false;
        }
        if (pingPong)
        {
            passed = 0f;
            backwards = !backwards;
            return false;
        }
        return true;
    }

    internal void Complete()
    {
        onComplete?.Invoke();
        onCompleteObject?.Invoke(onCompleteParam);
    }

    /// <summary>
    /// easeSpring, easeShake and punch use short formulas of their own here, not LeanTween's spring
    /// function or its punch and shake curves. Start and end values match the library, but the
    /// values in between differ.
    /// </summary>
    private static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
            case LeanTweenType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
            case LeanTweenType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
            // Overshoots and settles on the end value.
            case LeanTweenType.easeSpring: return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * Mathf.Exp(-6f * t);
            // Shake and punch swing out towards the end value and come back to the start.
            case LeanTweenType.easeShake: return (1f - t) * Mathf.Sin(t * Mathf.PI * 6f);
            case LeanTweenType.punch: return (1f - t) * Mathf.Sin(t * Mathf.PI * 3f);
            default: return t;
        }
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static int lastId;
    private static LeanTweenRunner runner;

    public static void init()
    {
        if (runner == null)
        {
            // The engine's Reset destroys the runner; tweens of the old objects go with it.
            tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTweenRunner>();
        }
    }

    internal static void Update(float dt)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween))
            {
                continue;
            }
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            if (tween.Advance(dt))
            {
                tweens.Remove(tween);
                tween.Complete();
            }
        }
    }

    private static LTDescr Add(GameObject target, float time, Func<Vector3> from, Vector3 to, Action<Vector3> apply)
    {
        init();
        lastId++;
        LTDescr tween = new LTDescr { id = lastId, uniqueId = lastId, target = target ?? runner.gameObject, time = time, from = from, to = to, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(t => t.target == gameObject);
    }

    public static void cancel(int id)
    {
        cancel(id, false);
    }

    public static void cancel(int id, bool callOnComplete)
    {
        LTDescr tween = tweens.Find(t => t.id == id);
        if (tween != null)
        {
            tweens.Remove(tween);
            if (callOnComplete)
            {
                tween.Complete();
            }
        }
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime, null, Vector3.zero, null).setOnComplete(callback);
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(gameObject, time, () => new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f), null);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () => tr.position, to, v => tr.position = v);
    }

    public static LTDescr move(GameObject gameObject, LTBezierPath to, float time)
    {
        Transform tr = gameObject.transform;
        LTDescr tween = Add(gameObject, time, () => tr.position, Vector3.zero, v => tr.position = v);
        tween.path = to.point;
        return tween;
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () => tr.localPosition, to, v => tr.localPosition = v);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () => new Vector3(tr.localPosition.x, 0f, 0f), new Vector3(to, 0f, 0f),
            v => tr.localPosition = new Vector3(v.x, tr.localPosition.y, tr.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () => new Vector3(tr.localPosition.y, 0f, 0f), new Vector3(to, 0f, 0f),
            v => tr.localPosition = new Vector3(tr.localPosition.x, v.x, tr.localPosition.z));
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () => new Vector3(tr.localEulerAngles.y, 0f, 0f), new Vector3(to, 0f, 0f),
            v => tr.localEulerAngles = new Vector3(tr.localEulerAngles.x, v.x, tr.localEulerAngles.z));
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () => new Vector3(tr.localEulerAngles.z, 0f, 0f), new Vector3(to, 0f, 0f),
            v => tr.localEulerAngles = new Vector3(tr.localEulerAngles.x, tr.localEulerAngles.y, v.x));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () => tr.localScale, to, v => tr.localScale = v);
    }

    /// <summary>Fades the alpha of the UI graphics on the rect's object.</summary>
    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        Graphic[] graphics = rectTransform.gameObject.GetComponents<Graphic>();
        return Add(rectTransform.gameObject, time,
            () => new Vector3(graphics.Length > 0 ? graphics[0].color.a : 1f, 0f, 0f), new Vector3(to, 0f, 0f),
            v =>
            {
                foreach (Graphic g in graphics)
                {
                    Color c = g.color;
                    c.a = v.x;
                    g.color = c;
                }
            });
    }
}

/// <summary>Hidden behaviour that advances the tweens every frame.</summary>
public class LeanTweenRunner : MonoBehaviour
{
    private void Update()
    {
        LeanTween.Update(Time.deltaTime);
    }
}
