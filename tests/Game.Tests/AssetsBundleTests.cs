/*
 * Runs the bundle updater against a prepared source folder and checks what it copies. The three
 * sources are streaming assets, a local HTTP server, and a port with no listener. Predownload,
 * Stored and Finished are passed in as callbacks and record into the three fields.
 * CheckOnlyTheChangedSceneWasFetched then compares those records with the files on disk. Web
 * updates answer on another thread, so those tests step frames until Finished has run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TORVILOR;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AssetsBundleTests : GameTest
    {
        readonly List<string> mFetched = new List<string>();
        readonly List<string> mStored = new List<string>();
        /// <summary>
        /// Stays null until Finished runs, which is how StepUntilFinished knows the update has
        /// ended.
        /// </summary>
        bool? mSucceeded;

        // A source folder (bundles and manifest) whose Scene bundle has a new hash and whose Model
        // bundle has the hash already stored; the stored Model file keeps other bytes, so a copy shows.
        string MakeSource()
        {
            string source = Path.Combine(DataPath, "Source");
            Write(source, "Scene/P014.assetbundle", "scene v2");
            Write(source, "Model/Prince.assetbundle", "model v1");
            File.WriteAllText(Path.Combine(source, AssetsBundleUpdater.ManifestFileName),
                "[{\"path\":\"Scene/P014.assetbundle\",\"size\":\"8\",\"hash\":\"s2\"},{\"path\":\"Model/Prince.assetbundle\",\"size\":\"8\",\"hash\":\"m1\"}]");

            // Scene's hash differs (s1 stored, s2 in source) while Model's is m1 in both, so
            // exactly one bundle should be fetched. Each size "8" matches the 8 bytes of "scene
            // v2" and "model v1".
            string root = AssetsBundlePathSetting.AssetsBundleRootPath;
            Write(root, "Model/Prince.assetbundle", "stored model");
            File.WriteAllText(Path.Combine(root, AssetsBundleUpdater.ManifestFileName),
                "[{\"path\":\"Scene/P014.assetbundle\",\"size\":\"8\",\"hash\":\"s1\"},{\"path\":\"Model/Prince.assetbundle\",\"size\":\"8\",\"hash\":\"m1\"}]");
            return source;
        }

        static void Write(string folder, string file, string text)
        {
            string path = Path.Combine(folder, file);
            // File.WriteAllText does not create folders, so the Scene or Model subfolder is made
            // first.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        void Predownload(List<string> bundles, long size)
        {
            mFetched.AddRange(bundles);
        }

        void Stored(string bundle, int done, int count)
        {
            mStored.Add(bundle);
        }

        void Finished(bool success, string error)
        {
            mSucceeded = success;
        }

        // Frames with real time passing, for answers that come from another thread.
        bool StepUntilFinished()
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Player.Step runs one frame, and the web request's result is only handed on during a
            // frame. The 2 ms sleep lets the HTTP thread progress between frames. After 10 seconds
            // without Finished the method gives up and returns false.
            while (mSucceeded == null && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Player.Step();
                Thread.Sleep(2);
            }
            return mSucceeded != null;
        }

        void CheckOnlyTheChangedSceneWasFetched()
        {
            Assert.True(mSucceeded);
            Assert.Equal(new[] { "Scene/P014.assetbundle" }, mFetched);
            Assert.Equal(mFetched, mStored);
            Assert.Equal("scene v2", File.ReadAllText(AssetsBundlePathSetting.ScenePath + "/P014.assetbundle"));
            // The stored Model file must still hold "stored model", not the source's "model v1",
            // proving the unchanged bundle was not copied.
            Assert.Equal("stored model", File.ReadAllText(AssetsBundlePathSetting.ModelPath + "/Prince.assetbundle"));
            // The root manifest must now carry the Scene bundle's new hash.
            Assert.Contains("\"s2\"", File.ReadAllText(AssetsBundlePathSetting.AssetsBundleRootPath + "/" + AssetsBundleUpdater.ManifestFileName));
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back and released so the HTTP
            // server or an unreachable URL can use it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void UpdateFromStreamingAssetsCopiesChangedBundlesAndSceneLoadsFromCache()
        {
            string source = MakeSource();
            Directory.CreateDirectory(Application.streamingAssetsPath);
            // The source is moved, not copied, to the AssetsBundle folder under streaming assets,
            // where the streaming-assets update reads from.
            Directory.Move(source, Application.streamingAssetsPath + "/AssetsBundle");

            AssetsBundleManager.UpdateBundleFromStreamingAssets(Stored, Predownload, Finished);
            // No frames are stepped before this check, so the update must have finished inside the
            // call.
            CheckOnlyTheChangedSceneWasFetched();

            Assert.True(AssetsBundleManager.LoadScene("P014"));
            File.Delete(AssetsBundlePathSetting.ScenePath + "/P014.assetbundle");
            Assert.True(AssetsBundleManager.LoadScene("P014"));
            Assert.False(AssetsBundleManager.LoadScene("P099"));
        }

        [Fact]
        public void UpdateFromWebServiceDownloadsChangedBundles()
        {
            string source = MakeSource();
            int port = FreePort();
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Thread serving = new Thread(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext blocks; Stop and Close in the finally block make it throw, which
                    // ends the serving thread.
                    try { context = server.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    // The request path maps to a file under the source folder, e.g.
                    // /Scene/P014.assetbundle. A missing file gets status 404 and an empty body.
                    string file = Path.Combine(source, context.Request.Url.AbsolutePath.TrimStart('/'));
                    byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                    context.Response.StatusCode = File.Exists(file) ? 200 : 404;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            // As a background thread it cannot keep the test process alive if it is still blocked.
            serving.IsBackground = true;
            serving.Start();
            try
            {
                AssetsBundleManager.UpdateBundleFromWebService(Stored, Predownload, Finished, null, "127.0.0.1:" + port);
                Assert.True(StepUntilFinished());
                CheckOnlyTheChangedSceneWasFetched();
                Assert.True(AssetsBundleManager.LoadScene("P014"));
            }
            finally
            {
                server.Stop();
                server.Close();
            }
        }

        [Fact]
        public void UnreachableWebServiceEndsInFailure()
        {
            // Nothing listens on this port, so the request fails to connect. The update then ends
            // through Finished with false, and Predownload is never called.
            AssetsBundleManager.UpdateBundleFromWebService(Stored, Predownload, Finished, null, "127.0.0.1:" + FreePort());
            Assert.True(StepUntilFinished());
            Assert.False(mSucceeded);
            Assert.Empty(mFetched);
        }
    }
}
