/*
 * Builds a ContentView whose content comes from the XAML file named in its path attribute, loaded
 * once as each instance is constructed.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/ClaimStatus/ClaimStatusProgressView.xaml")]
    public class ClaimStatusProgressView : ContentView {
        public string StatusText {
            set { }
        }

        public ClaimStatusProgressView() {
            // Loading here means every instance has its XAML-declared content as soon as it is
            // created, with no separate call needed by callers.
            InitializeComponent();
        }
        
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ClaimStatusProgressView));
        }

        static ClaimStatusProgressView() {
        }

        private void __InitComponentRuntime() {
        }
    }
}
