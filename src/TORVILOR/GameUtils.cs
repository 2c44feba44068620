using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.U2D;

namespace TORVILOR
{
    /// <summary>
    /// The game's helper singleton. Static side: language, spring easing, atlases and animator
    /// controllers from Resources, textures and XML kept under Application.persistentDataPath,
    /// random picks and asserts. Instance side: a string-keyed event bus and a sine flight path.
    /// </summary>
    public class GameUtils : MonoSingleton<GameUtils>
    {
        /// <summary>
        /// Device models that P001Scene compares with WJUtils.GetDeviceType() to lower quality.
        /// </summary>
        public enum PLAYER_TYPE
        {
            iPad4,
            iPadMini2,
        }

        #region Language
        /// <summary>
        /// True when the language setting reads "Chinese" (any case).
        /// </summary>
        public static bool IsChinese()
        {
            return IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower() == "chinese";
        }
        #endregion

        #region Easing
        /// <summary>
        /// A damped spring from 0 to 1 over t in [0, 1] (WJAction's step value): it overshoots,
        /// swings back and settles at 1. damping sets how far it overshoots (0.309 and 0.204 in the
        /// callers, so x and y swing unevenly), frequency the number of half swings per unit time
        /// and decay how fast the swing dies out.
        /// </summary>
        public static float DampMotion(float t, float damping, float frequency = 5f, float decay = 20f)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            float swing = Mathf.Exp(-decay * damping * t) * Mathf.Cos(frequency * Mathf.PI * t);
            return 1f - swing;
        }

        /// <summary>
        /// The same spring, ending at origin instead of 1 (a brush that rests at 0.8 scale).
        /// </summary>
        public static float DampMotion(float origin, float t, float damping, float frequency, float decay)
        {
            return origin * DampMotion(t, damping, frequency, decay);
        }
        #endregion

        #region Resources
        static Dictionary<string, SpriteAtlas> sAtlases = new Dictionary<string, SpriteAtlas>();

        /// <summary>
        /// The sprite atlas "UIResources/UIAtlas/" + name, loaded once and kept.
        /// </summary>
        public static SpriteAtlas GetAtlasByType(string name)
        {
            SpriteAtlas atlas;
            if (sAtlases.TryGetValue(name, out atlas) && atlas != null)
            {
                return atlas;
            }
            atlas = Resources.Load<SpriteAtlas>("UIResources/UIAtlas/" + name);
            sAtlases[name] = atlas;
            return atlas;
        }

        public static RuntimeAnimatorController ResourcesLoadAnimatorController(string path)
        {
            return Resources.Load<RuntimeAnimatorController>(path);
        }

