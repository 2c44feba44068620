// Stand-in for UnityEngine's Input, Touch, Gyroscope and Screen: touches, mouse, keys and screen size as the host sets them.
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
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static Vector3 mouse;
        internal static bool mouseHeld;
        internal static bool mouseDown;
        internal static bool mouseUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysToRelease = new HashSet<KeyCode>();
        private static readonly Gyroscope gyroscope = new Gyroscope();

        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchList.Length)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return touchList[index];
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
            touchList = new Touch[0];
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
        internal static int screenWidth = 1334;
        internal static int screenHeight = 750;
        internal static ScreenOrientation screenOrientation = ScreenOrientation.LandscapeLeft;

        public static int width { get { return screenWidth; } }
        public static int height { get { return screenHeight; } }

        public static ScreenOrientation orientation
        {
            get { return screenOrientation; }
            set { screenOrientation = value; }
        }
    }
}
