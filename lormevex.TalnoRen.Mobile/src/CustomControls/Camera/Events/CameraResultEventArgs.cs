/*
 * Pairs a camera response, None or PictureTaken, with the image bytes of that result.
 */
namespace lormevex.TalnoRen.Mobile.CustomControls.Camera.Events
{
    public class CameraResultEventArgs
    {
        public CameraResponse CamResponse { get; set; }
        public byte[] ImageBytes { get; set; }


        public enum CameraResponse
        {
            None,
            PictureTaken

        }
    }
}
