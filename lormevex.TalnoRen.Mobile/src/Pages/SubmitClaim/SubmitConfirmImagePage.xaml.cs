/*
 * Page bound to a view model supplied by its caller, which sends the hardware back button to that
 * view model's back command instead of default navigation.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitConfirmImagePage : CustomContentPage
    {
        public SubmitConfirmImagePage(SubmitConfirmImageViewModel model)
        {
            this.InitializeComponent();

            this.BindingContext = model;
        }

        protected override bool OnBackButtonPressed()
        {
            SubmitConfirmImageViewModel vm = this.BindingContext as SubmitConfirmImageViewModel;
            if (vm != null)
            {
                vm.BackButtonCmd.Execute(null);
                // Returning true marks the press as handled, so the platform does not pop the page
                // itself.
                return true;
            }
            else
            {
                // Default back handling applies only when the binding context is null or some
                // other type.
                return base.OnBackButtonPressed();
            }
        }
    }
}
