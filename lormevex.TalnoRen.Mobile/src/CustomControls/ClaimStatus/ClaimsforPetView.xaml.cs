/*
 * Code-behind for a XAML-compiled StackLayout that loads its markup, then binds it to itself.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsforPetView : StackLayout
    {
        public ClaimsforPetView()
        {
            InitializeComponent();
            // Replaces any inherited binding context, so the XAML bindings resolve against this
            // control.
            BindingContext = this;
        }
    }
}
