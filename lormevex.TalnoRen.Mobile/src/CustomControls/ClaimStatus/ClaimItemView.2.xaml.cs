/*
 * Declares ClaimItemView as a StackLayout whose child elements come from the XAML file named in
 * its path attribute, loaded onto this instance by InitializeComponent.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CustomControls/ClaimStatus/ClaimItemView.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ClaimItemView : StackLayout {

        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ClaimItemView));
        }

        private void __InitComponentRuntime() {
        }
    }
}
