using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    /// <summary>Small helpers for the builders: named objects under a parent, with components, box meshes, file names of prefab paths, and the roles' animator controllers.</summary>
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

        /// <summary>A resource path's last part, the file name a prefab folder's builder names its object after.</summary>
        public static string FileName(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        public static T Add<T>(GameObject parent, string name) where T : Component
        {
            return Node(name, parent).AddComponent<T>();
        }

        /// <summary>A UI object: its Transform is a RectTransform.</summary>
        public static GameObject UI(string name, GameObject parent = null, params Type[] components)
        {
            return Node(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
        }

        public static T UI<T>(GameObject parent, string name) where T : Component
        {
            return UI(name, parent).AddComponent<T>();
        }

        /// <summary>A scene's UI Root: the canvas (with the given components), its orthographic Camera and the EventSystem.</summary>
        public static GameObject UIRoot(params Type[] components)
        {
            GameObject root = UI("UI Root", null, components.Prepend(typeof(Canvas)).ToArray());
            Add<Camera>(root, "Camera").orthographic = true;
            Add<EventSystem>(root, "EventSystem");
            return root;
        }

        /// <summary>
        /// The UI Root of the scenes with a list at the side: a screen-space camera (world x, y on
        /// the canvas are screen pixels) and the list's spot off screen, and (showPos) on screen.
        /// </summary>
        public static GameObject ScreenUIRoot(bool showPos)
        {
            GameObject root = UIRoot();
            Camera camera = root.GetComponentInChildren<Camera>();
            camera.orthographicSize = Screen.height / 2f;
            camera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -100);
            root.GetComponent<Canvas>().worldCamera = camera;
            UI("ScrollHidePos", root).transform.localPosition = new Vector3(Screen.width + 200, Screen.height / 2f, 0);
            if (showPos)
            {
                UI("ScrollShowPos", root).transform.localPosition = new Vector3(Screen.width - 150, Screen.height / 2f, 0);
            }
            return root;
        }

        /// <summary>The Art's main camera, at eye: tagged MainCamera, named "Camera" unless the scene's scripts look for another name.</summary>
        public static Camera MainCamera(GameObject art, Vector3 eye, string name = "Camera")
        {
            Camera camera = Add<Camera>(art, name);
            camera.gameObject.tag = "MainCamera";
            camera.transform.localPosition = eye;
            return camera;
        }

        /// <summary>A mesh whose bounds are a box of the given size about its origin.</summary>
        public static Mesh Box(Vector3 size)
        {
            Mesh mesh = new Mesh();
            mesh.vertices = new[] { size * -0.5f, size * 0.5f };
            return mesh;
        }

        /// <summary>The finger hint of a UI list or button.</summary>
        public static GameObject Finger(GameObject parent)
        {
            return Node("finger", parent, typeof(MeshRenderer), typeof(SkeletonAnimation), typeof(FingerTip));
        }

        /// <summary>The finger hint of a tool or a thing in the world.</summary>
        public static GameObject Finger3D(GameObject parent, string name = "finger3D")
        {
            return Node(name, parent, typeof(MeshRenderer), typeof(SkeletonAnimation), typeof(FingerTip3D));
        }

        /// <summary>Lengths, in seconds, of a role's idle clip and of its other clips where no script gives them.</summary>
        public const float IdleLength = 2f;
        public const float ClipLength = 3f;

        /// <summary>
        /// An animator controller that starts in the state `start` (none if null). Setting
        /// `parameter` to a state's value enters it; it plays a clip of its name and length, whose
        /// events (time, receiver; null for none) call the animated object.
        /// </summary>
        public static RuntimeAnimatorController Controller(string parameter, string start, IEnumerable<(string state, int value, float length, (float, string)[] events)> states)
        {
            RuntimeAnimatorController controller = new RuntimeAnimatorController { defaultState = start };
            foreach (var s in states)
            {
                AnimationClip clip = new AnimationClip { name = s.state, length = s.length };
                foreach (var (time, receiver) in s.events ?? new (float, string)[0])
                {
                    clip.AddEvent(new AnimationEvent { time = time, functionName = receiver });
                }
                controller.AddState(s.state, clip, parameter, s.value);
            }
            return controller;
        }

        /// <summary>A role's controller: it starts in its idle, which `idleValue` enters, of IdleLength, beside `states`.</summary>
        public static RuntimeAnimatorController Controller(string parameter, string idle, int idleValue, IEnumerable<(string state, int value, float length, (float, string)[] events)> states)
        {
            return Controller(parameter, idle, states.Append((idle, idleValue, IdleLength, null)));
        }

        /// <summary>The states role_parameterN (the parameter in lower case) for N from..to, of ClipLength, without events.</summary>
        public static IEnumerable<(string state, int value, float length, (float, string)[] events)> States(string role, string parameter, int from, int to)
        {
            for (int n = from; n <= to; n++)
            {
                yield return (role + "_" + parameter.ToLowerInvariant() + n, n, ClipLength, null);
            }
        }

        /// <summary>The idle pulse: a TweenScale from and to scale one.</summary>
        public static TweenScale Pulse(GameObject go)
        {
            TweenScale pulse = go.AddComponent<TweenScale>();
            pulse.from = Vector3.one;
            pulse.to = Vector3.one;
            return pulse;
        }

        /// <summary>An inspector field set on the object as the prefab holds it, private ones of its base classes too.</summary>
        public static void Set(object target, string field, object value)
        {
            Type type = target.GetType();
            FieldInfo info;
            while ((info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null)
            {
                type = type.BaseType;
            }
            info.SetValue(target, value);
        }
    }
}
