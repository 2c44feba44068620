using System;
using UnityEngine;

namespace Host
{
    /// <summary>Small helpers for the builders: named objects under a parent, with components.</summary>
    public static class Build
    {
        public static GameObject Node(string name, GameObject parent = null, params Type[] components)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }

        public static T Add<T>(GameObject parent, string name) where T : Component
        {
            return Node(name, parent).AddComponent<T>();
        }

        /// <summary>A UI object: its Transform is a RectTransform.</summary>
        public static GameObject UI(string name, GameObject parent = null, params Type[] components)
        {
            GameObject go = Node(name, parent);
            go.AddComponent<RectTransform>();
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }

        public static T UI<T>(GameObject parent, string name) where T : Component
        {
            return UI(name, parent).AddComponent<T>();
        }
    }
}
