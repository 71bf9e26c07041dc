/*
 * Backs an address-review page: its first appearance creates a view model, and later appearances
 * refresh that same view model unless the resolved settings report underwritten.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressReviewPage : ContentPage
    {
        MobileAppSettings Settings;
        public AddressReviewPage()
        {
            // Resolved once per page instance and read again on each appearance.
            Settings = DependencyService.Resolve<MobileAppSettings>();
            InitializeComponent();
            Title = Strings.ChangeAddress;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext == null)
            {
                BindingContext = new AddressReviewViewModel();
            }
            else if (!Settings.Underwritten)
            {                
                // The cast requires the binding context to be an AddressReviewViewModel; any other
                // type throws InvalidCastException.
                AddressReviewViewModel vm = (AddressReviewViewModel)BindingContext;
                vm.OnAppearing();
            }
        }
    }
}
