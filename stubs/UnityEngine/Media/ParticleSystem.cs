// Stand-in for UnityEngine's ParticleSystem: play state and emission settings; a played system stops after its duration.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component, IMediaTicking
    {
        bool mPlaying;

        public float duration { get; set; } = 1f;
        public float time { get; set; }
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;

        public bool isPlaying
        {
            get { return mPlaying; }
        }

        public bool isStopped
        {
            get { return !mPlaying; }
        }

        // A copy made by Instantiate of a playing system joins the clock when it wakes.
        void Awake()
        {
            if (mPlaying)
            {
                MediaClock.Add(this);
            }
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
        }

        // Play and Stop take in the systems below this one too, as Unity's do by default.
        public void Play()
        {
            foreach (ParticleSystem ps in Systems(true))
            {
                if (!ps.mPlaying)
                {
                    ps.time = 0f;
                }
                ps.mPlaying = true;
                MediaClock.Add(ps);
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in Systems(true))
            {
                ps.mPlaying = false;
                ps.time = 0f;
            }
        }

        // Alive while it plays (its particles are taken to vanish when it stops).
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.mPlaying)
                {
                    return true;
                }
            }
            return false;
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
            if (time >= duration)
            {
                mPlaying = false;
                time = 0f;
                return false;
            }
            return true;
        }
    }
}
