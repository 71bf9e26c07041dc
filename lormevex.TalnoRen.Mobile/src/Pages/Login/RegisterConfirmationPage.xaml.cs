/*
 * Builds the page's layout from its XAML and, when given a view model, binds the page to it.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    public partial class RegisterConfirmationPage : BaseLoginPage
    {
        public RegisterConfirmationPage()
        {
            InitializeComponent();
        }

        public RegisterConfirmationPage(RegisterConfirmationViewModel vm)
        {
            InitializeComponent();
            // Bindings declared in the XAML resolve against this view model; the parameterless
            // constructor leaves the binding context unset.
            BindingContext = vm;
        }
    }
}
