/*
 * Code-behind for the coverage endorsement error page, whose layout comes entirely from compiled
 * XAML; no view model is assigned here.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace lormevex.TalnoRen.Mobile.Pages.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeCoverageEndorsementErrorPage : ContentPage
    {
        public ChangeCoverageEndorsementErrorPage()
        {
            InitializeComponent();
        }
    }
}
