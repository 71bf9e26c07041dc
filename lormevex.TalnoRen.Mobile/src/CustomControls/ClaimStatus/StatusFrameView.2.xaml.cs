/*
 * Builds a ContentView from the XAML file named in its path attribute; both constructors load the
 * same markup onto the new instance.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/ClaimStatus/StatusFrameView.xaml")]
    public class StatusFrameView : ContentView {
        public StatusFrameView() {
            // Xamarin.Forms XAML creates elements through a parameterless constructor, so this is
            // the form that markup can use.
            InitializeComponent();
        }
        public StatusFrameView(string imagestring , string colorcode, string progressRingColor) {
             InitializeComponent();
        }

        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(StatusFrameView));
        }

        private void __InitComponentRuntime() {
        }
    }
}
