// Stand-in support for UnityEngine's playing parts: one Player.Ticked subscription that advances every playing component, and the sorting layer table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A component that advances with time; Tick returns false once it has nothing left to play.
    internal interface IMediaTicking
    {
        bool Tick(float deltaTime);
    }

    internal static class MediaClock
    {
        static readonly List<IMediaTicking> items = new List<IMediaTicking>();
        static readonly HashSet<IMediaTicking> members = new HashSet<IMediaTicking>(ReferenceEqualityComparer.Instance);

        // Adds a component that has started playing (or a copy of one, when it wakes); safe to call
        // again. OnTick is subscribed while there is something to advance.
        internal static void Add(IMediaTicking item)
        {
            if (members.Add(item))
            {
                if (items.Count == 0)
                {
                    Player.Ticked += OnTick;
                }
                items.Add(item);
            }
        }

        static void OnTick(float deltaTime)
        {
            IMediaTicking[] snapshot = items.ToArray();
            foreach (IMediaTicking item in snapshot)
            {
                bool keep = (Object)item != null && item.Tick(deltaTime);
                if (!keep)
                {
                    items.Remove(item);
                    members.Remove(item);
                }
            }
            if (items.Count == 0)
            {
                Player.Ticked -= OnTick;
            }
        }

        // Called by Player.Reset: nothing plays in the new app.
        internal static void Clear()
        {
            items.Clear();
            members.Clear();
            Player.Ticked -= OnTick;
        }

        // Whether a component should advance this frame: alive, enabled and in an active hierarchy.
        internal static bool IsLive(Component c)
        {
            if (c == null)
            {
                return false;
            }
            Behaviour b = c as Behaviour;
            return b != null ? b.isActiveAndEnabled : c.gameObject != null && c.gameObject.activeInHierarchy;
        }
    }

    // Sorting layers by name and id, "Default" being 0; a new name gets the next id.
    internal static class SortingLayers
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int> { { "Default", 0 } };

        internal static int IdOf(string name)
        {
            if (name == null)
            {
                return 0;
            }
            int id;
            if (!ids.TryGetValue(name, out id))
            {
                id = ids.Count;
                ids[name] = id;
            }
            return id;
        }

        internal static string NameOf(int id)
        {
            foreach (KeyValuePair<string, int> pair in ids)
            {
                if (pair.Value == id)
                {
                    return pair.Key;
                }
            }
            return string.Empty;
        }
    }
}
