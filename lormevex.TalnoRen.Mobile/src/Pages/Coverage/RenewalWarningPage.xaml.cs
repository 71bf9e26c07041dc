/*
 * Creates the renewal warning page from its compiled XAML and binds it to the view model passed in
 * by the caller.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RenewalWarningPage
    {
        public RenewalWarningPage(RenewalWarningViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }
    }
}
