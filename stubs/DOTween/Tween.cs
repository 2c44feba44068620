// Stand-in for DOTween's Tween, Tweener and Sequence: a working tween engine advanced by UnityEngine.Player.Ticked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    /// <summary>
    /// DOTween's RotateMode also has WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    /// <summary>
    /// DOTween's PathType also has CatmullRom and CubicBezier.
    /// </summary>
    public enum PathType
    {
        Linear
    }

    /// <summary>
    /// DOTween's PathMode also has Ignore, TopDown2D and Sidescroller2D.
    /// </summary>
    public enum PathMode
    {
        Full3D
    }

    public abstract class Tween
    {
        // Settings.
        internal object id;
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool useCurve;
        internal bool isRelative;
        internal TweenCallback onStart, onUpdate, onComplete;

        // State.
        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool complete;
        internal bool childDone;
        internal Sequence owner;
        internal float delayElapsed;
        internal float elapsed;

        internal abstract float LoopDuration { get; }
        internal abstract void Startup();
        internal abstract void RenderAt(float e);
        internal abstract void Rewind();

        // A tween whose target is a destroyed Unity object; a sequence, one holding such a tween.
        internal virtual bool TargetGone
        {
            get { return target is UnityEngine.Object o && o == null; }
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : LoopDuration * loops; }
        }

        // Time the tween takes inside a sequence: its delay plus all its loops.
        internal float Span
        {
            get { return delay + FullDuration; }
        }

        // Splits a time since start into a loop index and a position inside that loop.
        internal void Loop(float e, out int k, out float pos)
        {
            float d = LoopDuration;
            if (loops > 0 && e >= d * loops)
            {
                k = loops - 1;
                pos = d;
                return;
            }
            if (d <= 0f)
            {
                k = 0;
                pos = 0f;
                return;
            }
            k = (int)(e / d);
            pos = e - k * d;
        }

        internal float Eased(float t)
        {
            return useCurve ? Easing.Curve(easeCurve, t) : Easing.Evaluate(easeType, t);
        }

        internal void StartOnce()
        {
            if (started)
            {
                return;
            }
            started = true;
            Startup();
            Fire(onStart);
        }

        // One frame of a tween the engine drives itself (not nested in a sequence).
        internal void Advance(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                {
                    return;
                }
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            StartOnce();
            if (!active)
            {
                return;
            }
            float full = FullDuration;
            float e = Math.Min(elapsed + dt, full);
            RenderAt(e);
            Fire(onUpdate);
            if (active && e >= full)
            {
                Finish();
            }
        }

        /// <summary>
        /// Completion always kills the tween here, whereas DOTween kills a completed tween only
        /// when autoKill is set; autoKill is on by default, and SetAutoKill(false) can keep the
        /// tween alive.
        /// </summary>
        internal void Finish()
        {
            complete = true;
            playing = false;
            Fire(onComplete);
            if (active)
            {
                Kill(false);
            }
        }

        // Moves a nested tween to a local time of its parent sequence (0..Span).
        internal void GotoChild(float local)
        {
            float e = local - delay;
            if (e < 0f)
            {
                if (!started)
                {
                    return;
                }
                e = 0f;
            }
            StartOnce();
            float full = FullDuration;
            RenderAt(Math.Min(e, full));
            Fire(onUpdate);
            if (e >= full)
            {
                if (!childDone)
                {
                    childDone = true;
                    Fire(onComplete);
                }
            }
            else
            {
                childDone = false;
            }
        }

        internal void Complete()
        {
            if (!active || loops < 0)
            {
                return;
            }
            delayElapsed = delay;
            StartOnce();
            if (!active)
            {
                return;
            }
            RenderAt(FullDuration);
            Fire(onUpdate);
            if (active)
            {
                Finish();
            }
        }

        internal void Kill(bool complete)
        {
            if (!active)
            {
                return;
            }
            if (complete)
            {
                Complete();
            }
            KillSilently();
        }

        internal void KillSilently()
        {
            Deactivate();
            TweenManager.Remove(this);
        }

        internal virtual void Deactivate()
        {
            active = false;
            playing = false;
        }

        internal void Restart(bool includeDelay, float changeDelayTo)
        {
            if (!active)
            {
                return;
            }
            if (changeDelayTo >= 0f)
            {
                delay = changeDelayTo;
            }
            delayElapsed = includeDelay ? 0f : delay;
            if (started)
            {
                Rewind();
            }
            elapsed = 0f;
            complete = false;
            playing = true;
        }

        // Callbacks raising an exception are logged as warnings, as DOTween's safe mode does, and the tween goes on.
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning(e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal float duration;

        internal override float LoopDuration
        {
            get { return duration; }
        }

        // x is the eased fraction, plus the loop count for incremental loops.
        internal abstract void Apply(float x);

        internal override void RenderAt(float e)
        {
            elapsed = e;
            Loop(e, out int k, out float pos);
            float t = duration > 0f ? pos / duration : 1f;
            if (loopType == LoopType.Yoyo && k % 2 == 1)
            {
                t = 1f - t;
            }
            float u = Eased(t);
            Apply(loopType == LoopType.Incremental ? k + u : u);
        }

        internal override void Rewind()
        {
            childDone = false;
            if (started)
            {
                RenderAt(0f);
            }
        }
    }

    // A tweener over one value type: start is read from the getter when the tween starts.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private readonly Func<T, T, T> adjustEnd;
        private readonly T endValue;
        private T start, end;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> adjustEnd = null)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
            this.adjustEnd = adjustEnd;
        }

        internal override void Startup()
        {
            start = getter();
            end = isRelative ? add(start, endValue) : endValue;
            if (adjustEnd != null)
            {
                end = adjustEnd(start, end);
            }
        }

        internal override void Apply(float x)
        {
            setter(lerp(start, end, x));
        }
    }

    // Moves a transform's world position along straight segments at constant speed, from where it is at start.
    internal sealed class PathTweener : Tweener
    {
        private readonly Transform transform;
        private readonly Vector3[] waypoints;
        private Vector3[] points;
        private float[] lengths;

        internal PathTweener(Transform transform, Vector3[] waypoints, float duration)
        {
            this.transform = transform;
            this.waypoints = waypoints;
            this.duration = duration;
        }

        internal override void Startup()
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = transform.position;
            Array.Copy(waypoints, 0, points, 1, waypoints.Length);
            lengths = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
        }

        internal override void Apply(float x)
        {
            if (points.Length == 1)
            {
                transform.position = points[0];
                return;
            }
            float d = Math.Clamp(x, 0f, 1f) * lengths[lengths.Length - 1];
            int i = 1;
            while (i < points.Length - 1 && lengths[i] < d)
            {
                i++;
            }
            float seg = lengths[i] - lengths[i - 1];
            float f = seg > 0f ? (d - lengths[i - 1]) / seg : 1f;
            transform.position = Vector3.LerpUnclamped(points[i - 1], points[i], f);
        }
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            internal float time;
            internal Tween tween;
            internal TweenCallback callback;
        }

        private readonly List<Item> items = new List<Item>();
        private float duration;
        private float lastS = -1f;
        private bool rendered;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal override float LoopDuration
        {
            get { return duration; }
        }

        internal void Add(float time, Tween t)
        {
            if (t == null || t.owner != null)
            {
                return;
            }
            TweenManager.Remove(t);
            t.owner = this;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            items.Add(new Item { time = time, tween = t });
            duration = Math.Max(duration, time + t.Span);
        }

        internal void AddCallback(float time, TweenCallback callback)
        {
            items.Add(new Item { time = time, callback = callback });
            duration = Math.Max(duration, time);
        }

        internal void AddInterval(float interval)
        {
            duration += interval;
        }

        internal override bool TargetGone
        {
            get { return base.TargetGone || items.Exists(it => it.tween != null && it.tween.TargetGone); }
        }

        internal override void Startup()
        {
        }

        private float STime(int k, float pos)
        {
            if (duration <= 0f)
            {
                return 0f;
            }
            float t = pos / duration;
            if (loopType == LoopType.Yoyo && k % 2 == 1)
            {
                t = 1f - t;
            }
            return Eased(t) * duration;
        }

        internal override void RenderAt(float e)
        {
            Loop(elapsed, out int k0, out float p0);
            Loop(e, out int k1, out float p1);
            if (!rendered)
            {
                rendered = true;
                lastS = -1f;
            }
            if (k1 > k0)
            {
                RenderTo(STime(k0, duration));
                for (int k = k0 + 1; k <= k1 && active; k++)
                {
                    if (loopType != LoopType.Yoyo)
                    {
                        RewindChildren();
                        lastS = -1f;
                    }
                    RenderTo(STime(k, k == k1 ? p1 : duration));
                }
            }
            else
            {
                RenderTo(STime(k1, p1));
            }
            elapsed = e;
        }

        private void RenderTo(float s)
        {
            float prev = lastS;
            lastS = s;
            if (s >= prev)
            {
                for (int i = 0; i < items.Count && active; i++)
                {
                    Item it = items[i];
                    if (it.tween == null)
                    {
                        if (prev < it.time && it.time <= s)
                        {
                            Fire(it.callback);
                        }
                        continue;
                    }
                    float span = it.tween.Span;
                    if (it.time + span < prev || it.time > s)
                    {
                        continue;
                    }
                    it.tween.GotoChild(Math.Clamp(s - it.time, 0f, span));
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && active; i--)
                {
                    Item it = items[i];
                    if (it.tween == null)
                    {
                        continue;
                    }
                    float span = it.tween.Span;
                    if (it.time > prev || it.time + span < s)
                    {
                        continue;
                    }
                    it.tween.GotoChild(Math.Clamp(s - it.time, 0f, span));
                }
            }
        }

        private void RewindChildren()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].tween != null)
                {
                    items[i].tween.Rewind();
                }
            }
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (Item it in items)
            {
                if (it.tween != null)
                {
                    it.tween.Deactivate();
                }
            }
        }

        internal override void Rewind()
        {
            childDone = false;
            RewindChildren();
            elapsed = 0f;
            rendered = false;
            lastS = -1f;
        }
    }

    // Holds the tweens that run by themselves and advances them each frame.
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Player.Ticked += Tick;
                Player.Resetting += Reset;
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static List<Tween> Snapshot()
        {
            return new List<Tween>(tweens);
        }

        /// <summary>
        /// dt is used exactly as Player.Ticked gives it, with no global or per-tween timeScale
        /// applied as DOTween would apply them.
        /// </summary>
        private static void Tick(float dt)
        {
            foreach (Tween t in Snapshot())
            {
                if (!t.active || t.owner != null)
                {
                    continue;
                }
                if (t.TargetGone)
                {
                    t.KillSilently();
                    continue;
                }
                if (!t.playing)
                {
                    continue;
                }
                try
                {
                    t.Advance(dt);
                }
                catch (Exception e)
                {
                    // Safe mode: a getter or setter that fails (its object is gone) ends the tween.
                    Debug.LogWarning("DOTween: tween killed after an error: " + e.Message);
                    t.KillSilently();
                }
            }
        }

        private static void Reset()
        {
            foreach (Tween t in tweens)
            {
                t.Deactivate();
            }
            tweens.Clear();
            Player.Ticked -= Tick;
            Player.Resetting -= Reset;
            hooked = false;
        }
    }

    // Unclamped interpolation, so overshooting eases (Back, Elastic) go past the end values.
    internal static class Lerps
    {
        internal static float F(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Vector2 V2(Vector2 a, Vector2 b, float t)
        {
            return new Vector2(F(a.x, b.x, t), F(a.y, b.y, t));
        }

        internal static Color C(Color a, Color b, float t)
        {
            return new Color(F(a.r, b.r, t), F(a.g, b.g, t), F(a.b, b.b, t), F(a.a, b.a, t));
        }

        // Shortest way per axis: each end angle is moved within 180 degrees of the start angle.
        internal static Vector3 ShortestEuler(Vector3 start, Vector3 end)
        {
            return new Vector3(start.x + Wrap(end.x - start.x), start.y + Wrap(end.y - start.y), start.z + Wrap(end.z - start.z));
        }

        private static float Wrap(float d)
        {
            d %= 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
