/*
 * Code-behind for a custom content page that takes its title from the bound upload view model.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitUploadPage : CustomContentPage
    {
        public SubmitUploadPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The context is set outside this class, so the title is read on each appearance; a
            // missing or different context gives an empty title.
            Title = (BindingContext as SubmitUploadViewModel)?.Title ?? string.Empty;
        }
    }
}
