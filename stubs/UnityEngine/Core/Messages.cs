// Stand-in for Unity's message dispatch: Awake, Start, Update... and SendMessage/Invoke targets found by name on the most derived class that declares them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class MessageInfo
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly Dictionary<Type, MessageInfo> s_Types = new Dictionary<Type, MessageInfo>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDestroy, OnGUI;

        internal static MessageInfo Get(Type type)
        {
            if (!s_Types.TryGetValue(type, out MessageInfo info))
            {
                info = new MessageInfo
                {
                    Awake = Find(type, "Awake", 0),
                    OnEnable = Find(type, "OnEnable", 0),
                    Start = Find(type, "Start", 0),
                    Update = Find(type, "Update", 0),
                    LateUpdate = Find(type, "LateUpdate", 0),
                    FixedUpdate = Find(type, "FixedUpdate", 0),
                    OnDestroy = Find(type, "OnDestroy", 0),
                    OnGUI = Find(type, "OnGUI", 0),
                };
                s_Types[type] = info;
            }
            return info;
        }

        // The method of that name with that many parameters on the most derived class declaring one.
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (s_Methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    if (m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_Methods[key] = found;
            return found;
        }

        // Calls a message; an exception is logged, as Unity does, and the frame goes on. Start may be a coroutine.
        internal static void Call(Component c, MethodInfo m)
        {
            if (m == null)
            {
                return;
            }
            object r = Run(c, m, null, out bool ok);
            if (ok && r is IEnumerator e && c is MonoBehaviour mb && mb)
            {
                mb.StartCoroutine(e);
            }
        }

        static object Run(object target, MethodInfo m, object[] args, out bool ok)
        {
            try
            {
                ok = true;
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                ok = false;
                EngineCore.LogException(e);
                return null;
            }
        }

        internal static bool SendMessage(Component c, string name, object value)
        {
            MethodInfo m = value != null ? (Find(c.GetType(), name, 1) ?? Find(c.GetType(), name, 0)) : (Find(c.GetType(), name, 0) ?? Find(c.GetType(), name, 1));
            if (m == null)
            {
                return false;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            Run(c, m, args, out _);
            return true;
        }

        internal static bool Invoke(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m == null)
            {
                return false;
            }
            Run(mb, m, null, out _);
            return true;
        }

        // A named coroutine: a method with no parameters returning an IEnumerator.
        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                return null;
            }
            return Run(mb, m, null, out _) as IEnumerator;
        }
    }
}
