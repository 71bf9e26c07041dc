/*
 * Registration confirmation page that either binds a supplied view model or, through the
 * parameterless constructor, leaves the binding context unset.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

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
            BindingContext = vm;
        }
    }
}
