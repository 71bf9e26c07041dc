/*
 * Builds a Frame whose content comes from the XAML file named in its path attribute, loaded when
 * each instance is constructed.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.CustomControls.Coverage {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/Coverage/PolicySummaryView.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public class PolicySummaryView : Frame {
        public PolicySummaryView() {
            // Every new instance reads the XAML for its own type, so each gets its own set of the
            // declared elements.
            InitializeComponent();
        }

        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(PolicySummaryView));
        }

        private void __InitComponentRuntime() {
        }
    }
}
