/*
 * Xamarin.Forms page for changing a password: it loads its XAML layout, shows a navigation bar and
 * binds to a caller-supplied view model.
 */
namespace lormevex.TalnoRen.Mobile.Pages
{
    using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
    using Xamarin.Forms;

    public partial class ChangePasswordPage : ContentPage
    {
        /// <summary>
        /// Only loads the XAML, so no binding context or navigation bar setting is applied.
        /// </summary>
        public ChangePasswordPage()
        {
            this.InitializeComponent();
        }

        public ChangePasswordPage(ChangePasswordViewModel vm)
        {
            this.InitializeComponent();
            NavigationPage.SetHasNavigationBar((BindableObject)this, true);
            this.BindingContext = vm;
        }
    }
}
