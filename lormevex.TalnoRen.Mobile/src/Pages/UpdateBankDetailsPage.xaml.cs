/*
 * Shows the bank-details update screen: it binds a supplied view model and, each time the page
 * appears, asks that view model to refresh its data if needed.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateBankDetailsPage : ContentPage
	{
		/// <summary>
		/// Leaves BindingContext unset, so OnAppearing skips the refresh unless a BaseViewModel
		/// context is assigned later.
		/// </summary>
		public UpdateBankDetailsPage ()
		{
			InitializeComponent ();
		}

        public UpdateBankDetailsPage(UpdateBankDetailsViewModel vm)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);
            BindingContext = vm;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            var vm = BindingContext as BaseViewModel;

            if (vm != null)
            {
                await vm.RefreshPageIfNecessaryAsync();
            }
        }
    }
}
