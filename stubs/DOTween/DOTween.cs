// Replacement for DOTween (DG.Tweening): DOTween's static calls, the shortcuts on Transform and SpriteRenderer, and the settings chain.
using System;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Tweens here always run safe (a destroyed target stops its tween) and print only errors,
        // so these settings change nothing.
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }

        // Kills every tween, calling no callback.
        public static void Clear(bool destroy = false) => TweenManager.Clear();

        public static Sequence Sequence() => TweenManager.Add(new Sequence(), null, 0f);

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            TweenManager.Add(new VectorTweener { getter = getter, setter = setter, endValue = endValue }, null, duration);
    }

    public static class ShortcutExtensions
    {
        static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Component target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool snapping = false)
        {
            var t = new VectorTweener { getter = getter, setter = setter, endValue = endValue };
            t.plugOptions.snapping = snapping;
            return TweenManager.Add(t, target, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Vector(target, () => target.position, v => { Vector3 p = target.position; p.x = v.x; target.position = p; }, new Vector3(endValue, 0f, 0f), duration, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Vector(target, () => target.position, v => { Vector3 p = target.position; p.y = v.y; target.position = p; }, new Vector3(0f, endValue, 0f), duration, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration) =>
            Vector(target, () => target.localScale, v => { Vector3 s = target.localScale; s.y = v.y; target.localScale = s; }, new Vector3(0f, endValue, 0f), duration);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            TweenManager.Add(new QuaternionTweener { getter = () => target.rotation, setter = q => target.rotation = q, endValue = endValue }, target, duration);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            TweenManager.Add(new QuaternionTweener { getter = () => target.localRotation, setter = q => target.localRotation = q, endValue = endValue }, target, duration);

        // gizmoColor: nothing is drawn.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) =>
            TweenManager.Add(new PathTweener { transform = target, getter = () => target.position, setter = v => target.position = v, endValue = new Path(path, pathType, resolution) }, target, duration);

        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) =>
            TweenManager.Add(new PathTweener { transform = target, local = true, getter = () => target.localPosition, setter = v => target.localPosition = v, endValue = new Path(path, pathType, resolution) }, target, duration);

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            TweenManager.Add(new ShakeTweener { transform = target, strength = strength, vibrato = vibrato, randomness = randomness, snapping = snapping, fadeOut = fadeOut }, target, duration);

        // Kills the tweens started on target (complete: first sets their end and calls OnComplete);
        // returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            if ((object)target == null) return 0;
            int n = 0;
            foreach (var t in TweenManager.active.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                n++;
                if (complete) t.Complete();
                else t.killed = true;
            }
            TweenManager.active.RemoveAll(t => t.killed);
            return n;
        }
    }

    public static class DOTweenModuleSprite
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            TweenManager.Add(new ColorTweener { getter = () => target.color, setter = c => target.color = c, endValue = endValue }, target, duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.easeCurve = null; return t; }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.easeCurve = animCurve; return t; }

        // loops -1 (any negative): for ever; a tween plays at least once.
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : Math.Max(loops, 1); return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        // The end value is added to the start value.
        public static T SetRelative<T>(this T t) where T : Tween { t.isRelative = true; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>
        /// lockPosition and lockRotation are ignored in this stub, whereas DOTween locks the named
        /// axes; AxisConstraint here has only None, which locks nothing in DOTween either, so calls
        /// such as BlackHoleControl's get the same result.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.endValue.closed = closePath;
            return t;
        }

        // Turns the object to face along the path, its own forwardDirection ahead (default: z, which
        // in 2D turns nothing); lookAhead is the part of the path to look ahead, 0 the direction of travel.
        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            // The up argument is ignored in this stub, whereas DOTween uses it as the up axis of
            // the look rotation.
            t.plugOptions.lookAt = true;
            t.plugOptions.lookAhead = lookAhead;
            t.plugOptions.forward = forwardDirection ?? Vector3.forward;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(t, s.duration); return s; }

        // At the start of the tween added last.
        public static Sequence Join(this Sequence s, Tween t) { s.Add(t, s.LastAt); return s; }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(t, atPosition); return s; }
    }

    public static class TweenExtensions
    {
        public static float Duration(this Tween t, bool includeLoops = true) => includeLoops ? t.FullDuration : t.duration;
    }
}
