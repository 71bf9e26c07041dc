// Stand-in for Plugin.DeviceInfo's CrossDeviceInfo: the one device-info object of the app.
namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();
    }
}
