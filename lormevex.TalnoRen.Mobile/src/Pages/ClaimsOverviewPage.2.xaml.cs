/*
 * Code-behind for the claims overview page, which re-shows its Anmlblm element each time the page
 * appears.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsOverviewPage : ContentPage
    {
        public ClaimsOverviewPage(ILogger logger)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Hiding then showing Anmlblm in one main-thread callback re-shows it on every
            // appearance, and it always ends visible.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Anmlblm.IsVisible = false;
                Anmlblm.IsVisible = true;
            });
        }
    }
}
