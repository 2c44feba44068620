// Stand-in for the phone's share sheet (sharing a photo): each share is recorded and logged; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public sealed class SharedPhoto
    {
        public readonly string Path;

        internal SharedPhoto(string path)
        {
            Path = path;
        }
    }

    public static class Share
    {
        public static readonly List<SharedPhoto> Photos = new List<SharedPhoto>();

        static Share()
        {
            Player.Resetting += () => Photos.Clear();
        }

        public static void SharePhoto(string path, string text, string appId)
        {
            Photos.Add(new SharedPhoto(path));
            Debug.Log("[Share] photo " + path + " (" + appId + ")");
        }
    }
}
