// Stand-in for UnityEngine's Input, Touch, Gyroscope and Screen: mouse and keys as the host sets them; no touches, a still gyroscope and a fixed 1334x750 landscape screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97,
        P = 112,
        S = 115
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        Landscape = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Gyroscope
    {
        public Quaternion attitude { get; } = Quaternion.identity;
    }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool mouseHeld;
        internal static bool mouseDown;
        internal static bool mouseUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysToRelease = new HashSet<KeyCode>();
        private static readonly Gyroscope gyroscope = new Gyroscope();

        // The host gives no touches.
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static Vector3 mousePosition { get { return mouse; } }

        // Only the left button (0) is driven by the host.
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static Gyroscope gyro { get { return gyroscope; } }

        internal static void Clear()
        {
            mouse = Vector3.zero;
            mouseHeld = mouseDown = mouseUp = false;
            keysDown.Clear();
            keysUp.Clear();
            keysToRelease.Clear();
        }

        // Down/up flags last one frame; a pressed key is released (up) on the next frame.
        internal static void EndFrame()
        {
            mouseDown = false;
            mouseUp = false;
            keysDown.Clear();
            keysUp.Clear();
            foreach (KeyCode key in keysToRelease)
            {
                keysUp.Add(key);
            }
            keysToRelease.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 1334; } }
        public static int height { get { return 750; } }
        /// <summary>
        /// Fixed to LandscapeLeft with no setter, while Unity's Screen.orientation can also be set
        /// by scripts.
        /// </summary>
        public static ScreenOrientation orientation { get { return ScreenOrientation.LandscapeLeft; } }
    }
}
