// Stand-in for UnityEngine's Animator and legacy Animation: parameters, layer weights and the state or clip played last, with time advancing; a legacy clip that does not loop stops after its length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        public AnimationClip()
        {
        }

        // Seconds; 1 unless the host sets it.
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController()
        {
        }
    }

    public struct AnimatorStateInfo
    {
        internal string mName;
        internal float mLength;
        internal float mNormalizedTime;
        internal float mSpeed;

        // Matches the state's name, or a "Layer.State" path ending in it.
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(mName) || name == null)
            {
                return false;
            }
            return name == mName || name.EndsWith("." + mName, StringComparison.Ordinal);
        }

        public float length { get { return mLength; } }
        public float normalizedTime { get { return mNormalizedTime; } }
        public float speed { get { return mSpeed; } }
    }

    // No state machine: the state is the one played last on the layer; parameters are only kept.
    public class Animator : Behaviour, IMediaTicking
    {
        const float StateLength = 1f;

        class Data
        {
            internal Dictionary<string, float> floats = new Dictionary<string, float>();
            internal Dictionary<string, int> ints = new Dictionary<string, int>();
            internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
            internal Dictionary<int, float> weights = new Dictionary<int, float>();
            internal List<string> layers = new List<string> { "Base Layer" };
            internal Dictionary<int, string> states = new Dictionary<int, string>();
            internal Dictionary<int, float> times = new Dictionary<int, float>();

            internal Data Copy()
            {
                Data d = new Data();
                d.floats = new Dictionary<string, float>(floats);
                d.ints = new Dictionary<string, int>(ints);
                d.bools = new Dictionary<string, bool>(bools);
                d.weights = new Dictionary<int, float>(weights);
                d.layers = new List<string>(layers);
                d.states = new Dictionary<int, string>(states);
                d.times = new Dictionary<int, float>(times);
                return d;
            }
        }

        Data mData = new Data();
        Animator mDataOwner;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        // This animator's own tables (a memberwise copy made by Instantiate gets its own).
        Data D
        {
            get
            {
                if (!ReferenceEquals(mDataOwner, this))
                {
                    mData = mData.Copy();
                    mDataOwner = this;
                }
                if (mData.states.Count > 0)
                {
                    MediaClock.Add(this);
                }
                return mData;
            }
        }

        public void SetFloat(string name, float value) { D.floats[name] = value; }
        public float GetFloat(string name) { float v; return D.floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { D.ints[name] = value; }
        public int GetInteger(string name) { int v; return D.ints.TryGetValue(name, out v) ? v : 0; }
        public void SetBool(string name, bool value) { D.bools[name] = value; }
        public bool GetBool(string name) { bool v; return D.bools.TryGetValue(name, out v) && v; }
        public void SetTrigger(string name) { D.bools[name] = true; }
        public void ResetTrigger(string name) { D.bools[name] = false; }

        // Layers are known by name only: a new name gets the next index ("Base Layer" is 0).
        public int GetLayerIndex(string layerName)
        {
            List<string> layers = D.layers;
            int i = layers.IndexOf(layerName);
            if (i < 0)
            {
                layers.Add(layerName);
                i = layers.Count - 1;
            }
            return i;
        }

        public string GetLayerName(int layerIndex)
        {
            List<string> layers = D.layers;
            return layerIndex >= 0 && layerIndex < layers.Count ? layers[layerIndex] : null;
        }

        public void SetLayerWeight(int layerIndex, float weight) { D.weights[layerIndex] = weight; }

        public float GetLayerWeight(int layerIndex)
        {
            float w;
            if (D.weights.TryGetValue(layerIndex, out w))
            {
                return w;
            }
            return layerIndex == 0 ? 1f : 0f;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            int l = Math.Max(0, layer);
            Data d = D;
            d.states[l] = stateName;
            d.times[l] = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * StateLength;
            MediaClock.Add(this);
        }

        // No blending: the new state starts at once.
        public void CrossFade(string stateName, float transitionDuration)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
            Play(stateName, layer, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Data d = D;
            AnimatorStateInfo info = new AnimatorStateInfo();
            string state;
            if (d.states.TryGetValue(layerIndex, out state))
            {
                info.mName = state;
                info.mLength = StateLength;
                info.mNormalizedTime = d.times[layerIndex] / StateLength;
                info.mSpeed = speed;
            }
            return info;
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        bool IMediaTicking.Tick(float deltaTime)
        {
            if (MediaClock.IsLive(this))
            {
                Data d = D;
                foreach (int layer in new List<int>(d.times.Keys))
                {
                    d.times[layer] += deltaTime * speed;
                }
            }
            return true;
        }
    }

    // One clip's playback inside a legacy Animation.
    public class AnimationState : TrackedReference
    {
        internal bool playing;

        public AnimationState()
        {
        }

        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool enabled { get { return playing; } set { playing = value; } }
        public float weight { get; set; } = 1f;

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal AnimationState Copy()
        {
            AnimationState s = (AnimationState)MemberwiseClone();
            return s;
        }
    }

    public class Animation : Behaviour, IMediaTicking
    {
        List<AnimationState> mStates = new List<AnimationState>();
        Animation mStatesOwner;

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;

        // This component's own states (a memberwise copy made by Instantiate gets copies).
        List<AnimationState> States
        {
            get
            {
                if (!ReferenceEquals(mStatesOwner, this))
                {
                    List<AnimationState> copies = new List<AnimationState>();
                    foreach (AnimationState s in mStates)
                    {
                        copies.Add(s.Copy());
                    }
                    mStates = copies;
                    mStatesOwner = this;
                }
                foreach (AnimationState s in mStates)
                {
                    if (s.playing)
                    {
                        MediaClock.Add(this);
                        break;
                    }
                }
                return mStates;
            }
        }

        public AnimationState this[string name]
        {
            get { return States.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                return;
            }
            List<AnimationState> states = States;
            states.RemoveAll(s => s.name == newName);
            AnimationState state = new AnimationState();
            state.name = newName;
            state.clip = clip;
            states.Add(state);
        }

        public bool isPlaying
        {
            get { return States.Exists(s => s.playing); }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.playing;
        }

        // Plays the default clip (added under its own name if no state holds it yet).
        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            AnimationState state = States.Find(s => s.clip == clip) ?? this[clip.name];
            if (state == null)
            {
                AddClip(clip, clip.name);
                state = this[clip.name];
            }
            return Play(state.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            StopOthers(state);
            state.time = 0f;
            state.playing = true;
            MediaClock.Add(this);
            return true;
        }

        // No blending: the state takes over at once (continuing if it was already playing).
        public void CrossFade(string animation)
        {
            CrossFade(animation, 0.3f);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return;
            }
            StopOthers(state);
            if (!state.playing)
            {
                state.time = 0f;
                state.playing = true;
            }
            MediaClock.Add(this);
        }

        void StopOthers(AnimationState keep)
        {
            foreach (AnimationState s in States)
            {
                if (s != keep && s.playing)
                {
                    s.playing = false;
                    s.time = 0f;
                }
            }
        }

        public void Stop()
        {
            foreach (AnimationState s in States)
            {
                s.playing = false;
                s.time = 0f;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
            {
                s.playing = false;
                s.time = 0f;
            }
        }

        WrapMode ModeOf(AnimationState s)
        {
            if (s.wrapMode != WrapMode.Default)
            {
                return s.wrapMode;
            }
            if (wrapMode != WrapMode.Default)
            {
                return wrapMode;
            }
            return s.clip != null ? s.clip.wrapMode : WrapMode.Default;
        }

        bool IMediaTicking.Tick(float deltaTime)
        {
            bool any = false;
            bool live = MediaClock.IsLive(this);
            foreach (AnimationState s in States)
            {
                if (!s.playing)
                {
                    continue;
                }
                any = true;
                if (!live)
                {
                    continue;
                }
                s.time += deltaTime * s.speed;
                WrapMode mode = ModeOf(s);
                // Once/Default stop and rewind at the end; Loop, PingPong and ClampForever go on,
                // their time running past the length as Unity's does.
                if ((mode == WrapMode.Once || mode == WrapMode.Default) && s.time >= s.length)
                {
                    s.playing = false;
                    s.time = 0f;
                }
            }
            return any;
        }
    }
}
