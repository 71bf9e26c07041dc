/*
 * Page that displays a supplied view model and, whenever it appears, awaits that view model's
 * refresh call.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class MyAccountPage : ContentPage
    {
        /// <summary>
        /// Sets no binding context itself.
        /// </summary>
        public MyAccountPage()
        {
            InitializeComponent();
        }

        public MyAccountPage(MyAccountViewModel vm)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);
            
            BindingContext = vm;
        }
        
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            
            // Null or non-BaseViewModel contexts fail this pattern, so no refresh runs.
            if (BindingContext is BaseViewModel vm)
            {
                await vm.RefreshPageIfNecessaryAsync();
            }
        }
    }
}
