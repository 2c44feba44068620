// Stand-in for the phone's device information (model name, app version, low-performance iPad check): fixed values a test may set.
using UnityEngine;

namespace NativeServices
{
    public static class Device
    {
        public static string DeviceType { get; set; } = DefaultDeviceType;
        public static string AppVersionName { get; set; } = DefaultAppVersionName;
        public static bool IsIPad2OrMini1 { get; set; }

        const string DefaultDeviceType = "Unknown";
        const string DefaultAppVersionName = "1.0";

        static Device()
        {
            Player.Resetting += () =>
            {
                DeviceType = DefaultDeviceType;
                AppVersionName = DefaultAppVersionName;
                IsIPad2OrMini1 = false;
            };
        }
    }
}
