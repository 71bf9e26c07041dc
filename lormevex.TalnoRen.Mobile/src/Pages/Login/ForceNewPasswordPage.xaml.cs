/*
 * Xamarin.Forms page that receives its view model through the constructor and uses it as the data
 * source for its compiled XAML.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForceNewPasswordPage : ContentPage
    {
        public ForceNewPasswordPage(ForceNewPasswordViewModel vm)
        {
            InitializeComponent();
            // The injected view model is the source for the bindings declared in this page's XAML.
            BindingContext = vm;
        }
    }
}
