// Stand-in for NGUI (UI toolkit): UITweener, TweenPosition, TweenScale, TweenColor, TweenAlpha
using UnityEngine;

/// <summary>
/// Base tween: while enabled, Update moves the factor from 0 to 1 over duration seconds (after delay),
/// through the method's curve, and samples the subclass. Once plays one way and disables itself,
/// Loop restarts, PingPong goes back and forth.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;

    private float mFactor;
    private float mAmountPerDelta = 1f;
    private float mStartTime = -1f;

    public float tweenFactor => mFactor;

    protected virtual void Update()
    {
        float now = Time.time;
        if (mStartTime < 0f) mStartTime = now + delay;
        if (now < mStartTime) return;

        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += step * mAmountPerDelta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - 1f); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mAmountPerDelta = -mAmountPerDelta; }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
            case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
            case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
        }
        OnUpdate(val, isFinished);
    }

    /// <summary>Plays forward from the current factor (or backward with false) by enabling the tween.</summary>
    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(mAmountPerDelta) * (forward ? 1f : -1f);
        enabled = true;
    }

    /// <summary>Goes back to the start: factor 0 (1 when playing backward) and a fresh delay.</summary>
    public void Reset()
    {
        mStartTime = -1f;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Adds (or reuses) a T on go and restarts it forward over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.style = Style.Once;
        comp.duration = duration;
        comp.mAmountPerDelta = 1f;
        comp.mFactor = 0f;
        comp.mStartTime = -1f;
        comp.enabled = true;
        return comp;
    }

    /// <summary>A tween of zero duration jumps straight to its end and stops.</summary>
    protected static void FinishAtOnce(UITweener comp)
    {
        if (comp.duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        position = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        FinishAtOnce(comp);
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 scale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        scale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.scale;
        comp.to = scale;
        FinishAtOnce(comp);
        return comp;
    }
}

/// <summary>Tweens the colour of the object's widget, or else of its renderer's material.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color color
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.color;
            Renderer r = GetComponent<Renderer>();
            return r != null ? r.material.color : Color.black;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { w.color = value; return; }
            Renderer r = GetComponent<Renderer>();
            if (r != null) r.material.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        FinishAtOnce(comp);
        return comp;
    }
}

/// <summary>Tweens the alpha of the object's widget.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float alpha
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : 0f; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        FinishAtOnce(comp);
        return comp;
    }
}
