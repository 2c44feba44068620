// Stand-in for DOTween's static API and its settings, control and shortcut extension methods.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static T Register<T>(T t) where T : Tween
        {
            TweenManager.Add(t);
            return t;
        }

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Register(new ValueTweener<float>(getter, setter, endValue, duration, Lerps.F, (a, b) => a + b));
        }

        // Ints move through the float in between and are rounded.
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Register(new ValueTweener<int>(getter, setter, endValue, duration,
                (a, b, t) => (int)Math.Round(Lerps.F(a, b, t)), (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Register(new ValueTweener<Vector2>(getter, setter, endValue, duration, Lerps.V2, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Register(new ValueTweener<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Register(new ValueTweener<Color>(getter, setter, endValue, duration, Lerps.C, (a, b) => a + b));
        }

        // Rotation given as Euler angles; takes the shortest way on each axis.
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Rotation(getter, setter, endValue, duration, RotateMode.Fast);
        }

        internal static Tweener Rotation(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            return Register(new ValueTweener<Vector3>(() => getter().eulerAngles, v => setter(Quaternion.Euler(v)), endValue, duration,
                Vector3.LerpUnclamped, (a, b) => a + b, mode == RotateMode.Fast ? Lerps.ShortestEuler : (Func<Vector3, Vector3, Vector3>)null));
        }

        // Tweens only the alpha of a color; the other channels are read back each step.
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return To(() => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration);
        }

        // Kills the running tweens whose id or target is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            return Each(t => t.active && Matches(t, targetOrId), t => t.Kill(complete));
        }

        public static int KillAll(bool complete = false)
        {
            return Each(t => t.active, t => t.Kill(complete));
        }

        /// <summary>
        /// A null targetOrId is not rejected here and matches every tween whose id is null, as it
        /// also does in Play below; DOTween returns 0 for a null targetOrId.
        /// </summary>
        internal static int Pause(object targetOrId)
        {
            return Each(t => t.active && t.playing && Matches(t, targetOrId), t => t.playing = false);
        }

        internal static int Play(object targetOrId)
        {
            return Each(t => t.active && !t.playing && !t.complete && Matches(t, targetOrId), t => t.playing = true);
        }

        // Does act on each tween that matches, in turn; returns how many.
        private static int Each(Func<Tween, bool> match, Action<Tween> act)
        {
            int n = 0;
            foreach (Tween t in TweenManager.Snapshot())
            {
                if (match(t))
                {
                    act(t);
                    n++;
                }
            }
            return n;
        }

        private static bool Matches(Tween t, object targetOrId)
        {
            return Equals(t.id, targetOrId) || (t.target != null && ReferenceEquals(t.target, targetOrId));
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// These setters don't check the tween first, so a null tween throws and a killed tween
        /// still takes the value; DOTween returns a null or inactive tween unchanged.
        /// </summary>
        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.started)
            {
                t.delay = delay;
                t.delayElapsed = 0f;
            }
            return t;
        }

        // -1 loops forever; 0 is taken as 1.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t.SetLoops(loops, t.loopType);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (!t.started)
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            t.useCurve = false;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.easeCurve = animCurve;
            t.useCurve = true;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (!t.started)
            {
                t.isRelative = isRelative;
            }
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.LoopDuration, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.AddCallback(s.LoopDuration, callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Pause, Restart and Kill here also act on a tween nested in a sequence, whereas DOTween
        /// refuses to control a nested tween directly and logs a warning instead.
        /// </summary>
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t.active)
            {
                t.playing = false;
            }
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            t.Restart(includeDelay, changeDelayTo);
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            t.Kill(complete);
        }
    }

    public static class ShortcutExtensions
    {
        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }

        private static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, v => target.position = Snap(v, snapping), endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOLocalMoveAxis(target, 0, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOLocalMoveAxis(target, 1, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOLocalMoveAxis(target, 2, endValue, duration, snapping);
        }

        private static Tweener DOLocalMoveAxis(Transform target, int axis, float endValue, float duration, bool snapping)
        {
            return DOAxis(target, () => target.localPosition, p => target.localPosition = p, axis, endValue, duration, snapping);
        }

        // The single-axis tweens leave the other axes to whatever else moves them.
        private static Tweener DOAxis(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, int axis, float endValue, float duration, bool snapping)
        {
            return DOTween.To(() => getter()[axis], v =>
            {
                Vector3 p = getter();
                p[axis] = Snap(v, snapping);
                setter(p);
            }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Rotation(() => target.localRotation, q => target.localRotation = q, endValue, duration, mode).SetTarget(target);
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.Register(new ValueTweener<Quaternion>(() => target.localRotation, q => target.localRotation = q,
                endValue, duration, Quaternion.SlerpUnclamped, (a, b) => a * b)).SetTarget(target);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.Register(new ValueTweener<Quaternion>(() => target.rotation, q => target.rotation = q,
                endValue, duration, Quaternion.SlerpUnclamped, (a, b) => a * b)).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOAxis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration, false);
        }

        // Goes through the waypoints from the transform's position at start; resolution and gizmo color only shape drawing.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathType and pathMode are ignored, so every path is made of straight segments;
            // DOTween also supports curved path types such as CatmullRom.
            return DOTween.Register(new PathTweener(target, path, duration)).SetTarget(target);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, c => target.color = c, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration).SetTarget(target);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.Pause(target);
        }

        public static int DOPause(this Material target)
        {
            return DOTween.Pause(target);
        }

        public static int DOPlay(this Component target)
        {
            return DOTween.Play(target);
        }

        public static int DOPlay(this Material target)
        {
            return DOTween.Play(target);
        }
    }
}
