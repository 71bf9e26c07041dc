/*
 * Content page with a plain, non-bindable CancelsTouchesInView field that starts as true.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class KeyboardResizingAwareContentPage : ContentPage
    {
        public bool CancelsTouchesInView = true; //default
    }
}
