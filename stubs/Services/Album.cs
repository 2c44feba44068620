// Stand-in for the phone's photo album: each image saved is recorded (its file) and logged with its title.
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public static class Album
    {
        // The files of the images saved, in order.
        public static readonly List<string> Saved = new List<string>();

        static Album()
        {
            Player.Resetting += () => Saved.Clear();
        }

        // Adds the image file at path to the album under title.
        public static void SaveImage(string path, string title)
        {
            Saved.Add(path);
            Debug.Log("[Album] saved " + path + " as \"" + title + "\"");
        }
    }
}
