using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Starts the game as Unity's player would: registers every scene builder and prefab, loads
    /// FirstScene, and relaunches (a new process: the engine and the game's static state afresh).
    /// </summary>
    public static class Boot
    {
        static bool sRegistered;

        /// <summary>Calls Register() on every static class in Host.Scenes and Host.Prefabs, once.</summary>
        public static void RegisterAll()
        {
            if (sRegistered)
            {
                return;
            }
            sRegistered = true;
            foreach (Type type in typeof(Boot).Assembly.GetTypes())
            {
                if (type.Namespace == "Host.Scenes" || type.Namespace == "Host.Prefabs")
                {
                    MethodInfo register = type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
                    if (register != null)
                    {
                        register.Invoke(null, null);
                    }
                }
            }
        }

        /// <summary>Quits and launches again: what was saved to the data folder stays.</summary>
        public static void Relaunch()
        {
            // Quitting saves PlayerPrefs, as Unity does.
            PlayerPrefs.Save();
            Player.Reset();
            ResetStatics(typeof(PBase).Assembly);
            RegisterAll();
        }

        /// <summary>Loads FirstScene, whose ApplicationScene starts the game.</summary>
        public static void Start()
        {
            RegisterAll();
            SceneManager.LoadScene("FirstScene");
            Player.Step();
        }

        public static string ActiveScene
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        /// <summary>Runs frames until the scene is up and LoadingScene has finished.</summary>
        public static bool RunUntilLoaded(string scene, float maxSeconds = 60f)
        {
            return Player.RunUntil(() => ActiveScene == scene && !LoadingScene.IsLoading, maxSeconds);
        }

        /// <summary>Asks the game for a scene through its own LoadingScene and runs until it is up.</summary>
        public static bool GotoScene(string scene, float maxSeconds = 60f)
        {
            LoadingScene.GotoScene(scene);
            return RunUntilLoaded(scene, maxSeconds);
        }

        /// <summary>A new process: every static field of the game's types back to its initial value.</summary>
        static void ResetStatics(Assembly assembly)
        {
            HashSet<Type> done = new HashSet<Type>();
            foreach (Type type in assembly.GetTypes())
            {
                for (Type t = type; t != null && t.Assembly == assembly; t = t.BaseType)
                {
                    if (!t.ContainsGenericParameters && done.Add(t))
                    {
                        ResetType(t);
                    }
                }
            }
        }

        static void ResetType(Type type)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // Reflection won't run a type initializer twice; a call emitted to it does.
                DynamicMethod rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}
