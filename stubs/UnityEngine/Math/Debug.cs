// Stand-in for UnityEngine's Debug and Gizmos: log lines go to the console and to Player.Log; drawing does nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Player.WriteLog(Text(message));
        }

        public static void LogWarning(object message)
        {
            // Warnings and errors differ from plain logs only by a text prefix on the same log
            // stream; Unity keeps the message text as given and records the log type separately.
            Player.WriteLog("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Player.WriteLog("Error: " + Text(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true)
        {
        }

        private static string Text(object message)
        {
            if (message is Object)
            {
                return (Object)message == null ? "null" : message.ToString();
            }
            return message != null ? message.ToString() : "Null";
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
