// Stand-in for UnityEngine's immediate-mode GUI (GUI.Button, GUIContent) and RectOffset: a button reports a press only when the host pressed its label.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text { get; set; }

        public GUIContent()
        {
            text = string.Empty;
        }

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public static class GUI
    {
        // Labels the host pressed; each press is taken by the next Button call with that label.
        internal static readonly List<string> pressed = new List<string>();

        public static bool Button(Rect position, string text)
        {
            return pressed.Remove(text ?? string.Empty);
        }

        public static bool Button(Rect position, GUIContent content)
        {
            return Button(position, content != null ? content.text : string.Empty);
        }
    }

    [Serializable]
    public class RectOffset
    {
        public int top { get; set; }

        public RectOffset()
        {
        }
    }
}
