// Stand-in for Unity's Instantiate copy: the serialized fields of a hierarchy's components, with references inside the hierarchy pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const int MaxDepth = 10;

        static readonly Assembly s_Stubs = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> s_Plain = new Dictionary<Type, bool>();

        internal static Object Clone(Object original, Transform parent, bool worldStays, bool setPose, Vector3 pos, Quaternion rot)
        {
            if ((object)original == null || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component comp)
            {
                src = comp.m_GameObject;
            }
            if ((object)src == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var created = new List<GameObject>();
            GameObject root;
            EngineCore.s_CloneDepth++;
            try
            {
                root = CopyTree(src, map, pairs, created);
                foreach ((Component from, Component to) in pairs)
                {
                    CopyFields(from, to, from.GetType(), map, 0);
                }
                root.name = src.name + "(Clone)";
                Transform rt = root.m_Transform;
                Transform st = src.m_Transform;
                if (setPose)
                {
                    if (parent)
                    {
                        rt.SetParent(parent, false);
                    }
                    rt.position = pos;
                    rt.rotation = rot;
                }
                else if (parent)
                {
                    if (worldStays)
                    {
                        rt.position = st.position;
                        rt.rotation = st.rotation;
                        rt.localScale = st.lossyScale;
                    }
                    rt.SetParent(parent, worldStays);
                }
                else if ((object)st.m_Parent != null)
                {
                    rt.position = st.position;
                    rt.rotation = st.rotation;
                }
            }
            finally
            {
                EngineCore.s_CloneDepth--;
            }
            if (!root.m_IsAsset && !EngineCore.IsLoading)
            {
                foreach (GameObject go in created)
                {
                    go.m_Held = false;
                }
                EngineCore.WakeTree(root);
            }
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs, List<GameObject> created)
        {
            GameObject go = new GameObject(src.name, src.m_Transform is RectTransform);
            created.Add(go);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            go.m_Transform.CopyLocalFrom(src.m_Transform);
            foreach (Component sc in src.m_Components.ToArray())
            {
                if (sc is Transform || sc.m_Destroyed)
                {
                    continue;
                }
                var cc = (Component)Activator.CreateInstance(sc.GetType(), true);
                go.AttachComponent(cc);
                if (sc is Behaviour sb)
                {
                    ((Behaviour)cc).m_Enabled = sb.m_Enabled;
                }
                map[sc] = cc;
                pairs.Add((sc, cc));
            }
            foreach (Transform child in src.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_Destroyed)
                {
                    continue;
                }
                GameObject cgo = CopyTree(child.m_GameObject, map, pairs, created);
                cgo.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cgo.m_Transform);
            }
            return go;
        }

        static bool IsStub(Type t)
        {
            return t.Assembly == s_Stubs;
        }

        // The fields Unity would serialize: public or [SerializeField], not static, readonly or [NonSerialized].
        // A stand-in's own fields all count: they hold what the real component would serialize.
        static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (IsStub(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        static bool IsSerializableClass(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t == typeof(object) || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false)
                || (IsStub(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"));
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // Nested containers pass this check, so a jagged array or a List of Lists is copied
            // into the clone; Unity's serializer does not copy such fields at all.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            // Any non-generic struct counts here, with or without [Serializable], so its fields
            // reach the clone; Unity copies a user-defined struct only when it carries
            // [Serializable].
            if (t.IsValueType)
            {
                return !t.IsGenericType || t.IsDefined(typeof(SerializableAttribute), false);
            }
            return IsSerializableClass(t);
        }

        // A struct with no reference fields is copied as it is.
        static bool IsPlain(Type t)
        {
            if (t.IsPrimitive || t.IsEnum)
            {
                return true;
            }
            if (s_Plain.TryGetValue(t, out bool plain))
            {
                return plain;
            }
            s_Plain[t] = true;
            plain = true;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.FieldType.IsValueType || !IsPlain(f.FieldType))
                {
                    plain = false;
                    break;
                }
            }
            s_Plain[t] = plain;
            return plain;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (TryCopy(f.FieldType, f.GetValue(from), map, depth, out object value))
                {
                    f.SetValue(to, value);
                }
            }
        }

        static bool TryCopy(Type declared, object v, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = v;
            if (depth > MaxDepth || !IsSerializableType(declared))
            {
                return false;
            }
            // A null string, array, list or [Serializable] class value stays null in the clone
            // here; Unity's serializer gives the clone an empty string, an empty array or list, or
            // a new default instance instead.
            if (v == null)
            {
                return true;
            }
            if (v is Object uo)
            {
                if (map.TryGetValue(uo, out object mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            Type vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || v is decimal)
            {
                return true;
            }
            if (vt.IsArray)
            {
                Type et = vt.GetElementType();
                var srcArray = (Array)v;
                Array arr = Array.CreateInstance(et, srcArray.Length);
                for (int i = 0; i < srcArray.Length; i++)
                {
                    if (TryCopy(et, srcArray.GetValue(i), map, depth + 1, out object e))
                    {
                        arr.SetValue(e, i);
                    }
                }
                copy = arr;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = vt.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)v)
                {
                    list.Add(TryCopy(et, item, map, depth + 1, out object e) ? e : (et.IsValueType ? Activator.CreateInstance(et) : null));
                }
                copy = list;
                return true;
            }
            if (vt.IsValueType)
            {
                if (!IsPlain(vt))
                {
                    CopyFields(v, v, vt, map, depth + 1);    // v is already a fresh boxed copy
                }
                return true;
            }
            // The copy is built from the value's runtime type, so a subclass instance held in a
            // field of a base class type stays a subclass. Without [SerializeReference], Unity's
            // serializer rebuilds it as the declared type and drops the subclass's own fields.
            if (IsSerializableClass(vt))
            {
                object obj = Create(vt);
                CopyFields(v, obj, vt, map, depth + 1);
                copy = obj;
                return true;
            }
            return false;
        }

        static object Create(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // A new script component's serialized fields are never null in Unity: empty strings, arrays, lists and
        // [Serializable] objects, as its serializer leaves them.
        internal static void FillSerializedNulls(object target)
        {
            FillNulls(target, target.GetType(), 0);
        }

        static void FillNulls(object target, Type type, int depth)
        {
            if (IsStub(type) || depth > 7)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(type))
            {
                Type ft = f.FieldType;
                if (!IsSerializableType(ft) || typeof(Object).IsAssignableFrom(ft) || ft.IsValueType)
                {
                    continue;
                }
                object value = f.GetValue(target);
                if (value != null)
                {
                    // A [Serializable] object made by a field initializer gets its own fields filled too.
                    if (ft != typeof(string) && !ft.IsArray && !ft.IsGenericType)
                    {
                        FillNulls(value, value.GetType(), depth + 1);
                    }
                    continue;
                }
                if (ft == typeof(string))
                {
                    value = "";
                }
                else if (ft.IsArray)
                {
                    value = Array.CreateInstance(ft.GetElementType(), 0);
                }
                else if (ft.IsGenericType)
                {
                    value = Activator.CreateInstance(ft);
                }
                else
                {
                    value = Create(ft);
                    FillNulls(value, ft, depth + 1);
                }
                f.SetValue(target, value);
            }
        }
    }
}
