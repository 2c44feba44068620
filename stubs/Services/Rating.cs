// Stand-in for the phone's app-rating prompt: each prompt asked for is recorded and logged; nothing is shown.
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public static class Rating
    {
        // e.g. "PromptForRating|title|message|url", "FirstTimeRating|title|message|url".
        public static readonly List<string> Prompts = new List<string>();

        static Rating()
        {
            Player.Resetting += () => Prompts.Clear();
        }

        public static void Prompt(string kind, string title, string message, string url)
        {
            string entry = kind + "|" + title + "|" + message + "|" + url;
            Prompts.Add(entry);
            Debug.Log("[Rating] " + entry);
        }
    }
}
