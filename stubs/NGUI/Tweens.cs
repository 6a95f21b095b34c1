// Stand-in for the NGUI kit's tweens: a tween moves its value from `from` to `to` over `duration`
// seconds of frames, then stops (Once), repeats (Loop) or turns back (PingPong), and calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public delegate void Callback();

public class EventDelegate
{
    public Callback callback;
    public EventDelegate(Callback call) { callback = call; }
    public bool oneShot;
    public static void Add(List<EventDelegate> list, Callback callback, bool oneShot = false) { list.Add(new EventDelegate(callback) { oneShot = oneShot }); }
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.oneShot) list.Remove(d);
            d.callback();
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    int direction = 1;

    protected abstract void OnUpdate(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.duration = duration;
        comp.factor = 0f;
        comp.direction = 1;
        comp.style = Style.Once;
        comp.method = Method.Linear;
        comp.enabled = true;
        if (duration <= 0f)
        {
            comp.Sample(1f);
            comp.enabled = false;
        }
        return comp;
    }

    void Update()
    {
        factor += direction * (duration > 0 ? Time.deltaTime / duration : 1f);
        if (style == Style.Loop && factor > 1f) factor -= 1f;
        if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            direction = -direction;
        }
        Sample(Mathf.Clamp01(factor));
        if (style == Style.Once && factor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    /// <summary>
    /// NGUI's EaseIn, EaseOut and EaseInOut use sine-based curves, and its BounceIn and BounceOut
    /// apply a bounce curve. Here the three eases are quadratic, and both bounce methods fall
    /// through unchanged, so they play linearly.
    /// </summary>
    void Sample(float t)
    {
        switch (method)
        {
            case Method.EaseIn: t = t * t; break;
            case Method.EaseOut: t = 1f - (1f - t) * (1f - t); break;
            case Method.EaseInOut: t = t < 0.5f ? 2 * t * t : 1f - 2 * (1f - t) * (1f - t); break;
        }
        OnUpdate(t);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float own = 1f;

    /// <summary>The alpha of the widget or panel on the object.</summary>
    public float alpha
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : own;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            UIPanel p = GetComponent<UIPanel>();
            if (w != null) w.alpha = value;
            else if (p != null) p.alpha = value;
            else own = value;
        }
    }

    protected override void OnUpdate(float t) { alpha = Mathf.Lerp(from, to, t); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        comp.from = comp.alpha;
        comp.to = alpha;
        return Begin<TweenAlpha>(go, duration);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float t) { transform.localPosition = from + (to - from) * t; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return Begin<TweenPosition>(go, duration);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float t) { transform.localScale = from + (to - from) * t; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        comp.from = go.transform.localScale;
        comp.to = scale;
        return Begin<TweenScale>(go, duration);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 from, Vector3 to)
    {
        TweenScale comp = Begin(go, duration, to);
        comp.from = from;
        return comp;
    }
}
