/*
 * Code-behind for the home page, which binds the injected HomeViewModel and refreshes a few pieces
 * of state each time it appears.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage(HomeViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                gotoManageMyPets.IsVisible = false;
                gotoManageMyPets.IsVisible = true;
                // This static flag is shared across the app, so it stays true after leaving home
                // until other code resets it.
                ManagePaymentsViewModel.ManageFromHomePage = true;    
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called
            // The logo scales with page width, so a 400-unit-wide page gives a 200-unit logo,
            // while its height stays at 120.
            homeLogo.WidthRequest = width / 2;
            homeLogo.HeightRequest = 120;
        }
    }
}
