// Stand-in for Xamarin.Essentials' DevicePlatform: the name of a phone's operating system.
namespace Xamarin.Essentials
{
    public struct DevicePlatform
    {
        readonly string devicePlatform;

        internal DevicePlatform(string devicePlatform) => this.devicePlatform = devicePlatform;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public override string ToString() => devicePlatform ?? string.Empty;
    }
}
