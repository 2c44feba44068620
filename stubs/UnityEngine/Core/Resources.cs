// Stand-in for UnityEngine's Resources: what the host registered under a path; unregistered art is a blank placeholder, a missing prefab is null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which returns null for a path with no asset, a missing asset of any type
    /// except Object, GameObject or a Component comes back as a blank instance of that type, named
    /// after the last path segment. UnloadUnusedAssets returns an operation that is already done
    /// and frees nothing.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_Built = new Dictionary<string, GameObject>();
        static readonly Dictionary<(string, Type), Object> s_Placeholders = new Dictionary<(string, Type), Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            Object found = Find(path);
            if (found && type.IsInstanceOfType(found))
            {
                return found;
            }
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            return Placeholder(path, type);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        static Object Find(string path)
        {
            if (path == null)
            {
                return null;
            }
            if (Player.s_Assets.TryGetValue(path, out Object asset))
            {
                return asset;
            }
            if (s_Built.TryGetValue(path, out GameObject built) && built)
            {
                return built;
            }
            if (!Player.s_Prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                Func<string, GameObject> buildInFolder = Player.PrefabFolderFor(path);
                if (buildInFolder == null)
                {
                    return null;
                }
                build = () => buildInFolder(path);
            }
            EngineCore.s_AssetDepth++;
            try
            {
                built = build();
            }
            finally
            {
                EngineCore.s_AssetDepth--;
            }
            s_Built[path] = built;
            return built;
        }

        // A blank asset of the requested type (every type the game loads is concrete), named after the path.
        static Object Placeholder(string path, Type type)
        {
            if (s_Placeholders.TryGetValue((path, type), out Object made) && made)
            {
                return made;
            }
            made = (Object)Activator.CreateInstance(type, true);
            int slash = path.LastIndexOf('/');
            made.name = slash >= 0 ? path.Substring(slash + 1) : path;
            s_Placeholders[(path, type)] = made;
            return made;
        }

        internal static void Reset()
        {
            s_Built.Clear();
            s_Placeholders.Clear();
        }
    }
}
