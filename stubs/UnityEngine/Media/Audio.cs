// Stand-in for UnityEngine's AudioSource and AudioClip: settings kept, nothing heard; a source plays until its clip's length has passed unless it loops.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }

    public class AudioClip : Object
    {
        public AudioClip()
        {
        }

        // Seconds; 1 unless the host sets it.
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour, IMediaTicking
    {
        bool mPlaying;
        float mDelay;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float time { get; set; }

        // True from Play (or once a PlayDelayed delay has passed) until the clip ends or Stop.
        public bool isPlaying
        {
            get { return mPlaying && mDelay <= 0f; }
        }

        // A copy made by Instantiate of a playing source joins the clock when it wakes.
        void Awake()
        {
            if (mPlaying)
            {
                MediaClock.Add(this);
            }
        }

        public void PlayDelayed(float delay)
        {
            if (clip == null)
            {
                return;
            }
            mPlaying = true;
            mDelay = Math.Max(0f, delay);
            time = 0f;
            MediaClock.Add(this);
        }

        public void Stop()
        {
            mPlaying = false;
            mDelay = 0f;
            time = 0f;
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
            if (mDelay > 0f)
            {
                mDelay -= deltaTime;
                if (mDelay > 0f)
                {
                    return true;
                }
                deltaTime = -mDelay;
                mDelay = 0f;
            }
            float length = clip != null ? clip.length : 0f;
            time += deltaTime;
            if (time >= length)
            {
                if (loop && length > 0f)
                {
                    time %= length;
                }
                else
                {
                    Stop();
                    return false;
                }
            }
            return true;
        }
    }
}
