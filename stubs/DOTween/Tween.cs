// Replacement for DOTween (DG.Tweening): tweens, sequences and the list that the engine's frame loop advances.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative, started, killed;
        // Callers write SetEase(Ease.Linear) where they want a steady pace, so the default eases out.
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal TweenCallback onComplete;
        internal float elapsed;

        // Captures the start values, once, when the tween is first set.
        internal abstract void Startup();
        // Sets the target at eased position e of one loop (0 = start, 1 = end).
        internal abstract void Apply(float e);

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Sets the tween at time p after its delay, through its loops.
        internal void Goto(float p)
        {
            int loop;
            float f;
            if (duration <= 0f || p >= FullDuration) { loop = Math.Max(loops, 1) - 1; f = 1f; }
            else { loop = (int)(p / duration); f = p / duration - loop; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1f - f;
            Set(f);
        }

        void Set(float f)
        {
            if (!started) { started = true; Startup(); }
            Apply(easeCurve != null ? easeCurve.Evaluate(f) : Eval(ease, f));
        }

        static float Eval(Ease ease, float f)
        {
            switch (ease)
            {
                case Ease.InOutQuad: return f < 0.5f ? 2f * f * f : 1f - (2f - 2f * f) * (2f - 2f * f) / 2f;
                case Ease.InOutSine: return (1f - Mathf.Cos(Mathf.PI * f)) / 2f;
                case Ease.OutCubic: return 1f - (1f - f) * (1f - f) * (1f - f);
                case Ease.OutQuad: return 1f - (1f - f) * (1f - f);
                case Ease.OutSine: return Mathf.Sin(f * Mathf.PI / 2f);
                default: return f;
            }
        }

        // Ends the tween at its last state (an endless one at the end of a loop) and calls OnComplete.
        internal void Complete()
        {
            killed = true;
            try { if (loops < 0) Set(1f); else Goto(FullDuration); }
            catch (Exception e) { Report("tween", e); return; }
            Call(onComplete);
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Report("tween callback", e); }
        }

        internal static void Report(string what, Exception e) =>
            Console.WriteLine("DOTween: " + what + " threw " + e.GetType().Name + ": " + e.Message);
    }

    public abstract class Tweener : Tween { }

    public abstract class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T2 startValue, endValue;
        internal TPlugOptions plugOptions;
    }

    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> items = new List<(Tween, float)>();
        readonly Dictionary<Tween, float> last = new Dictionary<Tween, float>();
        float lastAt, lastS;

        // A sequence keeps its own time steady: the eases belong to the tweens in it.
        internal Sequence() { ease = Ease.Linear; }

        internal void Add(Tween t, float at)
        {
            TweenManager.active.Remove(t);
            items.Add((t, at));
            lastAt = at;
            duration = Math.Max(duration, at + t.delay + t.duration * Math.Max(t.loops, 1));
        }

        internal float LastAt => lastAt;

        internal override void Startup() { }

        // Sets each tween that the sequence's time has reached, in the direction the time moved,
        // and only when its own time changed, so that later tweens on the same property win.
        internal override void Apply(float e)
        {
            float s = e * duration;
            bool back = s < lastS;
            lastS = s;
            int n = items.Count;
            for (int k = 0; k < n; k++)
            {
                var (t, at) = back ? items[n - 1 - k] : items[k];
                float start = at + t.delay;
                if (!t.started && s < start) continue;
                float local = Mathf.Clamp(s - start, 0f, t.duration * Math.Max(t.loops, 1));
                if (last.TryGetValue(t, out float was) && was == local) continue;
                last[t] = local;
                t.Goto(local);
            }
        }
    }

    // Keeps the playing tweens and advances them once a frame, in scaled time.
    static class TweenManager
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static TweenManager()
        {
            Host.Tick += Update;
            Host.Resetting += Clear;
        }

        internal static T Add<T>(T t, UnityEngine.Object target, float duration) where T : Tween
        {
            t.target = target;
            t.duration = duration;
            active.Add(t);
            return t;
        }

        internal static void Clear()
        {
            foreach (var t in active) t.killed = true;
            active.Clear();
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in active.ToArray())
            {
                if (t.killed) continue;
                // A tween whose object was destroyed stops silently.
                if ((object)t.target != null && t.target == null) { t.killed = true; continue; }
                t.elapsed += dt;
                if (t.elapsed < t.delay) continue;
                float p = t.elapsed - t.delay;
                if (p >= t.FullDuration) { t.Complete(); continue; }
                try { t.Goto(p); }
                catch (Exception e) { t.killed = true; Tween.Report("tween", e); }
            }
            active.RemoveAll(t => t.killed);
        }
    }
}
