using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: boots FirstScene and runs the game's own flow to the title scene P021; with a
    /// scene name, then asks the game for that scene through LoadingScene.GotoScene.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Player.SceneLoaded += name => Console.WriteLine("[player] scene loaded: " + name);
            Boot.Start();
            if (!Boot.RunUntilLoaded("P021"))
            {
                Console.WriteLine("[player] the title scene P021 was not reached");
                return 1;
            }
            Console.WriteLine("[player] at the title scene P021");
            if (args.Length > 0)
            {
                Player.Run(1f);
                if (!Boot.GotoScene(args[0]))
                {
                    Console.WriteLine("[player] scene " + args[0] + " was not reached");
                    return 1;
                }
                Console.WriteLine("[player] at scene " + args[0]);
            }
            Player.Run(1f);
            return 0;
        }
    }
}
