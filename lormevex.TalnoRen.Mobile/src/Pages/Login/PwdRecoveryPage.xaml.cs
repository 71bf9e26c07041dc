/*
 * Code-behind for a Xamarin.Forms page deriving from BaseLoginPage, with its XAML compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PwdRecoveryPage : BaseLoginPage
    {
        public PwdRecoveryPage()
        {
            // Builds the controls declared in the XAML, so this must run before any named element
            // is used.
            InitializeComponent();
        }
    }
}
