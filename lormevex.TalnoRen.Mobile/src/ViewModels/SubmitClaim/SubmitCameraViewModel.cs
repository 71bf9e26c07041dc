/*
 * Camera view model for capturing an invoice image. Setting ImageData builds a preview
 * ImageSource, and IsCaptured switches the guidance text between the hold-steady prompt and the
 * image-is-clear message. Retake sets base-class camera flags so the camera can capture again. Use
 * Image and PhotoTaken share one handler, which uploads the bytes as an invoice under a fixed file
 * name through SubmitAClaimService. That handler alerts the user when the upload fails or throws.
 */
using System;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Pages;
using Xamarin.Forms;
using System.IO;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public class SubmitCameraViewModel : BaseCameraViewModel
    {
        private string _pageTitle;
        private byte[] _imageData;
        private ImageSource _imageCapture;
        private ICommand _photoTakenCmd;
        private string _description;
        private bool _isCaptured;
        private string _leftButtonText;
        private string _rightButtonText;
        private ICommand _retakeBtnCmd;
        private ICommand _useImageBtnCmd;

        /// <summary>
        /// The starting texts match the uncaptured state, which is the same text IsCaptured=false
        /// restores.
        /// </summary>
        public SubmitCameraViewModel()
        {
            Description = Strings.Holddevicesteadyandfit;
            LeftButtonText = Strings.Retake;
            RightButtonText = Strings.UseImage;
        }

        public void InitializeViewModel()
        {
            PageTitle = Strings.CaptureInvoice;
        }

        public string PageTitle
        {
            get => _pageTitle;
            set => Set(nameof(PageTitle), ref _pageTitle, value);
        }

        private async void HandlePhotoTakenCmd(object obj)
        {
            // The flag is cleared for the whole upload and restored afterwards, whether the upload
            // succeeded, failed or threw.
            CanExecuteCommands = false;
            SetBusy(Strings.Uploading);
            try
            {
                string fileName = Strings.CaptureFileName;
                // A false result shows the generic alert. An exception is logged and shows the
                // same alert.
                bool isSuccess = await SubmitAClaimService.UploadFileData(fileName, ImageData,
                    InvoiceOrClaim.Invoice, true);
                if (!isSuccess)
                {
                    await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitCameraViewModel), nameof(HandlePhotoTakenCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error);
            }

            CanExecuteCommands = true;
            IsBusy = false;
        }

        public byte[] ImageData
        {
            get => _imageData;
            set
            {
                // The preview is rebuilt only when Set reports a change. Assigning null leaves the
                // previous ImageCapture in place.
                if (Set(nameof(ImageData), ref _imageData, value))
                {
                    if (value != null)
                    {
                        // The factory opens a fresh MemoryStream over the same array on each call,
                        // so the image source can be read more than once.
                        ImageCapture = ImageSource.FromStream(() => new MemoryStream(value));
                    }
                }
            }
        }

        public ImageSource ImageCapture
        {
            get => _imageCapture;
            set => Set(nameof(ImageCapture), ref _imageCapture, value);
        }

        public ICommand PhotoTakenCmd
        {
            get
            {
                if (_photoTakenCmd == null)
                {
                    _photoTakenCmd = new Command(HandlePhotoTakenCmd);
                }

                return _photoTakenCmd;
            }
        }

        public string Description
        {
            get => _description;
            // The notification is raised on every assignment, even when the value has not changed.
            set
            {
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }

        public bool IsCaptured
        {
            get => _isCaptured;
            set
            {
                _isCaptured = value;
                RaisePropertyChanged(nameof(IsCaptured));
                // For example, true shows Strings.ImageisClear and false restores
                // Strings.Holddevicesteadyandfit.
                if (value)
                {
                    Description = Strings.ImageisClear;
                }
                else
                {
                    Description = Strings.Holddevicesteadyandfit;
                }
            }
        }

        public string LeftButtonText
        {
            get => _leftButtonText;
            set => Set(nameof(LeftButtonText), ref _leftButtonText, value);
        }

        public string RightButtonText
        {
            get => _rightButtonText;
            set => Set(nameof(RightButtonText), ref _rightButtonText, value);
        }

        public ICommand RetakeBtnCmd
        {
            get
            {
                if (_retakeBtnCmd == null)
                {
                    _retakeBtnCmd = new Command(HandleRetakeBtnCmd, RetakeBtnCmdCanExecute);
                }

                return _retakeBtnCmd;
            }
        }

        private void HandleRetakeBtnCmd(object obj)
        {
            // Asks the base camera logic to restart. Setting IsCaptured false also resets the
            // description to the prompt.
            InitializeCameraAgain = true;
            IsCaptured = false;
            ShouldTakePhoto = false;
        }

        /// <summary>
        /// Always true, so Retake stays enabled in every state.
        /// </summary>
        private bool RetakeBtnCmdCanExecute(object arg)
        {
            return true;
        }

        public ICommand UseImageBtnCmd
        {
            get
            {
                if (_useImageBtnCmd == null)
                {
                    // Bound to HandlePhotoTakenCmd, so tapping Use Image uploads ImageData exactly
                    // as PhotoTakenCmd does.
                    _useImageBtnCmd = new Command(HandlePhotoTakenCmd, UseImageBtnCmdCanExecute);
                }

                return _useImageBtnCmd;
            }
        }

        private void HandleUseImageBtnCmd(object obj)
        {
        }

        /// <summary>
        /// Always true, so Use Image stays enabled even when ImageData is null.
        /// </summary>
        private bool UseImageBtnCmdCanExecute(object arg)
        {
            return true;
        }
    }
}
