/*
 * Turns a captured photo's bytes into an image source and switches crop mode on once an image
 * exists. The command handler writes ImageSource, whose setter in turn drives ShowCrop, so the
 * view binds to both without any further calls.
 */
using System.IO;
using System.Windows.Input;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd
{
    public class NewPetCameraViewModel : BaseCameraViewModel
    {
        private readonly ISubmission _submission;
        private ICommand _photoTakenCmd;
        private bool _showCrop;
        private ImageSource _imageSource;

        public NewPetCameraViewModel()
        {
        }

        public ICommand PhotoTakenCmd
        {
            get
            {
                if (_photoTakenCmd is null)
                    _photoTakenCmd = new Command(HandlePhotoTakenCmd);
                return _photoTakenCmd;
            }
        }

        public bool ShowCrop
        {
            get
            {
                return _showCrop;
            }
            set
            {
                // Change notification is raised only when the value actually differs.
                if (_showCrop != value)
                {
                    _showCrop = value;
                    RaisePropertyChanged(nameof(ShowCrop));
                }
            }
        }

        public ImageSource ImageSource
        {
            get
            {
                return _imageSource;
            }
            set
            {
                if (_imageSource != value)
                {
                    _imageSource = value;
                    RaisePropertyChanged(nameof(ImageSource));
                    // ShowCrop follows the image: true for any non-null source, false when the
                    // source is cleared.
                    ShowCrop = _imageSource != null;
                }
            }
        }

        async void HandlePhotoTakenCmd(object obj)
        {
            // A null argument, a non-byte-array argument or an empty array is ignored, leaving the
            // current image in place.
            if (obj is byte[] b && b.Length > 0)
            {
                // The factory wraps the same array in a new MemoryStream each time it is called,
                // so the image can be read more than once.
                ImageSource = ImageSource.FromStream(() => new MemoryStream(b));
            }
        }
    }
}
