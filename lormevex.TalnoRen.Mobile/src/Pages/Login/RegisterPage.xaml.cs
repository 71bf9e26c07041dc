/*
 * Registration page that builds its compiled XAML layout and binds it to the view model passed in.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : BaseLoginPage
    {
        public RegisterPage(RegisterViewModel vm)
        {
            InitializeComponent();
            // The XAML bindings on this page resolve against the supplied view model.
            BindingContext = vm;
        }
    }
}
