/*
 * Defines the change-address page, whose XAML layout binds to a ChangeAddressViewModel when one is
 * passed in.
 */
using Xamarin.Forms;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class ChangeAddressPage : ContentPage
    {
        public ChangeAddressPage()
        {
            InitializeComponent();
        }

        public ChangeAddressPage(ChangeAddressViewModel vm)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
            // The parameterless constructor sets no BindingContext, so its bindings have no
            // source.
            BindingContext = vm;
        }
    }
}
