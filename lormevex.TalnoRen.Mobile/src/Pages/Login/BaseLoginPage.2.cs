/*
 * Content page subclass whose constructor adds nothing beyond ContentPage's own construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    public class BaseLoginPage : ContentPage
    {
        #region Constructor
        public BaseLoginPage() : base()
        {

        }
        #endregion
    }
}
