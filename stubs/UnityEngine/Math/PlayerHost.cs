// Stand-in host controls for the engine's frame driver (the other part of UnityEngine.Player): screen, input, paths, prefs and permissions as the host sets them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Player
    {
        private static string dataPath;
        private static string streamingAssetsPath;

        // Runs with Player's static initialisation, so before Resetting is first raised.
        private static readonly bool hostStateHooked = HookHostState();

        private static bool HookHostState()
        {
            Resetting += ClearHostState;
            return true;
        }

        // A new app: no input held, prefs read again from the file on next use, nothing playing,
        // no rigidbody moved, no active render texture.
        private static void ClearHostState()
        {
            Input.Clear();
            GUI.pressed.Clear();
            PlayerPrefs.Unload();
            MediaClock.Clear();
            Rigidbody.StopTicking();
            RenderTexture.active = null;
        }

        // Moves the mouse and sets the left button; a change of the button raises its down or up
        // flag for the next frame.
        public static void SetMouse(Vector2 position, bool down)
        {
            Input.mouse = new Vector3(position.x, position.y, 0f);
            if (down && !Input.mouseHeld)
            {
                Input.mouseDown = true;
            }
            if (!down && Input.mouseHeld)
            {
                Input.mouseUp = true;
            }
            Input.mouseHeld = down;
        }

        // Key down on the next frame, key up on the frame after.
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
            Input.keysToRelease.Add(key);
        }

        // The next GUI.Button drawn with this label returns true, once.
        public static void PressGuiButton(string text)
        {
            GUI.pressed.Add(text ?? string.Empty);
        }

        // Application.persistentDataPath: a fresh folder under the system temp dir unless set.
        public static string DataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Path.GetTempPath(), "player-data-" + Guid.NewGuid().ToString("N"));
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set
            {
                dataPath = value;
                PlayerPrefs.Unload();
            }
        }

        // Application.streamingAssetsPath: DataPath + "/StreamingAssets" unless set.
        public static string StreamingAssetsPath
        {
            get { return streamingAssetsPath ?? DataPath + "/StreamingAssets"; }
            set { streamingAssetsPath = value; }
        }

        internal static void WriteLog(string line)
        {
            Console.WriteLine(line);
            Action<string> log = Log;
            if (log != null)
            {
                log(line);
            }
        }
    }
}
