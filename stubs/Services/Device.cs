// Stand-in for the phone's device information (model name, app version, low-performance iPad check): fixed values.
namespace NativeServices
{
    public static class Device
    {
        public static string DeviceType { get; } = "Unknown";
        public static string AppVersionName { get; } = "1.0";
        public static bool IsIPad2OrMini1 { get; }
    }
}
