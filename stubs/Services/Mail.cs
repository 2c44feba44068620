// Stand-in for the phone's mail composer: each mail is recorded and logged; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public static class Mail
    {
        // The text handed to the composer, as the game wrote it ("to|subject|body|attachment" and the like).
        public static readonly List<string> Sent = new List<string>();

        static Mail()
        {
            Player.Resetting += () => Sent.Clear();
        }

        public static void Send(string text)
        {
            Sent.Add(text);
            Debug.Log("[Mail] " + text);
        }
    }
}
