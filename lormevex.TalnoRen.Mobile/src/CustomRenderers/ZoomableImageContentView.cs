/*
 * Content view with two two-way bindable properties: a StartTakingScreenShot flag (default false)
 * and a CroppedImageByteArray byte array (default null).
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class ZoomableImageContentView : ContentView
    {
        public static readonly BindableProperty StartTakingScreenShotProperty =
            BindableProperty.Create("StartTakingScreenShot", typeof(bool), typeof(CustomContentPage), false, BindingMode.TwoWay);

        public bool StartTakingScreenShot
        {
            get => (bool)GetValue(StartTakingScreenShotProperty);
            set => SetValue(StartTakingScreenShotProperty, value);
        }

        public static readonly BindableProperty CroppedImageByteArrayProperty =
            BindableProperty.Create("CroppedImageByteArray", typeof(byte[]), typeof(CustomContentPage), null, BindingMode.TwoWay);

        /// <summary>
        /// Nothing in this class fills, checks or clears the array. It holds whatever a binding or
        /// caller sets, and is null until then.
        /// </summary>
        public byte[] CroppedImageByteArray
        {
            get => (byte[])GetValue(CroppedImageByteArrayProperty);
            set => SetValue(CroppedImageByteArrayProperty, value);
        }

        public ZoomableImageContentView() :base()
        {
        }

    }
}
