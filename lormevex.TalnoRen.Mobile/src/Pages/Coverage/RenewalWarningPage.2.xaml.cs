/*
 * Code-behind for the renewal warning page; the constructor takes a renewal warning view model and
 * builds the compiled XAML layout.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RenewalWarningPage : ContentPage
    {
        public RenewalWarningPage(RenewalWarningViewModel vm)
        {
            InitializeComponent();
        }
    }
}