        /// <summary>
        /// Instantiates prefab under parent (as WJUtils.AddChild does), named as the prefab.
        /// </summary>
        public static GameObject AddChild(GameObject parent, GameObject prefab)
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            go.name = prefab.name;
            return WJUtils.AddChild(parent, go);
        }

        /// <summary>
        /// Binds the skinned meshes of skin (a freshly instantiated garment) to the character's
        /// bones by bone name, as WJUtils.Skin2Skeleton does; returns the garment's transform.
        /// </summary>
        public static Component Skin2Skeleton(GameObject skin, Transform[] bones)
        {
            return WJUtils.Skin2Skeleton(skin, bones).transform;
        }
        #endregion

        #region Persistent textures
        public static string GetTextureToPersistentPath(string name)
        {
            return Path.Combine(Application.persistentDataPath, name + ".png");
        }

        /// <summary>
        /// Writes the texture as PNG to persistentDataPath/name.png, replacing an older one.
        /// </summary>
        public static void SaveTextureToPersistent(Texture2D texture, string name)
        {
            if (texture == null)
            {
                Debug.LogWarning("SaveTextureToPersistent: no texture for " + name);
                return;
            }
            string path = GetTextureToPersistentPath(name);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllBytes(path, texture.EncodeToPNG());
        }

        /// <summary>
        /// The texture saved under name, or null when none was saved.
        /// </summary>
        public static Texture2D GetTextureForm(string name)
        {
            string path = GetTextureToPersistentPath(name);
            if (!File.Exists(path))
            {
                return null;
            }
            Texture2D texture = new Texture2D(2, 2);
            if (!texture.LoadImage(File.ReadAllBytes(path)))
            {
                return null;
            }
            texture.name = name;
            return texture;
        }

        public static void RemoveTextureToPersistent(string name)
        {
            string path = GetTextureToPersistentPath(name);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        #endregion

        #region XML
        /// <summary>
        /// A relative path is taken under Application.persistentDataPath.
        /// </summary>
        static string XmlPath(string filePath)
        {
            return Path.IsPathRooted(filePath) ? filePath : Path.Combine(Application.persistentDataPath, filePath);
        }

        public static void SaveToXml(string filePath, object obj)
        {
            string path = XmlPath(filePath);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (StreamWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, obj);
            }
        }

        /// <summary>
        /// The object read from the file, or null when the file is missing or unreadable.
        /// </summary>
        public static object LoadFromXml(string filePath, Type type)
        {
            string path = XmlPath(filePath);
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                using (StreamReader reader = new StreamReader(path))
                {
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("LoadFromXml " + path + ": " + e.Message);
                return null;
            }
        }
        #endregion

        #region Random and small helpers
        /// <summary>
        /// A whole number from min to max, both included.
        /// </summary>
        public static int RandomInt(int min, int max)
        {
            if (max < min)
            {
                int t = min;
                min = max;
                max = t;
            }
            return UnityEngine.Random.Range(min, max + 1);
        }

        /// <summary>
        /// A coin toss.
        /// </summary>
        public static bool Hit()
        {
            return UnityEngine.Random.Range(0, 2) == 0;
        }

        /// <summary>
        /// A random element whose index is not in used; the index is added to used. Once every
        /// index has been used, used is cleared and the round starts again.
        /// </summary>
        public static T RandomListNotRepeat<T>(List<T> list, HashSet<int> used)
        {
            if (list == null || list.Count == 0)
            {
                return default(T);
            }
            if (used.Count >= list.Count)
            {
                used.Clear();
            }
            List<int> free = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if (!used.Contains(i))
                {
                    free.Add(i);
                }
            }
            int index = free[UnityEngine.Random.Range(0, free.Count)];
            used.Add(index);
            return list[index];
        }

        public static void Swap<T>(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }

        public static bool floatEquals(float a, float b)
        {
            return Mathf.Abs(a - b) < 0.0001f;
        }

        /// <summary>
        /// "x,y,z" (brackets and spaces allowed; missing parts are 0) to a Vector3; empty gives zero.
        /// </summary>
        public static Vector3 StringToVector3(string value)
        {
            Vector3 v = Vector3.zero;
            if (string.IsNullOrEmpty(value))
            {
                return v;
            }
            string[] parts = value.Trim().TrimStart('(').TrimEnd(')').Split(',');
            for (int i = 0; i < parts.Length && i < 3; i++)
            {
                float f;
                if (float.TryParse(parts[i].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
                {
                    if (i == 0)
                    {
                        v.x = f;
                    }
                    else if (i == 1)
                    {
                        v.y = f;
                    }
                    else
                    {
                        v.z = f;
                    }
                }
            }
            return v;
        }

        public static void LogList<T>(List<T> list, string title)
        {
            Debug.Log(title + (list == null ? "null" : string.Join(", ", list)));
        }

        /// <summary>
        /// Logs message when condition is false (as an error when isError) and returns condition.
        /// </summary>
        public static bool ASSERT(bool condition, string message, bool isError = false)
        {
            if (!condition)
            {
                if (isError)
                {
                    Debug.LogError("ASSERT: " + message);
                }
                else
                {
                    Debug.LogWarning("ASSERT: " + message);
                }
            }
            return condition;
        }

        /// <summary>
        /// Casts a ray from camera through the pointer (Input.mousePosition) and reports the hit
        /// on the object named name. layerName limits the test to that layer; empty tests all.
        /// </summary>
        public static bool raycastHit(Camera camera, string name, out RaycastHit hit, string layerName)
        {
            hit = new RaycastHit();
            if (camera == null)
            {
                return false;
            }
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            int mask = string.IsNullOrEmpty(layerName) ? ~0 : 1 << LayerMask.NameToLayer(layerName);
            RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, mask);
            float best = float.MaxValue;
            bool found = false;
            foreach (RaycastHit h in hits)
            {
                if (h.collider != null && h.collider.gameObject.name == name && h.distance < best)
                {
                    best = h.distance;
                    hit = h;
                    found = true;
                }
            }
            return found;
        }
        #endregion

        #region Event bus (instance)
        Dictionary<string, Action> mEvents = new Dictionary<string, Action>();

        public void addEvent(string key, Action callback)
        {
            Action current;
            mEvents.TryGetValue(key, out current);
            mEvents[key] = current + callback;
        }

        /// <summary>
        /// Runs the handlers added under key; an unknown key does nothing.
        /// </summary>
        public void invokEvent(string key)
        {
            Action callback;
            if (mEvents.TryGetValue(key, out callback) && callback != null)
            {
                callback();
            }
        }

        public void clearEvent()
        {
            mEvents.Clear();
        }
        #endregion

        #region Paths (instance)
        /// <summary>
        /// count + 1 points from start to target along a sine wave: periods whole waves of height
        /// amplitude across the way, beginning at phase (0 or PI to mirror the wave).
        /// </summary>
        public Vector3[] GetSinPathPoint(Vector3 start, Vector3 target, int amplitude, int periods, float phase, int count)
        {
            if (count < 1)
            {
                count = 1;
            }
            Vector3[] points = new Vector3[count + 1];
            for (int i = 0; i <= count; i++)
            {
                float t = (float)i / count;
                Vector3 p = Vector3.Lerp(start, target, t);
                p.y += amplitude * Mathf.Sin(2f * Mathf.PI * periods * t + phase);
                points[i] = p;
            }
            return points;
        }
        #endregion
    }
}
