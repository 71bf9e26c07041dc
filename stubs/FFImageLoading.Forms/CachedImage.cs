// Stand-in for FFImageLoading.Forms' CachedImage: off a phone there is no image cache or decoder, so it is a plain
// Xamarin.Forms Image that keeps the settings the app's XAML gives it.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        public bool DownsampleToViewSize
        {
            get { return (bool)GetValue(DownsampleToViewSizeProperty); }
            set { SetValue(DownsampleToViewSizeProperty, value); }
        }

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();
    }
}
