/*
 * Page whose compiled XAML layout is built, then bound to the view model its caller supplies.
 */
using Xamarin.Forms.Xaml;

using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Mobile.ViewModels.Home;

namespace lormevex.TalnoRen.Mobile.Pages.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyPage : BaseLoginPage
    {
        public PolicyPage(PolicyViewModel vm)
        {
            InitializeComponent();

            // The XAML's bindings resolve against this view model.
            BindingContext = vm;
        }
    }
}
