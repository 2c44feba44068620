using System;
using UnityEngine;

namespace Host
{
    /// <summary>The host: what Unity's player would do around the game's scripts.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Player.Run(1f);
            return 0;
        }
    }
}
