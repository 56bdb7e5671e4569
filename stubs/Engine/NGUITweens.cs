// Stands in for NGUI's tweeners (UITweener, TweenPosition/Scale/Alpha/Rotation/Color), advanced by the engine's frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public static UITweener current;
    public Style style = Style.Once;
    public float duration = 1f, delay;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor, direction = 1f, wait;
    bool started;

    public float tweenFactor => factor;
    protected abstract void OnUpdate(float factor, bool isFinished);

    public void ResetToBeginning()
    {
        started = false;
        factor = direction < 0 ? 1f : 0f;
        OnUpdate(factor, false);
    }
    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);
    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    internal void Tick()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started) { started = true; wait = delay; }
        if (wait > 0)
        {
            wait -= dt;
            if (wait > 1e-5f) return;
            dt = -wait;
            wait = 0;
        }
        factor += (duration > 0 ? dt / duration : 1f) * direction;
        bool finished = false;
        if (style == Style.Loop) { if (factor > 1) factor -= Mathf.Floor(factor); else if (factor < 0) factor += 1 - Mathf.Floor(factor + 1); }
        else if (style == Style.PingPong)
        {
            if (factor > 1) { factor = 2 - factor; direction = -direction; }
            else if (factor < 0) { factor = -factor; direction = -direction; }
        }
        else finished = direction > 0 ? factor >= 1 - 1e-5f : factor <= 1e-5f;
        factor = finished ? (direction > 0 ? 1f : 0f) : Mathf.Clamp01(factor);
        OnUpdate(factor, finished);
        if (!finished) return;
        enabled = false;
        UITweener prev = current;
        current = this;
        try { EventDelegate.Execute(onFinished); }
        finally { current = prev; }
    }

    /// <summary>
    /// NGUI's Begin adds the tweener when the object lacks it; here GetComponent must already find
    /// one, or the first assignment throws. With a duration of zero or less, the end value is
    /// applied at once and the tweener is disabled before it returns.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration, Action<T> setup) where T : UITweener
    {
        T c = go.GetComponent<T>();
        c.style = Style.Once;
        c.duration = duration;
        c.factor = 0;
        c.direction = 1;
        c.started = false;
        setup(c);
        c.enabled = true;
        if (duration <= 0) { c.OnUpdate(1f, true); c.enabled = false; }
        return c;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = Vector3.LerpUnclamped(from, to, f);
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) => Begin<TweenPosition>(go, duration, c => { c.from = c.value; c.to = pos; });
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = Vector3.LerpUnclamped(from, to, f);
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) => Begin<TweenScale>(go, duration, c => { c.from = c.value; c.to = scale; });
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    public Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = Quaternion.Euler(Vector3.LerpUnclamped(from, to, f));
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) => Begin<TweenRotation>(go, duration, c => { c.from = c.value.eulerAngles; c.to = rot.eulerAngles; });
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    UIRect Rect => gameObject.GetComponent<UIRect>() ?? gameObject.AddComponent<UIWidget>();
    public float value { get => Rect.alpha; set => Rect.alpha = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = from + (to - from) * f;
    public static TweenAlpha Begin(GameObject go, float duration, float alpha) => Begin<TweenAlpha>(go, duration, c => { c.from = c.value; c.to = alpha; });
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    public Color value { get => GetComponent<UIWidget>().color; set => GetComponent<UIWidget>().color = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = Color.Lerp(from, to, f);
    public static TweenColor Begin(GameObject go, float duration, Color color) => Begin<TweenColor>(go, duration, c => { c.from = c.value; c.to = color; });
}
