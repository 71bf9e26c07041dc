/*
 * Builds a StackLayout whose children are declared in the XAML file named in its path attribute
 * and loaded when the constructor runs.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/ClaimStatus/ClaimsBasedOnStatusView.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public class ClaimsBasedOnStatusView : StackLayout {
        public ClaimsBasedOnStatusView() {
           
            // Loads the markup onto this instance; without this call none of the XAML-declared
            // children are created.
            InitializeComponent();
        }

        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ClaimsBasedOnStatusView));
        }

        private void __InitComponentRuntime() {
        }
    }
}
