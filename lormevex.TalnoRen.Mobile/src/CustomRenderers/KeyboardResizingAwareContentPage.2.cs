/*
 * Declares a ContentPage subtype whose empty constructor keeps all base ContentPage behaviour
 * unchanged.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class KeyboardResizingAwareContentPage : ContentPage
    {
        #region Constructor
        public KeyboardResizingAwareContentPage()
        {
        }
        #endregion
    }
}
