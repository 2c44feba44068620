// Stand-in for UnityEngine's Application, PlayerPrefs and JsonUtility: paths from the host, prefs in memory saved to a JSON file, JSON by System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }

    public static class Application
    {
        public static string persistentDataPath { get { return Player.DataPath; } }
        public static string streamingAssetsPath { get { return Player.StreamingAssetsPath; } }

        // No permission is ever granted here: there is no user to allow it (and no camera).
        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return false;
        }

        // The request is logged and answers at once with what the host set.
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            Player.WriteLog("Application.RequestUserAuthorization(" + mode + ")");
            AsyncOperation op = new AsyncOperation();
            op.SetDone();
            return op;
        }
    }

    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;

        internal static string FilePath { get { return Path.Combine(Player.DataPath, "PlayerPrefs.json"); } }

        // Drops what is in memory; the next access reads the file again.
        internal static void Unload()
        {
            store = null;
        }

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = new Store();
                    string path = FilePath;
                    if (File.Exists(path))
                    {
                        Store loaded = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
                        if (loaded != null)
                        {
                            store.ints = loaded.ints ?? store.ints;
                            store.strings = loaded.strings ?? store.strings;
                        }
                    }
                }
                return store;
            }
        }

        private static void Remove(string key)
        {
            Store s = Data;
            s.ints.Remove(key);
            s.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Data.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value ?? string.Empty;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Data.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void DeleteAll()
        {
            Store s = Data;
            s.ints.Clear();
            s.strings.Clear();
        }

        public static void Save()
        {
            // Prefs reach the disk only through this call, as an indented JSON file under
            // persistentDataPath; Unity keeps them in platform storage (the registry on Windows)
            // and also writes them when the application quits.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public static class JsonUtility
    {
        // Like Unity's serializer: fields only (public, or private with [SerializeField]), no properties;
        // a null list or [Serializable] class field is written as an empty one.
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } }
        };

        private static void UnityFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            info.Properties.Clear();
            for (Type type = info.Type; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || field.Name.Contains("<"))
                    {
                        continue;
                    }
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    FieldInfo f = field;
                    JsonPropertyInfo property = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    property.Get = obj => f.GetValue(obj) ?? EmptyValue(f.FieldType);
                    property.Set = (obj, value) => f.SetValue(obj, value);
                    info.Properties.Add(property);
                }
            }
        }

        private static object EmptyValue(Type type)
        {
            // A null string or array field stays null here and is written as JSON null, unlike
            // Unity's JsonUtility, which writes an empty string and an empty array.
            if (type == typeof(string) || type.IsArray || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            bool isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            if (isList || type.IsDefined(typeof(SerializableAttribute), false))
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
