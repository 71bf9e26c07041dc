/*
 * Settings page that binds a SettingsViewModel and calls its SetUseFingerPrint whenever the page
 * disappears.
 */
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.MyAccount
{
    public partial class SettingsPage : ContentPage
    {
        /// <summary>
        /// Leaves BindingContext unset, so OnDisappearing makes no view-model call.
        /// </summary>
        public SettingsPage()
        {
            InitializeComponent();
        }

        public SettingsPage(SettingsViewModel vm)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
            BindingContext = vm;
        }

        /// <summary>
        /// The cast with ?. skips the call when no SettingsViewModel is bound.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as SettingsViewModel)?.SetUseFingerPrint();
        }
    }
}
