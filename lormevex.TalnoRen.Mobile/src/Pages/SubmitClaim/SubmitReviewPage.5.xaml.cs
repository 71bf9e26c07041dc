/*
 * Content page whose constructor only loads its compiled XAML; nothing here sets BindingContext,
 * so any view model is assigned elsewhere.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Resources.Services;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitReviewPage : ContentPage
    {
        public SubmitReviewPage()
        {
            InitializeComponent();
        }        
    }
}
