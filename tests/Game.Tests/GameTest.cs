using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a fresh app run with its own empty data folder.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath;

        protected GameTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Player.DataPath = DataPath;
            Boot.Relaunch();
        }

        /// <summary>Quits and launches the app again, keeping what was saved.</summary>
        protected static void Relaunch()
        {
            Boot.Relaunch();
        }

        public void Dispose()
        {
            Player.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
