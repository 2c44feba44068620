// Stand-in for UnityEngine's WWW and AssetBundle: local files only, read at once; no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Done as soon as it is made: a file:// URL or a plain path is read from disk; any other URL
    // fails with an error, as there is no network.
    public class WWW : IDisposable
    {
        byte[] mBytes = new byte[0];

        public WWW(string url)
        {
            this.url = url;
            string path = null;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = new Uri(url).LocalPath;
            }
            else if (url != null && !url.Contains("://"))
            {
                path = url;
            }

            if (path == null)
            {
                error = "Cannot connect to destination host";
            }
            else if (!File.Exists(path))
            {
                error = "Cannot read file: " + path;
            }
            else
            {
                mBytes = File.ReadAllBytes(path);
            }
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public byte[] bytes { get { return mBytes; } }

        public void Dispose()
        {
        }
    }

    public class AssetBundle : Object
    {
        readonly List<Object> mLoaded = new List<Object>();

        public AssetBundle()
        {
        }

        // Null when the file is missing, else a bundle named after the file.
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        // A blank placeholder of the asked type, named after the asset.
        public Object LoadAsset(string name, Type type)
        {
            if (type == null || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            mLoaded.Add(asset);
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in mLoaded)
                {
                    if (asset != null)
                    {
                        Destroy(asset);
                    }
                }
            }
            mLoaded.Clear();
        }
    }
}
