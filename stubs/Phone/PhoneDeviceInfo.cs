// Part of the phone stand-in: the screen that Xamarin.Forms' Device.Info reports.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Phone.ScreenWidth * ScalingFactor, Phone.ScreenHeight * ScalingFactor);

        public override Size ScaledScreenSize => new Size(Phone.ScreenWidth, Phone.ScreenHeight);

        public override double ScalingFactor => 2;
    }
}
