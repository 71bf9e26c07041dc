/*
 * Carries one camera command, taken from the nested CameraCommand enum, as the payload of
 * CameraView's CommandCamera event.
 */
namespace lormevex.TalnoRen.Mobile.CustomControls.Camera.Events
{
    public class CameraCommandEventArgs
    {
        public CameraCommand CamCommand { get; set; }
        public enum CameraCommand
        {
            Open,
            TakePicture,
            CloseCamera,
            Shutdown,
            ClosePreview

        }

    }
}
