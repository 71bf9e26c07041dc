/*
 * Settings screen, built with or without a SettingsViewModel, that asks the app to reload user
 * data whenever the page disappears.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Resources.Services;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;
using lormevex.TalnoRen.Mobile.Pages.ChangeEmailPasswordNickname;

namespace lormevex.TalnoRen.Mobile.Pages.MyAccount
{
    public partial class SettingsPage
    {
        #region Constructor
        /// <summary>
        /// Leaves BindingContext unset until something else assigns it.
        /// </summary>
        public SettingsPage()
        {
            InitializeComponent();
        }

        public SettingsPage(SettingsViewModel vm) 
        {
            InitializeComponent();

            BindingContext = vm;
        }
        #endregion

        protected override void OnDisappearing()
        {
            // The refresh runs only when the resolved IMainService is the App itself; for any
            // other type the as-cast gives null and nothing happens.
            base.OnDisappearing();
            (App.ServiceLocator.GetInstance<IMainService>() as App)?.RefreshUserData();
        }
    }
}
