/*
 * Code-behind for the billing address page with two constructors: the parameterless one leaves the
 * binding context unset, and the other makes the given view model the binding context.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Payments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateBillingAddressPage : ContentPage
    {
        public UpdateBillingAddressPage()
        {
            InitializeComponent();
        }

        public UpdateBillingAddressPage(UpdateBillingAddressViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }
    }
}
