// The maker's 2D sound player: background music, effects played once or looped (each with an id, ending after its clip), pause, stop, and the Mute flag kept in PlayerPrefs across runs.
using System.Collections.Generic;
using UnityEngine;

public static class WJSound2D
{
    public class PlayingEffectInfo
    {
        public int Id { get; internal set; }
        public AudioClip Clip { get; internal set; }
        public bool Loop { get; internal set; }
        public float Volume { get; internal set; }
        // Seconds left before it starts, then seconds played.
        public float Delay { get; internal set; }
        public float Elapsed { get; internal set; }
        public bool Paused { get; internal set; }
    }

    const string MuteKey = "WJSound2D_Mute";

    static readonly List<PlayingEffectInfo> sEffects = new List<PlayingEffectInfo>();
    static int sNextId;

    // Silences sound: muting stops the effects playing and no effect plays while muted; the
    // music's name is kept.
    public static bool Mute
    {
        get { return PlayerPrefs.GetInt(MuteKey, 0) == 1; }
        set
        {
            PlayerPrefs.SetInt(MuteKey, value ? 1 : 0);
            PlayerPrefs.Save();
            if (value)
            {
                sEffects.Clear();
            }
        }
    }

    // The Resources path of the music playing, looped.
    public static string BackgroundMusic { get; private set; }

    public static void PlayBackgroundMusic(string name, float volume)
    {
        BackgroundMusic = name;
    }

    // Returns the effect's id, or -1 without a clip or while muted.
    public static int PlayEffect(AudioClip clip, bool loop = false, float volume = 1f, float delay = 0f)
    {
        if (clip == null || Mute)
        {
            return -1;
        }
        PlayingEffectInfo info = new PlayingEffectInfo();
        info.Id = ++sNextId;
        info.Clip = clip;
        info.Loop = loop;
        info.Volume = volume;
        info.Delay = Mathf.Max(0f, delay);
        sEffects.Add(info);
        Player.Ticked -= OnTicked;
        Player.Ticked += OnTicked;
        return info.Id;
    }

    public static void PlayEffectOneShot(AudioClip clip, float volume = 1f)
    {
        PlayEffect(clip, false, volume, 0f);
    }

    public static PlayingEffectInfo FindEffect(int id)
    {
        return sEffects.Find(e => e.Id == id);
    }

    // Playing or waiting for its delay, and not paused.
    public static bool IsPlaying(int id)
    {
        PlayingEffectInfo info = FindEffect(id);
        return info != null && !info.Paused;
    }

    public static void PauseEffect(int id)
    {
        PlayingEffectInfo info = FindEffect(id);
        if (info != null)
        {
            info.Paused = true;
        }
    }

    public static void ResumeEffect(int id)
    {
        PlayingEffectInfo info = FindEffect(id);
        if (info != null)
        {
            info.Paused = false;
        }
    }

    public static void StopEffect(int id)
    {
        sEffects.RemoveAll(e => e.Id == id);
    }

    public static void StopAllEffect()
    {
        sEffects.Clear();
    }

    public static void StopAllEffectExcept(int id)
    {
        sEffects.RemoveAll(e => e.Id != id);
    }

    static void OnTicked(float deltaTime)
    {
        foreach (PlayingEffectInfo info in sEffects.ToArray())
        {
            if (info.Paused)
            {
                continue;
            }
            if (info.Delay > 0f)
            {
                float used = Mathf.Min(info.Delay, deltaTime);
                info.Delay -= used;
                info.Elapsed += deltaTime - used;
            }
            else
            {
                info.Elapsed += deltaTime;
            }
            if (info.Loop)
            {
                if (info.Clip.length > 0f)
                {
                    info.Elapsed %= info.Clip.length;
                }
            }
            else if (info.Delay <= 0f && info.Elapsed >= info.Clip.length)
            {
                sEffects.Remove(info);
            }
        }
        if (sEffects.Count == 0)
        {
            Player.Ticked -= OnTicked;
        }
    }
}
