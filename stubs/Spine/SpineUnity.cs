// Stand-in for spine-unity: the skeleton data asset and the skeleton components, whose animation state runs on UnityEngine.Player.Ticked.
using System;
using System.Runtime.CompilerServices;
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

    // The live skeleton and animation state of one component. Kept outside the component's fields
    // so that a copy made by Instantiate builds its own, as Unity rebuilds them on Awake.
    internal sealed class SpineRuntime
    {
        private static readonly ConditionalWeakTable<MonoBehaviour, SpineRuntime> table = new ConditionalWeakTable<MonoBehaviour, SpineRuntime>();

        internal Skeleton skeleton;
        internal AnimationState state;
        private Action<float> tick;

        internal static SpineRuntime Get(MonoBehaviour owner, SkeletonDataAsset asset, Action<SpineRuntime> onCreate)
        {
            SpineRuntime rt;
            if (table.TryGetValue(owner, out rt))
            {
                return rt;
            }
            rt = new SpineRuntime();
            SkeletonData data = asset != null ? asset.GetSkeletonData(false) : new SkeletonData();
            rt.skeleton = new Skeleton(data);
            rt.state = new AnimationState(data);
            SpineRuntime self = rt;
            rt.tick = dt =>
            {
                if (owner == null)
                {
                    Player.Ticked -= self.tick;
                    return;
                }
                if (owner.enabled && owner.gameObject.activeInHierarchy)
                {
                    self.state.Update(dt);
                }
            };
            table.Add(owner, rt);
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

        internal virtual void OnRuntimeCreated(SpineRuntime rt)
        {
        }

        internal SpineRuntime Runtime
        {
            get { return SpineRuntime.Get(this, skeletonDataAsset, OnRuntimeCreated); }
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

        internal SpineRuntime Runtime
        {
            get { return SpineRuntime.Get(this, skeletonDataAsset, null); }
        }

        public AnimationState AnimationState
        {
            get { return Runtime.state; }
        }
    }
}
