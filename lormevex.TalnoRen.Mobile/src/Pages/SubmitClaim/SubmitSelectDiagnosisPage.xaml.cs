/*
 * Code-behind for the diagnosis-selection page that sends the hardware back button to the view
 * model's back command when one is bound, and otherwise uses default back handling.
 */
using lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Domain;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitSelectDiagnosisPage : CustomContentPage
    {
        public SubmitSelectDiagnosisPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            if (BindingContext is SubmitSelectDiagnosisViewModel vm)
            {
                vm.MyBackPressCmd.Execute(null);

                // Returning true marks the press as handled, so Xamarin.Forms does not also pop
                // the page and leaves navigation to the command.
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
    }
}
