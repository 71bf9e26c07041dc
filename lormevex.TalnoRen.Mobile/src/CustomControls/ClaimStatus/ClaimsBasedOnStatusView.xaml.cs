/*
 * Code-behind for a stack layout whose compiled XAML markup binds against the view itself.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsBasedOnStatusView : StackLayout
    {
        public ClaimsBasedOnStatusView()
        {
            InitializeComponent();
            // XAML bindings in this view resolve against the view's own properties.
            BindingContext = this;
        }
    }
}
