/*
 * Stack layout built from compiled XAML, with its markup's bindings resolving against the view
 * itself.
 */
namespace lormevex.TalnoRen.Mobile.CustomControls.Coverage
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PetInsuranceDetailsView : StackLayout
    {
        public PetInsuranceDetailsView()
        {
            InitializeComponent();
            // Bindings in the markup read this control's own members.
            BindingContext = this;
        }
    }
}
