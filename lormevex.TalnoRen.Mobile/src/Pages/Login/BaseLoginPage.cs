/*
 * Content page base class that hides its navigation bar when shown inside a NavigationPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    public class BaseLoginPage : ContentPage
    {
        public BaseLoginPage() : base()
        {
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
