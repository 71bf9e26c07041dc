/*
 * Shows a compiled XAML page bound to a view model passed in by the caller, and sends hardware
 * back presses to that view model's back command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using lormevex.TalnoRen.Mobile.CustomRenderers;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitSelectPetsPage : CustomContentPage
    {
        public SubmitSelectPetsPage(SubmitSelectPetsViewModel vm)
        {
            InitializeComponent();

            BindingContext = vm;
        }

        protected override bool OnBackButtonPressed()
        {
            var vm = BindingContext as SubmitSelectPetsViewModel;
            if (vm != null)
            {
                vm.BackButtonCmd.Execute(null);

                // Returning true marks the press as handled, so the default back navigation does
                // not run as well.
                return true;
            }

            return base.OnBackButtonPressed();
        }
    }
}
