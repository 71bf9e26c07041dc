/*
 * Builds a StackLayout whose children are declared in the XAML file named in its path attribute
 * and loaded by the constructor.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/ClaimStatus/ClaimsforPetView.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public class ClaimsforPetView : StackLayout {
        public ClaimsforPetView() {
           
            // Each new instance reads the XAML for its own type, so every instance gets its own
            // set of the declared children.
            InitializeComponent();
        }

        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ClaimsforPetView));
        }

        private void __InitComponentRuntime() {
        }
    }
}
