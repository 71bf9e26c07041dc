/*
 * Loads the page's XAML layout; the constructor that takes a view model also shows the navigation
 * bar and binds to that view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class ChangeNamePage : ContentPage
    {
        public ChangeNamePage()
        {
            InitializeComponent();
        }

        public ChangeNamePage(ChangeNameViewModel vm)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);

            // Bindings declared in the XAML resolve against this view model.
            this.BindingContext = vm;
        }
    }
}
