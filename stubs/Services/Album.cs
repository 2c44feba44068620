// Stand-in for the phone's photo album: each image saved is recorded (file and title) and logged.
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public sealed class AlbumImage
    {
        public readonly string Path;
        public readonly string Title;

        internal AlbumImage(string path, string title)
        {
            Path = path;
            Title = title;
        }
    }

    public static class Album
    {
        public static readonly List<AlbumImage> Saved = new List<AlbumImage>();

        static Album()
        {
            Player.Resetting += () => Saved.Clear();
        }

        // Adds the image file at path to the album under title.
        public static void SaveImage(string path, string title)
        {
            Saved.Add(new AlbumImage(path, title));
            Debug.Log("[Album] saved " + path + " as \"" + title + "\"");
        }
    }
}
