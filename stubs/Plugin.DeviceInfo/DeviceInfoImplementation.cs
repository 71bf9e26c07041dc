// Stand-in for Plugin.DeviceInfo's device answers: the device is this machine and the app is the program that
// hosts it, so the answers come from the running process and operating system.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Plugin.DeviceInfo
{
    public class DeviceInfoImplementation : IDeviceInfo
    {
        static Version HostVersion => (Assembly.GetEntryAssembly() ?? typeof(DeviceInfoImplementation).Assembly).GetName().Version;

        public string AppVersion => HostVersion.ToString(3);

        public string AppBuild => HostVersion.Revision.ToString();

        public string Platform =>
            RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "Windows"
            : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "macOS"
            : RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? "Linux"
            : "Unknown";

        public string Version => VersionNumber.ToString();

        public Version VersionNumber => Environment.OSVersion.Version;

        public string Manufacturer => ReadMachineIdentity("sys_vendor");

        public string Model => ReadMachineIdentity("product_name");

        // The firmware's description of the machine, where the system publishes it (Linux); else "Unknown".
        static string ReadMachineIdentity(string name)
        {
            try
            {
                var value = File.ReadAllText(Path.Combine("/sys/class/dmi/id", name)).Trim();
                return value.Length > 0 ? value : "Unknown";
            }
            catch (Exception)
            {
                return "Unknown";
            }
        }
    }
}
