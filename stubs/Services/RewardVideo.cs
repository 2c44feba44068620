// Stand-in for the phone's reward-video ad service: no video is ready until a test makes one ready; a played video closes one frame later, watched or not as the test said.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public static class RewardVideo
    {
        // The keys the game asked to play, in order (whether a video was ready or not).
        public static readonly List<string> Plays = new List<string>();

        // Each ready video, and whether it will be watched to the end.
        static readonly Queue<bool> sReady = new Queue<bool>();
        static readonly List<Action> sClosing = new List<Action>();

        static RewardVideo()
        {
            Player.Resetting += () =>
            {
                Plays.Clear();
                sReady.Clear();
                sClosing.Clear();
                Player.Ticked -= OnTicked;
            };
        }

        public static bool IsReady
        {
            get { return sReady.Count > 0; }
        }

        // Test-only: one more video is ready; when the game plays it, it is reported watched to
        // the end (or closed early when watchedToEnd is false).
        public static void MakeReady(bool watchedToEnd = true)
        {
            sReady.Enqueue(watchedToEnd);
            Debug.Log("[RewardVideo] a video is ready (watched to the end: " + watchedToEnd + ")");
        }

        // The game plays a video for key; onClosed(key, watched) follows one frame later. Without a
        // ready video nothing plays and nothing is reported.
        public static void Play(string key, Action<string, bool> onClosed)
        {
            Plays.Add(key);
            if (sReady.Count == 0)
            {
                Debug.Log("[RewardVideo] play " + key + ": no video ready");
                return;
            }
            bool watched = sReady.Dequeue();
            Debug.Log("[RewardVideo] playing " + key);
            sClosing.Add(() =>
            {
                Debug.Log("[RewardVideo] closed " + key + " (watched: " + watched + ")");
                onClosed(key, watched);
            });
            Player.Ticked -= OnTicked;
            Player.Ticked += OnTicked;
        }

        static void OnTicked(float deltaTime)
        {
            Action[] closing = sClosing.ToArray();
            sClosing.Clear();
            Player.Ticked -= OnTicked;
            foreach (Action close in closing)
            {
                close();
            }
        }
    }
}
