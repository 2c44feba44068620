// Stand-in for UnityEngine's Animator and legacy Animation: parameters, layer weights and the state or clip played last, with time advancing; a state's clip (set on the controller by the host) gives its length and sends its events; a legacy clip that does not loop stops after its length.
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

    // A call made by name to the animated GameObject when a clip's time passes `time`.
    public class AnimationEvent
    {
        public AnimationEvent()
        {
        }

        public float time { get; set; }
        public string functionName { get; set; }
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> mEvents = new List<AnimationEvent>();

        public AnimationClip()
        {
        }

        // Seconds; 1 unless the host sets it.
        public float length { get; set; } = 1f;

        // Kept in time order (events at the same time in the order added).
        public void AddEvent(AnimationEvent evt)
        {
            int i = mEvents.Count;
            while (i > 0 && mEvents[i - 1].time > evt.time)
            {
                i--;
            }
            mEvents.Insert(i, evt);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly List<(string state, AnimationClip clip, string parameter, float value, int layer)> mStates =
            new List<(string, AnimationClip, string, float, int)>();

        public RuntimeAnimatorController()
        {
        }

        // Host side: a state playing `clip`, entered by name (Play/CrossFade) or, if `parameter` is
        // given, when that parameter is set to `value` (an int as itself, a bool as 1 or 0), which
        // then moves the state's `layer`.
        public void AddState(string state, AnimationClip clip, string parameter = null, float value = 0f, int layer = 0)
        {
            mStates.Add((state, clip, parameter, value, layer));
        }

        // Host side: the state an Animator starts in when given this controller (none if null).
        public string defaultState { get; set; }

        internal AnimationClip ClipOf(string state)
        {
            int i = mStates.FindIndex(s => s.state == state);
            return i >= 0 ? mStates[i].clip : null;
        }

        internal (string state, int layer) StateFor(string parameter, float value)
        {
            int i = mStates.FindIndex(s => s.parameter == parameter && s.value == value);
            return i >= 0 ? (mStates[i].state, mStates[i].layer) : (null, 0);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string mName;
        internal float mLength;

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
    }

    // No state machine: the state is the one played last on the layer, or the one the controller
    // maps the parameter's new value to on that state's layer, or (on layer 0) starts in; its clip's
    // events go to this GameObject once each as its time passes them.
    public class Animator : Behaviour, IMediaTicking
    {
        const float StateLength = 1f;

        class Data
        {
            internal Dictionary<string, int> ints = new Dictionary<string, int>();
            internal Dictionary<int, float> weights = new Dictionary<int, float>();
            internal List<string> layers = new List<string> { "Base Layer" };
            internal Dictionary<int, string> states = new Dictionary<int, string>();
            internal Dictionary<int, float> times = new Dictionary<int, float>();
            internal Dictionary<int, AnimationClip> clips = new Dictionary<int, AnimationClip>();
            internal Dictionary<int, int> fired = new Dictionary<int, int>();
        }

        Data mData = new Data();

        RuntimeAnimatorController mController;

        // As in Unity, a new controller starts layer 0 in its default state.
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return mController; }
            set
            {
                mController = value;
                if (value != null && value.defaultState != null)
                {
                    Enter(0, value.defaultState, 0f);
                }
            }
        }
        public float speed { get; set; } = 1f;

        public void SetFloat(string name, float value) { Drive(name, value); }
        public void SetInteger(string name, int value) { mData.ints[name] = value; Drive(name, value); }
        public int GetInteger(string name) { int v; return mData.ints.TryGetValue(name, out v) ? v : 0; }
        public void SetBool(string name, bool value) { Drive(name, value ? 1f : 0f); }

        // Layers are known by name only: a new name gets the next index ("Base Layer" is 0).
        public int GetLayerIndex(string layerName)
        {
            List<string> layers = mData.layers;
            int i = layers.IndexOf(layerName);
            if (i < 0)
            {
                layers.Add(layerName);
                i = layers.Count - 1;
            }
            return i;
        }

        public void SetLayerWeight(int layerIndex, float weight) { mData.weights[layerIndex] = weight; }

        public float GetLayerWeight(int layerIndex)
        {
            float w;
            if (mData.weights.TryGetValue(layerIndex, out w))
            {
                return w;
            }
            return layerIndex == 0 ? 1f : 0f;
        }

        public void Play(string stateName)
        {
            Enter(0, stateName, 0f);
        }

        // A parameter value the controller maps to a state moves that state's layer there, unless it is there already.
        void Drive(string name, float value)
        {
            var (state, layer) = runtimeAnimatorController != null ? runtimeAnimatorController.StateFor(name, value) : (null, 0);
            string current;
            if (state != null && !(mData.states.TryGetValue(layer, out current) && current == state))
            {
                Enter(layer, state, 0f);
            }
        }

        void Enter(int layer, string stateName, float normalizedTime)
        {
            Data d = mData;
            AnimationClip clip = runtimeAnimatorController != null ? runtimeAnimatorController.ClipOf(stateName) : null;
            d.states[layer] = stateName;
            d.clips[layer] = clip;
            d.times[layer] = normalizedTime * LengthOf(clip);
            // Events before the start time are skipped.
            d.fired[layer] = clip != null ? clip.mEvents.FindAll(e => e.time < d.times[layer]).Count : 0;
            MediaClock.Add(this);
        }

        static float LengthOf(AnimationClip clip)
        {
            return clip != null ? clip.length : StateLength;
        }

        // No blending: the new state starts at once.
        public void CrossFade(string stateName, float transitionDuration)
        {
            Play(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Data d = mData;
            AnimatorStateInfo info = new AnimatorStateInfo();
            string state;
            if (d.states.TryGetValue(layerIndex, out state))
            {
                AnimationClip clip;
                d.clips.TryGetValue(layerIndex, out clip);
                info.mName = state;
                info.mLength = LengthOf(clip);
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
                Data d = mData;
                foreach (int layer in new List<int>(d.times.Keys))
                {
                    d.times[layer] += deltaTime * speed;
                    SendEvents(layer);
                }
            }
            return true;
        }

        // Sends, in order, the events of the layer's clip whose time has passed, stopping if a
        // receiver moves the layer to another state.
        void SendEvents(int layer)
        {
            AnimationClip clip;
            if (!mData.clips.TryGetValue(layer, out clip) || clip == null)
            {
                return;
            }
            while (MediaClock.IsLive(this))
            {
                Data d = mData;
                int i = d.fired[layer];
                if (d.clips[layer] != clip || i >= clip.mEvents.Count || clip.mEvents[i].time > d.times[layer])
                {
                    return;
                }
                d.fired[layer] = i + 1;
                AnimationEvent e = clip.mEvents[i];
                if (!gameObject.TrySendMessage(e.functionName, null))
                {
                    Debug.LogError("'" + gameObject.name + "' AnimationEvent '" + e.functionName + "' on animation '" + clip.name
                        + "' has no receiver! Are you missing a component?");
                }
            }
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

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }
    }

    public class Animation : Behaviour, IMediaTicking
    {
        List<AnimationState> mStates = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        // A copy made by Instantiate of a playing Animation joins the clock when it wakes.
        void Awake()
        {
            if (mStates.Exists(s => s.playing))
            {
                MediaClock.Add(this);
            }
        }

        public AnimationState this[string name]
        {
            get { return mStates.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                return;
            }
            List<AnimationState> states = mStates;
            states.RemoveAll(s => s.name == newName);
            AnimationState state = new AnimationState();
            state.name = newName;
            state.clip = clip;
            states.Add(state);
        }

        public bool isPlaying
        {
            get { return mStates.Exists(s => s.playing); }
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
            AnimationState state = mStates.Find(s => s.clip == clip) ?? this[clip.name];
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
            foreach (AnimationState s in mStates)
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
            foreach (AnimationState s in mStates)
            {
                s.playing = false;
                s.time = 0f;
            }
        }

        bool IMediaTicking.Tick(float deltaTime)
        {
            bool any = false;
            bool live = MediaClock.IsLive(this);
            foreach (AnimationState s in mStates)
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
                WrapMode mode = s.wrapMode;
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
