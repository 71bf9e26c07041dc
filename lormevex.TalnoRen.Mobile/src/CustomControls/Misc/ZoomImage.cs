/*
 * ContentView subclass whose constructor and pinch-gesture handler both have empty bodies.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    public class ZoomImage : ContentView
    {
        public ZoomImage()
        {
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
        }
    }
}
