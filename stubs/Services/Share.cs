// Stand-in for the phone's share sheet (sharing a photo): each share is recorded and logged; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public sealed class SharedPhoto
    {
        public readonly string Path;
        public readonly string Text;
        public readonly string AppId;

        internal SharedPhoto(string path, string text, string appId)
        {
            Path = path;
            Text = text;
            AppId = appId;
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
            Photos.Add(new SharedPhoto(path, text, appId));
            Debug.Log("[Share] photo " + path + " (" + appId + ")");
        }
    }
}
