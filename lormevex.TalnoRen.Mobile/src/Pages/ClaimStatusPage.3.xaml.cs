/*
 * Code-behind for the claim status page, with compiled XAML. It only runs InitializeComponent, so
 * no binding context is set here.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimStatusPage : ContentPage
    {
        public ClaimStatusPage()
        {
            InitializeComponent();
        }
    }
}
