// Stand-in for spine-unity: the skeleton data asset and the skeleton components, whose animation state runs on UnityEngine.Player.Ticked.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        private SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null)
            {
                skeletonData = new SkeletonData();
            }
            return skeletonData;
        }
    }

    // The live skeleton and animation state of one component. Held in a field of the component that
    // Instantiate does not copy (this type is not serializable), so a copy builds its own, as Unity
    // rebuilds them on Awake.
    internal sealed class SpineRuntime
    {
        internal Skeleton skeleton;
        internal AnimationState state;
        private Action<float> tick;

        // Returns runtime, building it first if the component has none yet.
        internal static SpineRuntime Get(ref SpineRuntime runtime, MonoBehaviour owner, SkeletonDataAsset asset, Action<SpineRuntime> onCreate)
        {
            if (runtime != null)
            {
                return runtime;
            }
            SpineRuntime rt = new SpineRuntime();
            SkeletonData data = asset != null ? asset.GetSkeletonData(false) : new SkeletonData();
            rt.skeleton = new Skeleton(data);
            rt.state = new AnimationState(data);
            rt.tick = dt =>
            {
                if (owner == null)
                {
                    Player.Ticked -= rt.tick;
                    return;
                }
                if (owner.enabled && owner.gameObject.activeInHierarchy)
                {
                    rt.state.Update(dt);
                }
            };
            runtime = rt;
            Player.Ticked += rt.tick;
            if (onCreate != null)
            {
                onCreate(rt);
            }
            return rt;
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        private SpineRuntime runtime;

        internal virtual void OnRuntimeCreated(SpineRuntime rt)
        {
        }

        internal SpineRuntime Runtime
        {
            get { return SpineRuntime.Get(ref runtime, this, skeletonDataAsset, OnRuntimeCreated); }
        }

        public Skeleton Skeleton
        {
            get { return Runtime.skeleton; }
        }

        public Skeleton skeleton
        {
            get { return Runtime.skeleton; }
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public bool loop;

        // The animation set in the inspector; it starts when the component is first used.
        [SerializeField]
        private string _animationName;

        internal override void OnRuntimeCreated(SpineRuntime rt)
        {
            if (!string.IsNullOrEmpty(_animationName))
            {
                rt.state.SetAnimation(0, _animationName, loop);
            }
        }

        public AnimationState AnimationState
        {
            get { return Runtime.state; }
        }

        // Setting the name that is already playing with the same loop flag changes nothing; an
        // empty name clears track 0.
        public string AnimationName
        {
            get
            {
                TrackEntry entry = Runtime.state.GetCurrent(0);
                return entry != null ? entry.animation.name : null;
            }
            set
            {
                AnimationState state = Runtime.state;
                TrackEntry entry = state.GetCurrent(0);
                if (entry != null && entry.animation.name == value && entry.loop == loop)
                {
                    return;
                }
                _animationName = value;
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        private SpineRuntime runtime;

        internal SpineRuntime Runtime
        {
            get { return SpineRuntime.Get(ref runtime, this, skeletonDataAsset, null); }
        }

        public AnimationState AnimationState
        {
            get { return Runtime.state; }
        }
    }
}
