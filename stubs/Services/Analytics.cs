// Stand-in for the phone's analytics service (Umeng events): each event is recorded and logged; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public sealed class AnalyticsEvent
    {
        public readonly string Name;
        public readonly string[] Values;

        internal AnalyticsEvent(string name, string[] values)
        {
            Name = name;
            Values = values;
        }

        public override string ToString()
        {
            return Values.Length == 0 ? Name : Name + ": " + string.Join(", ", Values);
        }
    }

    public static class Analytics
    {
        public static readonly List<AnalyticsEvent> Events = new List<AnalyticsEvent>();

        static Analytics()
        {
            Player.Resetting += () => Events.Clear();
        }

        public static void Event(string name, params string[] values)
        {
            AnalyticsEvent e = new AnalyticsEvent(name, values == null ? new string[0] : (string[])values.Clone());
            Events.Add(e);
            Debug.Log("[Analytics] " + e);
        }

        public static bool Has(string name)
        {
            return Events.Exists(e => e.Name == name);
        }
    }
}
