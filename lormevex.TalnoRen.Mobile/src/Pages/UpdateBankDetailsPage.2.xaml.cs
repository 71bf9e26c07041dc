/*
 * Code-behind for the bank details page. Each time it appears, it clears the account and routing
 * entries on the main thread and then refills them from the bound UpdateBankDetailsViewModel.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class UpdateBankDetailsPage : ContentPage
    {
        public UpdateBankDetailsPage()
        {
            InitializeComponent();
        }

        public UpdateBankDetailsPage(UpdateBankDetailsViewModel vm) : this()
        {
            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                AccountRoutingNmbr.Text = "";//Reinitialize bank account/routing numbers upon Allow
                RoutingNmbr.Text = ""; //Reinitialize
                // If the binding context is not an UpdateBankDetailsViewModel, ?. yields null and
                // both entries are left without text.
                AccountRoutingNmbr.Text = (this.BindingContext as UpdateBankDetailsViewModel)?.AccountNmbr;
                RoutingNmbr.Text = (this.BindingContext as UpdateBankDetailsViewModel)?.RoutingNmbr;
            });
        }
    }
}
