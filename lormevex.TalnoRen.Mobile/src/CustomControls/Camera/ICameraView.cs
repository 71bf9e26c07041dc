/*
 * Contract for a camera view that can be told to capture a picture.
 */
namespace lormevex.TalnoRen.Mobile.CustomControls.Camera
{
    public interface ICameraView
    {
        void TakePicture();
    }
}
