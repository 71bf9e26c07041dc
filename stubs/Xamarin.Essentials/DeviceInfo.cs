// Stand-in for Xamarin.Essentials' DeviceInfo: the phone's operating system, as the phone stand-in tells Xamarin.Forms
// (Device.RuntimePlatform).
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => new DevicePlatform(Xamarin.Forms.Device.RuntimePlatform);
    }
}
