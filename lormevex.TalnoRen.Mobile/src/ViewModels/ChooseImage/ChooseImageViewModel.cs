using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.ChooseImage
{
    /// <summary>
    /// Full-size preview of one claim document page; the back button returns to the review page.
    /// </summary>
    public class ChooseImageViewModel : BaseViewModel
    {
        private Command _customBackCommand;
        private ImageSource _theImage;

        public ImageSource TheImage
        {
            get => _theImage;
            set { Set(() => TheImage, ref _theImage, value); }
        }

        public Command CustomBackCommand => _customBackCommand ??= new Command(async () => await NavService.GoBack());

        public void InitializeViewModel(ImageSource image)
        {
            TheImage = image;
        }
    }
}
