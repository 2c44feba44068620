// Stand-in for UnityEngine's WWW and AssetBundle: local files only, read at once; no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Done as soon as it is made: a file:// URL is read from disk; any other URL, or a missing
    // file, gives no bytes, as there is no network.
    public class WWW
    {
        byte[] mBytes = new byte[0];

        public WWW(string url)
        {
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = new Uri(url).LocalPath;
                if (File.Exists(path))
                {
                    mBytes = File.ReadAllBytes(path);
                }
            }
        }

        public bool isDone { get { return true; } }
        public byte[] bytes { get { return mBytes; } }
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
