// Stands in for DOTween (DG.Tweening): tweens and sequences advanced by the engine's frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public abstract class Tween
    {
        internal object target;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed, begun, completed, paused, unscaled;

        internal Tween(float duration, object target, bool register)
        {
            this.duration = duration;
            this.target = target;
            if (register) EngineHost.tweens.Add(this);
        }

        internal bool DeadTarget() => target is UnityEngine.Object o && !o;
        internal virtual float Length => duration;
        protected virtual void Begin() { }
        protected abstract void Goto(float localTime);

        internal bool Advance() => !paused && Seek(elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime);

        // Moves to a time measured from the tween's own start; true once it is complete.
        internal bool Seek(float t)
        {
            t -= delay;
            if (t < 0) return false;
            if (!begun) { begun = true; Begin(); }
            float len = Length;
            bool end = loops >= 0 && t >= len * loops - 1e-5f;
            float local;
            if (end || len <= 0) local = loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : len;
            else
            {
                int k = (int)(t / len);
                local = t - k * len;
                if (loopType == LoopType.Yoyo && k % 2 == 1) local = len - local;
            }
            Goto(local);
            if ((end || len <= 0 && loops >= 0) && !completed) { completed = true; onComplete?.Invoke(); return true; }
            return completed;
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) Seek(delay + Length * Math.Max(loops, 1));
            killed = true;
        }
        public void Play() => paused = false;
        public void Pause() => paused = true;
        public bool IsPlaying() => !paused && !killed && !completed;

        internal static float Evaluate(Ease e, float p)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1 - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InOutSine: return (float)(1 - Math.Cos(p * Math.PI)) / 2;
                case Ease.InQuad: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
                case Ease.InOutCubic: return p < 0.5f ? 4 * p * p * p : 1 - 4 * (1 - p) * (1 - p) * (1 - p);
                case Ease.InBack: return p * p * ((s + 1) * p - s);
                case Ease.OutBack: { float q = p - 1; return q * q * ((s + 1) * q + s) + 1; }
                default: return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Action start;
        readonly Action<float> apply;
        internal Tweener(float duration, object target, Action start, Action<float> apply) : base(duration, target, true) { this.start = start; this.apply = apply; }
        protected override void Begin() => start();
        protected override void Goto(float localTime) => apply(Evaluate(ease, duration > 0 ? Mathf.Clamp01(localTime / duration) : 1f));
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        readonly HashSet<TweenCallback> fired = new HashSet<TweenCallback>();
        float lastStart;
        internal Sequence() : base(0, null, true) { }
        internal override float Length => duration;

        internal Sequence Insert(float at, Tween t)
        {
            EngineHost.tweens.Remove(t);
            items.Add((at, t, null));
            duration = Math.Max(duration, at + t.delay + t.Length * Math.Max(t.loops, 1));
            lastStart = at;
            return this;
        }
        internal Sequence Append(Tween t) => Insert(duration, t);
        internal Sequence Join(Tween t) => Insert(lastStart, t);
        internal Sequence AppendInterval(float interval) { duration += interval; return this; }
        internal Sequence AppendCallback(TweenCallback cb) { items.Add((duration, null, cb)); return this; }

        /// <summary>
        /// Each callback fires at most once over the sequence's whole life because of the fired
        /// set, whereas DOTween fires it again on every loop.
        /// </summary>
        protected override void Goto(float localTime)
        {
            foreach (var (at, tween, callback) in items)
            {
                if (tween != null) { if (!tween.killed) tween.Seek(localTime - at); }
                else if (localTime >= at - 1e-5f && fired.Add(callback)) callback();
            }
        }
    }

    public static class DOTween
    {
        internal static bool initialized;
        /// <summary>
        /// Only sets a flag and returns nothing here, unlike DOTween's Init, which returns a
        /// settings object.
        /// </summary>
        public static void Init() => initialized = true;
        public static Sequence Sequence() => new Sequence();
        /// <summary>
        /// Matches only by target in this stub, since these tweens carry no id, while DOTween's
        /// Kill also matches tweens whose id equals the argument.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in EngineHost.tweens.ToArray())
                if (!t.killed && Equals(t.target, targetOrId)) { t.Kill(complete); n++; }
            return n;
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, object target)
        {
            T from = default;
            return new Tweener(duration, target, () => from = getter(), f => setter(lerp(from, end, f)));
        }
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, null);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Make(getter, setter, endValue, duration, Vector3.LerpUnclamped, null);
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
            Make(getter, setter, new Color(0, 0, 0, endValue), duration, (c, b, f) => new Color(c.r, c.g, c.b, c.a + (b.a - c.a) * f), null);
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            new Tweener(0, null, () => { }, f => { }) { delay = delay, onComplete = callback, unscaled = ignoreTimeScale };
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) => s.Append(t);
        public static Sequence Join(this Sequence s, Tween t) => s.Join(t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Insert(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.AppendInterval(interval);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.AppendCallback(callback);
    }

    public static class ShortcutExtensions
    {
        static Tweener Vec(Transform t, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration) =>
            DOTween.Make(get, set, end, duration, Vector3.LerpUnclamped, t);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) => Vec(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) => Vec(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => Vec(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            DOTween.Make(() => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue, duration, (a, b, f) => a + (b - a) * f, t);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            DOTween.Make(() => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), endValue, duration, (a, b, f) => a + (b - a) * f, t);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            DOTween.Make(() => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), endValue, duration, (a, b, f) => a + (b - a) * f, t);
        /// <summary>
        /// The mode argument is ignored and Euler angles are lerped directly, and the start angle
        /// is read when this is called rather than when the tween starts, unlike DOTween.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = t.localEulerAngles;
            return DOTween.Make(() => 0f, f => t.localEulerAngles = Vector3.LerpUnclamped(start, endValue, f), 1f, duration, (a, b, f) => a + (b - a) * f, t);
        }
    }
}
