// Stand-in for the Unity player loop: the host's frame driver (fixed 1/30 s step), its registries of scenes, prefabs and assets, and Time.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Player
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, Func<string, GameObject>> s_PrefabFolders = new Dictionary<string, Func<string, GameObject>>();
        internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static bool s_InStep;

        // Raised once a frame, after Update and the coroutines, with the scaled delta time.
        public static event Action<float> Ticked;

        // Raised by Reset, after everything is gone, so other stand-ins drop their state.
        public static event Action Resetting;

        // Raised after a loaded scene's objects got Awake/OnEnable.
        public static event Action<string> SceneLoaded;

        // Everything the game logs through Debug (raised by Debug's WriteLog).
        public static event Action<string> Log;

        internal static void RaiseSceneLoaded(string name)
        {
            SceneLoaded?.Invoke(name);
        }

        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            s_Prefabs[path] = build;
        }

        /// <summary>Every prefab under a folder (e.g. "Particles/") not registered by its own path is built by build(path).</summary>
        public static void RegisterPrefabFolder(string folder, Func<string, GameObject> build)
        {
            s_PrefabFolders[folder] = build;
        }

        internal static Func<string, GameObject> PrefabFolderFor(string path)
        {
            string best = null;
            foreach (string folder in s_PrefabFolders.Keys)
            {
                if (path.StartsWith(folder, StringComparison.Ordinal) && (best == null || folder.Length > best.Length))
                {
                    best = folder;
                }
            }
            return best == null ? null : s_PrefabFolders[best];
        }

        public static void RegisterAsset(string path, Object asset)
        {
            s_Assets[path] = asset;
        }

        // One frame: time; pending scene loads; Start; FixedUpdate; Update; coroutines and Invoke;
        // Ticked; LateUpdate; OnGUI; end of frame (Destroy()ed objects go, then one-frame input expires).
        public static void Step()
        {
            if (s_InStep)
            {
                throw new InvalidOperationException("Player.Step was called from inside a frame.");
            }
            s_InStep = true;
            try
            {
                EngineCore.s_FrameCount++;
                EngineCore.s_Unscaled += FrameTime;
                EngineCore.s_DeltaTime = FrameTime * EngineCore.s_TimeScale;
                EngineCore.s_Time += EngineCore.s_DeltaTime;

                SceneManager.RunPendingLoads();
                RunStarts();
                while (EngineCore.s_FixedDelta > 0f && EngineCore.s_FixedTime + EngineCore.s_FixedDelta <= EngineCore.s_Time + 1e-6)
                {
                    EngineCore.s_FixedTime += EngineCore.s_FixedDelta;
                    EngineCore.s_InFixed = true;
                    try
                    {
                        RunPhase(i => i.FixedUpdate);
                    }
                    finally
                    {
                        EngineCore.s_InFixed = false;
                    }
                }
                RunPhase(i => i.Update);
                Scheduler.Resume();
                Scheduler.RunInvokes();
                Ticked?.Invoke(EngineCore.s_DeltaTime);
                RunPhase(i => i.LateUpdate);
                RunPhase(i => i.OnGUI);
                EngineCore.RunPendingDestroys();
                Input.EndFrame();
            }
            finally
            {
                s_InStep = false;
            }
        }

        static void RunStarts()
        {
            foreach (Component c in EngineCore.s_Components.ToArray())
            {
                if (!c.m_Started && c.m_Live && !c.m_Destroyed)
                {
                    c.m_Started = true;
                    MessageInfo.Call(c, c.m_Info.Start);
                }
            }
        }

        static void RunPhase(Func<MessageInfo, System.Reflection.MethodInfo> message)
        {
            foreach (Component c in EngineCore.s_Components.ToArray())
            {
                System.Reflection.MethodInfo m = message(c.m_Info);
                if (m != null && c.m_Started && c.m_Live && !c.m_Destroyed)
                {
                    MessageInfo.Call(c, m);
                }
            }
        }

        public static void Run(float seconds)
        {
            RunUntil(() => false, seconds);
        }

        // Steps until done() is true (checked before each frame and after it) or maxSeconds have run.
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            if (done())
            {
                return true;
            }
            int frames = (int)Math.Ceiling(maxSeconds / FrameTime - 1e-3);
            for (int i = 0; i < frames; i++)
            {
                Step();
                if (done())
                {
                    return true;
                }
            }
            return false;
        }

        // Ends the app and starts a fresh one: every object goes silently (no OnDestroy), pending
        // destroys, Invokes, coroutines, loads and loaded scenes are dropped, time is back to 0, prefabs will be
        // built again; the registrations stay, the Log and SceneLoaded listeners go. Then Resetting is raised.
        public static void Reset()
        {
            EngineCore.Reset();
            SceneManager.Reset();
            Resources.Reset();
            s_InStep = false;
            // The host's listeners of the ended run go with it.
            Log = null;
            SceneLoaded = null;
            Resetting?.Invoke();
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return EngineCore.s_InFixed ? EngineCore.s_FixedDelta : EngineCore.s_DeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return EngineCore.s_FixedDelta; }
        }

        public static float time
        {
            get { return (float)(EngineCore.s_InFixed ? EngineCore.s_FixedTime : EngineCore.s_Time); }
        }

        public static float fixedTime
        {
            get { return (float)EngineCore.s_FixedTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)EngineCore.s_Unscaled; }
        }

        public static float timeScale
        {
            get { return EngineCore.s_TimeScale; }
            set { EngineCore.s_TimeScale = Math.Max(0f, value); }
        }
    }
}
