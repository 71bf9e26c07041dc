/*
 * Code-behind for the claim support page, with compiled XAML. It only builds the controls and
 * assigns no binding context.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSupportPage : ContentPage
    {
        public ClaimSupportPage()
        {
            InitializeComponent();
        }
    }
}
