/*
 * A Xamarin.Forms page built from compiled XAML whose bindings resolve against the view model
 * passed to its second constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;

namespace lormevex.TalnoRen.Mobile.Pages.Payments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateBillingAddressPage : ContentPage
    {
        /// <summary>
        /// Leaves BindingContext unset, so XAML bindings show nothing until a context is assigned.
        /// </summary>
        public UpdateBillingAddressPage()
        {
            InitializeComponent();
        }

        public UpdateBillingAddressPage(UpdateBillingAddressViewModel vm)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);

            // Set after InitializeComponent so the bindings created from the XAML pick up this
            // view model.
            this.BindingContext = vm;
        }
    }
}
