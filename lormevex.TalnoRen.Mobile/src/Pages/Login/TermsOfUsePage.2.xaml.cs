/*
 * Code-behind for the terms of use page, built on BaseLoginPage; it only loads the compiled XAML
 * layout.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsOfUsePage : BaseLoginPage
    {
        public TermsOfUsePage()
        {
            InitializeComponent();
        }
    }
}
