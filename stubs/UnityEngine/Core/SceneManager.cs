// Stand-in for UnityEngine.SceneManagement: scenes built by the host's registered builders, loaded single or additive at the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unlike Unity, where an asynchronous load spans several frames, every load here, whether from
    /// LoadScene or LoadSceneAsync, is built whole at the start of the next Player.Step, in the
    /// order requested. Its operation is marked done only after the scene's objects are built. A
    /// Scene carries only its name.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name)
        {
            m_Name = name;
        }

        public string name
        {
            get { return m_Name; }
        }
    }

    public static class SceneManager
    {
        sealed class PendingLoad
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Op;
        }

        static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();

        public static Scene GetActiveScene()
        {
            return new Scene(EngineCore.s_ActiveScene);
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        // Loads at the start of the next frame; an unknown scene logs Unity's error and returns null.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (sceneName == null || !Player.s_Scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
                return null;
            }
            var op = new AsyncOperation();
            s_Pending.Add(new PendingLoad { Name = sceneName, Mode = mode, Op = op });
            return op;
        }

        // Called by the frame driver at the start of a frame: loads what was requested before it.
        internal static void RunPendingLoads()
        {
            int count = s_Pending.Count;
            for (int i = 0; i < count && s_Pending.Count > 0; i++)
            {
                PendingLoad p = s_Pending[0];
                s_Pending.RemoveAt(0);
                Load(p.Name, p.Mode);
                p.Op.SetDone();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                EngineCore.UnloadScenes();
            }
            if (mode == LoadSceneMode.Single)
            {
                EngineCore.s_ActiveScene = name;
            }
            EngineCore.BuildScene(Player.s_Scenes[name]);
            Player.RaiseSceneLoaded(name);
        }

        internal static void Reset()
        {
            s_Pending.Clear();
        }
    }
}
