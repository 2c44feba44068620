// Stand-in for UnityEngine's coroutines and yield instructions (WaitForSeconds, AsyncOperation...), with the Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;          // what the coroutine last yielded
        internal int m_YieldFrame;
        internal double m_WakeTime;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // A load or request that finishes later; coroutines can yield on it.
    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;

        public AsyncOperation()
        {
        }

        /// <summary>
        /// Unity's AsyncOperation also has progress, priority, allowSceneActivation and a completed
        /// event. Here isDone is the only state, and it turns true only through SetDone.
        /// </summary>
        public bool isDone
        {
            get { return m_IsDone; }
        }

        // For other stand-ins (and the scene loader): marks the operation finished.
        internal void SetDone()
        {
            m_IsDone = true;
        }
    }

    // Runs the coroutines and the Invoke timers for the frame driver.
    internal static class Scheduler
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Time;
            public float Repeat;
            public bool Cancelled;
        }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        internal static void Clear()
        {
            foreach (Coroutine c in s_Running)
            {
                c.m_Done = true;
            }
            s_Running.Clear();
            s_Invokes.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Running)
            {
                if (c.m_Owner == (object)owner && !c.m_Done)
                {
                    c.m_Done = true;
                }
            }
        }

        // Steps the coroutine until it yields something to wait for, or ends.
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineCore.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        ResumeWaiters(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                co.m_YieldFrame = EngineCore.FrameCount;
                if (y is WaitForSeconds w)
                {
                    co.m_WakeTime = EngineCore.TimeNow + w.m_Seconds;
                }
                return;
            }
        }

        // A coroutine that yielded another one goes on as soon as that one ends.
        static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (!co.m_Done && co.m_Wait == finished && co.m_Owner && co.m_Owner.gameObject.activeInHierarchy)
                {
                    co.m_Wait = null;
                    Advance(co);
                }
            }
        }

        // Whether the coroutine can go on now; checked once a frame, after Update.
        static bool Ready(Coroutine co)
        {
            object y = co.m_Wait;
            if (y is Coroutine other)
            {
                return other.m_Done;
            }
            if (y is AsyncOperation op)
            {
                return op.isDone;
            }
            if (EngineCore.FrameCount <= co.m_YieldFrame)
            {
                return false;
            }
            if (y is WaitForSeconds)
            {
                return EngineCore.TimeNow >= co.m_WakeTime - 1e-6;
            }
            return true;
        }

        internal static void Resume()
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (!co.m_Owner || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (Ready(co))
                {
                    co.m_Wait = null;
                    Advance(co);
                }
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Name = name, Time = EngineCore.TimeNow + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (e.Owner == (object)owner && (name == null || e.Name == name))
                {
                    e.Cancelled = true;
                }
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        internal static void RunInvokes()
        {
            double now = EngineCore.TimeNow + 1e-6;
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled || e.Time > now)
                {
                    continue;
                }
                if (!e.Owner)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (e.Repeat > 0f)
                {
                    e.Time += e.Repeat;
                }
                else
                {
                    e.Cancelled = true;
                }
                if (!MessageInfo.Invoke(e.Owner, e.Name))
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.");
                }
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }
    }
}
