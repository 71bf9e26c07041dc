/*
 * Shows the coverage confirmation screen by binding the compiled XAML layout to the view model
 * that the caller passes in.
 */
using lormevex.TalnoRen.Mobile.Extensions;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoverageConfirmationPage : ContentPage
    {
        public CoverageConfirmationPage(CoverageConfirmationViewModel vm)
        {
            InitializeComponent();
            // Set after InitializeComponent so the controls built from XAML take this view model
            // as their binding source.
            BindingContext = vm;
        }

        protected override async void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);
        }
    }
}
