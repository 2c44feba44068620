// Stand-in for the phone's local notifications: each registration is counted and logged; nothing is scheduled.
using UnityEngine;

namespace NativeServices
{
    public static class Notifications
    {
        public static int Registrations { get; private set; }

        static Notifications()
        {
            Player.Resetting += () => Registrations = 0;
        }

        public static void Register()
        {
            Registrations++;
            Debug.Log("[Notifications] registered");
        }
    }
}
