/*
 * Builds the page's controls from its compiled XAML and binds them to a view model supplied by the
 * caller.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitAClaimPage
    {
        public SubmitAClaimPage(ViewModels.SubmitClaim.SubmitAClaimViewModel vm)
        {
            InitializeComponent();
            // Controls that don't set their own binding context inherit this one, so their
            // bindings read from the view model.
            BindingContext = vm;
        }
    }
}
