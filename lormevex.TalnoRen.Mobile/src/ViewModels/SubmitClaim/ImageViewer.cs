/*
 * Exposes an image loaded from the file at ImagePath. A new source is built on each read of Image,
 * so ImagePath must be set first.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    internal class ImageViewer : IImageViewer
    {
        public string ImagePath;
        public ImageSource Image
        {
            get
            {
                return ImageSource.FromFile(ImagePath);
            }
        }
    }
}
