// Stand-in for UnityEngine.Playables and UnityEngine.Timeline: a PlayableDirector that runs its asset's duration on the Player clock and honours its wrap mode, and the exposed-reference plumbing.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type);
            so.name = string.Empty;
            return so;
        }
    }

    // Unity's key for exposed references; nothing binds them here, so it holds nothing.
    public struct PropertyName
    {
    }

    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(PropertyName id, out bool idValid);
    }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;

        // What the table holds under exposedName, else defaultValue.
        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                bool valid;
                Object value = resolver.GetReferenceValue(exposedName, out valid);
                if (valid)
                {
                    return value as T;
                }
            }
            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum DirectorWrapMode
    {
        Hold = 0,
        Loop = 1,
        None = 2
    }

    // What a frame's callbacks are told; nothing here reads it.
    public struct FrameData
    {
    }

    public struct PlayableGraph
    {
        internal IExposedPropertyTable resolver;

        public IExposedPropertyTable GetResolver()
        {
            return resolver;
        }
    }

    public struct Playable
    {
        internal PlayableGraph graph;

        public PlayableGraph GetGraph()
        {
            return graph;
        }
    }

    // A timeline or other playable asset: only its length matters here (1 s unless the host sets it).
    public class PlayableAsset : ScriptableObject
    {
        double mDuration = 1.0;

        public PlayableAsset()
        {
        }

        /// <summary>
        /// Here duration can be set and is one second until it is; Unity's PlayableAsset.duration
        /// is read-only and, unless a subclass overrides it, infinite.
        /// </summary>
        public virtual double duration
        {
            get { return mDuration; }
            set { mDuration = value; }
        }
    }

    public class PlayableDirector : Behaviour, IExposedPropertyTable, IMediaTicking
    {
        bool mPlaying;
        bool mGraphStarted;

        PlayableAsset mAsset;

        // A new asset ends what was playing; Play starts it afresh.
        public PlayableAsset playableAsset
        {
            get { return mAsset; }
            set
            {
                if (value == mAsset)
                {
                    return;
                }
                UnityEngine.Timeline.BasicPlayableBehaviour old = Behaviour;
                if (old != null && mGraphStarted)
                {
                    old.OnGraphStop(Current());
                }
                mGraphStarted = false;
                mPlaying = false;
                time = 0.0;
                mAsset = value;
            }
        }
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.Hold;
        public double time { get; set; }

        public double duration
        {
            get { return playableAsset != null ? playableAsset.duration : 0.0; }
        }

        Playable Current()
        {
            Playable p = new Playable();
            p.graph.resolver = this;
            return p;
        }

        // An asset that is itself a playable behaviour is told of the director's play, pause and stop.
        UnityEngine.Timeline.BasicPlayableBehaviour Behaviour
        {
            get { return playableAsset as UnityEngine.Timeline.BasicPlayableBehaviour; }
        }

        public void Play()
        {
            if (playableAsset == null)
            {
                return;
            }
            if (mPlaying)
            {
                return;
            }
            time = 0.0;
            mPlaying = true;
            MediaClock.Add(this);
            UnityEngine.Timeline.BasicPlayableBehaviour behaviour = Behaviour;
            if (behaviour != null)
            {
                if (!mGraphStarted)
                {
                    mGraphStarted = true;
                    behaviour.OnGraphStart(Current());
                }
                behaviour.OnBehaviourPlay(Current(), new FrameData());
            }
        }

        public void Play(PlayableAsset asset)
        {
            playableAsset = asset;
            Play();
        }

        public void Play(PlayableAsset asset, DirectorWrapMode mode)
        {
            extrapolationMode = mode;
            Play(asset);
        }

        public void Stop()
        {
            if (!mPlaying)
            {
                return;
            }
            mPlaying = false;
            time = 0.0;
            UnityEngine.Timeline.BasicPlayableBehaviour behaviour = Behaviour;
            if (behaviour != null)
            {
                behaviour.OnBehaviourPause(Current(), new FrameData());
                if (mGraphStarted)
                {
                    mGraphStarted = false;
                    behaviour.OnGraphStop(Current());
                }
            }
        }

        // Nothing binds exposed references here, so each resolves to its default value.
        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            // Unity's director instead returns what SetReferenceValue stored under the id, a
            // method this stub lacks.
            idValid = false;
            return null;
        }

        bool IMediaTicking.Tick(float deltaTime)
        {
            if (!mPlaying)
            {
                return false;
            }
            if (!MediaClock.IsLive(this))
            {
                return true;
            }
            time += deltaTime;
            UnityEngine.Timeline.BasicPlayableBehaviour behaviour = Behaviour;
            if (behaviour != null)
            {
                behaviour.PrepareFrame(Current(), new FrameData());
                behaviour.ProcessFrame(Current(), new FrameData(), null);
            }
            double length = duration;
            if (time >= length)
            {
                switch (extrapolationMode)
                {
                    case DirectorWrapMode.Loop:
                        time = length > 0.0 ? time % length : 0.0;
                        break;
                    case DirectorWrapMode.Hold:
                        time = length;
                        break;
                    default:
                        Stop();
                        return false;
                }
            }
            return true;
        }
    }
}

namespace UnityEngine.Timeline
{
    // A playable that is its own asset; a director playing it calls these as Unity's graph would.
    public class BasicPlayableBehaviour : UnityEngine.Playables.PlayableAsset
    {
        public BasicPlayableBehaviour()
        {
        }

        public virtual void OnGraphStart(UnityEngine.Playables.Playable playable) { }
        public virtual void OnGraphStop(UnityEngine.Playables.Playable playable) { }
        public virtual void OnBehaviourPlay(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) { }
        public virtual void OnBehaviourPause(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) { }
        public virtual void PrepareFrame(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) { }
        public virtual void ProcessFrame(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info, object playerData) { }
    }
}
