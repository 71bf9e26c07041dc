/*
 * Base view model for camera screens. TakePictureCmd only sets the bindable ShouldTakePhoto flag
 * to true, so capture is signalled through property-change notification. CommandCamera is an
 * outgoing event that a listener can subscribe to for instructions such as shutdown. Nothing here
 * resets ShouldTakePhoto, so the listener must set it back to false before a later press can
 * notify again.
 */
using System;
using System.Windows.Input;
using lormevex.TalnoRen.Mobile.CustomControls.Camera.Events;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels
{
    public abstract class BaseCameraViewModel : BaseViewModel
    {
        protected bool _shouldTakePhoto;

        public bool ShouldTakePhoto
        {
            get => _shouldTakePhoto;
            set
            {
                // Notification fires only on a real change, so setting true while the flag is
                // already true raises nothing.
                if (_shouldTakePhoto != value)
                {
                    _shouldTakePhoto = value;
                    RaisePropertyChanged(()=> ShouldTakePhoto);
                }
            }
        }

        protected ICommand _takePictureCmd;
        public ICommand TakePictureCmd
        {
            get
            {
                // The command is created on first access and the same instance is reused
                // afterwards.
                if (_takePictureCmd == null)
                {
                    _takePictureCmd = new Command(HandleTakePictureCmd);
                }
                return _takePictureCmd;
            }
        }
        protected void HandleTakePictureCmd(object obj)
        {
            ShouldTakePhoto = true;
        }


        private bool _initializeCameraAgain;

        public event EventHandler<CameraCommandEventArgs> CommandCamera;

        public void ShutDownCamera()
        {
            OnCommandCamera(new CameraCommandEventArgs()
            {
                CamCommand = CameraCommandEventArgs.CameraCommand.Shutdown
            });
        }

        public virtual void OnCommandCamera(CameraCommandEventArgs e)
        {
            // Copying the delegate to a local avoids a race if the last subscriber detaches
            // between the null check and the call.
            var handler = CommandCamera;
            handler?.Invoke(this, e);
        }

        public bool InitializeCameraAgain
        {
            get => _initializeCameraAgain;
            set
            {
                // Unlike ShouldTakePhoto, this setter notifies on every assignment, even when the
                // value is unchanged, so repeated sets of true each re-signal.
                _initializeCameraAgain = value;
                RaisePropertyChanged(()=> InitializeCameraAgain);
            }
        }
    }
}
