/*
 * Brings the local asset-bundle folder in line with a source folder by comparing manifests; the
 * source is either the copy under StreamingAssets or a web server. Each path reads the source
 * manifest and lets ToFetch pick the bundles whose hash is new or changed against the stored
 * manifest, announcing them with their total size. It then writes each bundle into place through
 * TargetPath while reporting progress, and only after that overwrites the stored manifest with the
 * source one. The two StreamingAssets methods run synchronously, while the web method runs as a
 * coroutine on this component, so the object has to stay active until its finish callback fires.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace TORVILOR
{
    /// <summary>What will be fetched: the bundles' paths under the root and their total size.</summary>
    public delegate void EventAssetsBundlePredownload(List<string> bundles, long totalSize);
    /// <summary>A bundle was stored: its path, how many are done, how many in all.</summary>
    public delegate void EventAssetsBundleDownload(string bundle, int done, int count);
    /// <summary>The download of one bundle has got this far (0 to 1).</summary>
    public delegate void EventAssetsBundleDownloadProgress(string bundle, float progress);
    /// <summary>The update ended; error is null when it succeeded.</summary>
    public delegate void EventAssetsBundleUpdateFinish(bool success, string error);

    /// <summary>
    /// Brings the bundles under AssetsBundleRootPath up to date from a source that holds the same
    /// folders and a manifest beside them: StreamingAssets/AssetsBundle, or http://address/.
    /// Only the bundles whose hash differs from the manifest already stored are fetched.
    /// </summary>
    public class AssetsBundleUpdater : MonoBehaviour
    {
        /// <summary>
        /// The manifest has this name both in the source root and beside the stored bundles, so
        /// reading and writing it use the same file name on each side.
        /// </summary>
        public const string ManifestFileName = "AssetsBundleManifest.json";

        /// <summary>Seconds a web request may take.</summary>
        public int timeout = 10;

        /// <summary>
        /// Bundle paths from the manifest are appended to this directly, which is why it ends with
        /// a slash.
        /// </summary>
        static string StreamingRoot
        {
            get { return Application.streamingAssetsPath + "/AssetsBundle/"; }
        }

        /// <summary>
        /// The record of what is already on disk: ToFetch compares against it, and each update path
        /// rewrites it as its last step.
        /// </summary>
        static string LocalManifestPath
        {
            get { return AssetsBundlePathSetting.AssetsBundleRootPath + "/" + ManifestFileName; }
        }

        /// <summary>
        /// Copies only changed bundles and then reports the result itself; unlike the other paths
        /// it does not go through Finish, so a failure here is returned to the callback but not
        /// logged.
        /// </summary>
        public void UpdateBundleFromStreamingAssets(EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, EventAssetsBundleUpdateFinish onFinishCallback)
        {
            string error = CopyFromStreamingAssets(false, processCallback, predownloadCallback);
            if (onFinishCallback != null)
            {
                onFinishCallback(error == null, error);
            }
        }

        /// <summary>
        /// Copies every bundle in the source manifest regardless of hashes; with no callbacks, a
        /// failure shows only in Finish's error log.
        /// </summary>
        public void ForceReplaceBundleFromStreamingAssets()
        {
            Finish(null, CopyFromStreamingAssets(true, null, null));
        }

        public void UpdateBundleFromWebService(string ipAddress, EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, EventAssetsBundleUpdateFinish onFinishCallback, EventAssetsBundleDownloadProgress onDownloadProgressCallback)
        {
            // The root gets a trailing slash so that the manifest name and each bundle path append
            // to it, as with StreamingRoot.
            StartCoroutine(Download("http://" + ipAddress + "/", processCallback, predownloadCallback, onFinishCallback, onDownloadProgressCallback));
        }

        // Null when done, else what went wrong.
        string CopyFromStreamingAssets(bool all, EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback)
        {
            // Only an IOException is turned into an error message. The manifest is written after
            // the last copy, so if a copy fails midway the stored manifest stays old and the next
            // run fetches the same set again.
            try
            {
                string json = File.ReadAllText(StreamingRoot + ManifestFileName);
                List<string> bundles = ToFetch(json, all, predownloadCallback);
                for (int i = 0; i < bundles.Count; ++i)
                {
                    File.Copy(StreamingRoot + bundles[i], TargetPath(bundles[i]), true);
                    if (processCallback != null)
                    {
                        // The done count is one-based: after the first of three bundles the
                        // callback gets (path, 1, 3).
                        processCallback(bundles[i], i + 1, bundles.Count);
                    }
                }
                File.WriteAllText(LocalManifestPath, json);
                return null;
            }
            catch (IOException e)
            {
                return e.Message;
            }
        }

        IEnumerator Download(string root, EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, EventAssetsBundleUpdateFinish onFinishCallback, EventAssetsBundleDownloadProgress onDownloadProgressCallback)
        {
            string json;
            using (UnityWebRequest request = UnityWebRequest.Get(root + ManifestFileName))
            {
                request.timeout = timeout;
                yield return request.SendWebRequest();
                // A failed manifest request ends the update before ToFetch runs, so no predownload
                // callback is made in that case.
                if (request.error != null)
                {
                    Finish(onFinishCallback, request.error);
                    yield break;
                }
                json = request.downloadHandler.text;
            }

            List<string> bundles = ToFetch(json, false, predownloadCallback);
            for (int i = 0; i < bundles.Count; ++i)
            {
                using (UnityWebRequest request = UnityWebRequest.Get(root + bundles[i]))
                {
                    request.timeout = timeout;
                    AsyncOperation operation = request.SendWebRequest();
                    // Progress is reported once per frame while the request runs; a bundle that
                    // finishes within one frame gets no intermediate report, only the final 1
                    // after it is stored.
                    while (!operation.isDone)
                    {
                        if (onDownloadProgressCallback != null)
                        {
                            onDownloadProgressCallback(bundles[i], request.downloadProgress);
                        }
                        yield return null;
                    }
                    if (request.error != null)
                    {
                        // Stopping here leaves the bundles already written in place but the stored
                        // manifest untouched, so they still count as changed on the next run.
                        Finish(onFinishCallback, request.error);
                        yield break;
                    }
                    File.WriteAllBytes(TargetPath(bundles[i]), request.downloadHandler.data);
                }
                if (onDownloadProgressCallback != null)
                {
                    onDownloadProgressCallback(bundles[i], 1f);
                }
                if (processCallback != null)
                {
                    processCallback(bundles[i], i + 1, bundles.Count);
                }
            }
            // Written only after every bundle succeeded, so the stored manifest never claims a
            // bundle that was not fetched.
            File.WriteAllText(LocalManifestPath, json);
            Finish(onFinishCallback, null);
        }

        static void Finish(EventAssetsBundleUpdateFinish onFinishCallback, string error)
        {
            if (error != null)
            {
                Debug.LogError("AssetsBundleUpdater: " + error);
            }
            if (onFinishCallback != null)
            {
                onFinishCallback(error == null, error);
            }
        }

        // The bundles of the manifest json whose hash differs from the stored manifest (all of
        // them when all is set), announced with their total size.
        static List<string> ToFetch(string json, bool all, EventAssetsBundlePredownload predownloadCallback)
        {
            AssetsBundleManifest manifest = new AssetsBundleManifest();
            manifest.Serialize(json);
            AssetsBundleManifest stored = new AssetsBundleManifest();
            // With no stored manifest the stored table stays empty, so every bundle of the new
            // manifest is fetched.
            if (File.Exists(LocalManifestPath))
            {
                stored.Serialize(File.ReadAllText(LocalManifestPath));
            }
            List<string> bundles = new List<string>();
            long size = 0;
            foreach (KeyValuePair<string, AssetsBundleManifest.BundleInfo> entry in manifest.ResHashValues)
            {
                AssetsBundleManifest.BundleInfo old;
                // For example, if the source lists a (hash h1, size 100) and b (hash h2, size 50)
                // and the stored manifest has a with h1, only b is fetched and the total is 50.
                // Entries that exist only in the stored manifest are ignored.
                if (all || !stored.ResHashValues.TryGetValue(entry.Key, out old) || old.hash != entry.Value.hash)
                {
                    bundles.Add(entry.Key);
                    size += entry.Value.size;
                }
            }
            if (predownloadCallback != null)
            {
                predownloadCallback(bundles, size);
            }
            return bundles;
        }

        static string TargetPath(string bundle)
        {
            string path = AssetsBundlePathSetting.AssetsBundleRootPath + "/" + bundle;
            // Creates the bundle's folder first, so that nested bundle paths can be copied or
            // written there.
            AssetsBundlePathSetting.EnsurePath(Path.GetDirectoryName(path));
            return path;
        }
    }
}
