/*
 * Code-behind for PwdRecoveryPage, deriving from BaseLoginPage; its constructor only builds the
 * compiled XAML layout and sets no binding context.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static lormevex.TalnoRen.Mobile.Pages.Login.ForgetPasswordPage;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PwdRecoveryPage : BaseLoginPage
    {
        public PwdRecoveryPage()
        {
            InitializeComponent();
        }
    }
}
