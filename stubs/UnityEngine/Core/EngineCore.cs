// Stand-in for the Unity engine's object registry and life cycle: Awake/OnEnable/OnDestroy, destroying, finding, and the scenes' bookkeeping.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class EngineCore
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();     // scene objects, creation order
        internal static readonly List<GameObject> s_Assets = new List<GameObject>();      // prefab objects
        internal static readonly List<Component> s_Components = new List<Component>();    // scene components, creation order
        static readonly List<(Object obj, double time)> s_PendingDestroy = new List<(Object, double)>();
        static List<GameObject> s_BuildList = new List<GameObject>();
        internal static int s_AssetDepth;
        internal static int s_CloneDepth;
        internal static bool s_Loading;                  // a scene builder is running
        internal static string s_ActiveScene = "";       // the active scene's name

        // Time, advanced by Player.Step.
        internal static double s_Time, s_FixedTime, s_Unscaled;
        internal static float s_DeltaTime, s_TimeScale = 1f, s_FixedDelta = Player.FrameTime;
        internal static int s_FrameCount;
        internal static bool s_InFixed;

        internal static double TimeNow
        {
            get { return s_Time; }
        }

        internal static int FrameCount
        {
            get { return s_FrameCount; }
        }

        internal static bool IsLoading
        {
            get { return s_Loading; }
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError(e.ToString());
        }

        internal static void OnCreated(GameObject go)
        {
            go.m_IsAsset = s_AssetDepth > 0;
            go.m_Held = go.m_IsAsset || s_Loading || s_CloneDepth > 0;
            if (go.m_IsAsset)
            {
                s_Assets.Add(go);
                return;
            }
            s_Objects.Add(go);
            if (s_Loading)
            {
                s_BuildList.Add(go);
            }
        }

        internal static void Register(Component c)
        {
            if (!c.m_GameObject.m_IsAsset)
            {
                s_Components.Add(c);
            }
        }

        // Life cycle

        internal static void Wake(Component c)
        {
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                MessageInfo.Call(c, c.m_Info.Awake);
            }
            if (!c.m_Live && !c.m_Destroyed && c.IsEnabledFlag && c.m_GameObject.activeInHierarchy)
            {
                c.m_Live = true;
                MessageInfo.Call(c, c.m_Info.OnEnable);
            }
        }

        // No game class has OnDisable, so going to sleep only ends the live state.
        static void Sleep(Component c)
        {
            c.m_Live = false;
            if (c is MonoBehaviour mb)
            {
                Scheduler.Stop(mb);
            }
        }

        // After SetActive or SetParent: if the GameObject's activeInHierarchy is no longer wasActive, wakes or
        // sleeps its tree, unless its messages are held.
        internal static void ActiveMaybeChanged(GameObject go, bool wasActive)
        {
            bool nowActive = go.activeInHierarchy;
            if (wasActive == nowActive || go.m_Held)
            {
                return;
            }
            if (nowActive)
            {
                WakeTree(go);
            }
            else
            {
                SleepTree(go);
            }
        }

        // A GameObject became active in the hierarchy: Awake (first time) and OnEnable down its active subtree.
        internal static void WakeTree(GameObject go)
        {
            if (go.m_Held || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                Wake(c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                WakeTree(child.m_GameObject);
            }
        }

        // A GameObject became inactive in the hierarchy: the subtree that was active is no longer live; coroutines stop.
        internal static void SleepTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Sleep(c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    SleepTree(child.m_GameObject);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            GameObject go = b.m_GameObject;
            if ((object)go == null || go.m_Held || b.m_Destroyed)
            {
                return;
            }
            if (b.m_Enabled)
            {
                Wake(b);
            }
            else
            {
                b.m_Live = false;
            }
        }

        // Scene building: objects made by the builder get Awake/OnEnable after it returns.
        internal static void BuildScene(Action build)
        {
            bool prevLoading = s_Loading;
            List<GameObject> prevList = s_BuildList;
            s_Loading = true;
            s_BuildList = new List<GameObject>();
            List<GameObject> built;
            try
            {
                build();
            }
            finally
            {
                built = s_BuildList;
                s_Loading = prevLoading;
                s_BuildList = prevList;
                foreach (GameObject go in built)
                {
                    go.m_Held = false;
                }
            }
            foreach (GameObject go in built)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    Wake(c);
                }
            }
        }

        // Destroying

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_PendingDestroy.Add((obj, s_Time + t));
        }

        internal static void RunPendingDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = new List<Object>();
                s_PendingDestroy.RemoveAll(p =>
                {
                    bool isDue = p.time <= s_Time + 1e-6;
                    if (isDue)
                    {
                        due.Add(p.obj);
                    }
                    return isDue;
                });
                if (due.Count == 0)
                {
                    break;
                }
                foreach (Object obj in due)
                {
                    DestroyNow(obj);
                }
            }
            Compact();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.m_IsAsset)
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c.m_GameObject.m_IsAsset)
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                if (!c.m_GameObject.m_Held)
                {
                    // Destroying a component here ends its live state with no OnDisable call
                    // before OnDestroy, unlike Unity, which first calls OnDisable on an enabled
                    // behaviour of an active GameObject.
                    c.m_Live = false;
                    if (c.m_Awoken)
                    {
                        MessageInfo.Call(c, c.m_Info.OnDestroy);
                    }
                }
                c.m_GameObject.m_Components.Remove(c);
                MarkDestroyed(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            var tree = new List<GameObject>();
            Collect(go, tree);
            if (!go.m_Held)
            {
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components)
                    {
                        // The tree's components stop being live without any OnDisable call,
                        // whereas Unity calls OnDisable on each enabled behaviour of an active
                        // GameObject before its OnDestroy.
                        c.m_Live = false;
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c.m_Awoken && !c.m_Destroyed)
                        {
                            MessageInfo.Call(c, c.m_Info.OnDestroy);
                        }
                    }
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if ((object)parent != null)
            {
                parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
            }
            foreach (GameObject g in tree)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components)
                {
                    MarkDestroyed(c);
                }
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                Collect(child.m_GameObject, into);
            }
        }

        // Destroyed: no longer live; a MonoBehaviour's coroutines stop (only here, also for one that
        // OnDestroy started) and its Invokes are cancelled.
        static void MarkDestroyed(Component c)
        {
            c.m_Destroyed = true;
            c.m_Live = false;
            if (c is MonoBehaviour mb)
            {
                Scheduler.Stop(mb);
                Scheduler.CancelInvoke(mb, null);
            }
        }

        internal static void Compact()
        {
            s_Objects.RemoveAll(o => o.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
        }

        // Unloads every scene object not kept with DontDestroyOnLoad (a single-mode scene load).
        internal static void UnloadScenes()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null && !go.m_DontDestroy)
                {
                    DestroyNow(go);
                }
            }
            Compact();
        }

        // Finding

        // Live components of that type on active GameObjects. The list is read in place: its callers run no
        // game code while they go through it.
        internal static IEnumerable<Object> FindActive(Type type)
        {
            // Only component types are searched, so in this stub a GameObject or any other
            // non-component type yields nothing, whereas Unity's FindObjectsOfType also returns
            // active GameObjects.
            if (typeof(Component).IsAssignableFrom(type))
            {
                foreach (Component c in s_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy)
                    {
                        yield return c;
                    }
                }
            }
        }

        // GameObject.Find: by name, or by a path "a/b/c" matched from the end ("/a/b" must start at a root).
        internal static GameObject FindGameObject(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            bool rooted = name.StartsWith("/");
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            foreach (GameObject go in s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.m_Transform;
                int i = parts.Length - 1;
                while (i >= 0 && (object)t != null && t.m_GameObject.name == parts[i])
                {
                    t = t.m_Parent;
                    i--;
                }
                if (i < 0 && (!rooted || (object)t == null))
                {
                    return go;
                }
            }
            return null;
        }

        // Reset: everything gone silently, time back to 0.
        internal static void Reset()
        {
            foreach (List<GameObject> list in new[] { s_Objects, s_Assets })
            {
                foreach (GameObject go in list)
                {
                    go.m_Destroyed = true;
                    foreach (Component c in go.m_Components)
                    {
                        c.m_Destroyed = true;
                        c.m_Live = false;
                    }
                }
                list.Clear();
            }
            s_Components.Clear();
            s_PendingDestroy.Clear();
            s_BuildList = new List<GameObject>();
            s_AssetDepth = 0;
            s_CloneDepth = 0;
            s_Loading = false;
            Scheduler.Clear();
            s_ActiveScene = "";
            s_Time = s_FixedTime = s_Unscaled = 0;
            s_DeltaTime = 0f;
            s_TimeScale = 1f;
            s_FixedDelta = Player.FrameTime;
            s_FrameCount = 0;
            s_InFixed = false;
        }
    }
}
