// Stand-in for the phone's browser (opening a URL): each URL is recorded and logged; nothing is opened.
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public static class Urls
    {
        public static readonly List<string> Opened = new List<string>();

        static Urls()
        {
            Player.Resetting += () => Opened.Clear();
        }

        public static void Open(string url)
        {
            Opened.Add(url);
            Debug.Log("[Urls] open " + url);
        }
    }
}
