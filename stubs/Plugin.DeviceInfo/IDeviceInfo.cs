// Stand-in for Plugin.DeviceInfo's IDeviceInfo: what the app reads about the device and itself (for its
// User-Agent and its version label).
using System;

namespace Plugin.DeviceInfo
{
    public interface IDeviceInfo
    {
        string AppVersion { get; }
        string AppBuild { get; }
        string Platform { get; }
        string Version { get; }
        Version VersionNumber { get; }
        string Manufacturer { get; }
        string Model { get; }
    }
}
