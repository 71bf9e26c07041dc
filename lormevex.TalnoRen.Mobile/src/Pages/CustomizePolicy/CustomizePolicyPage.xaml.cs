/*
 * Builds the policy customization page: four repeaters get item templates from factory methods,
 * and on appearing the page asks a view-model binding context to refresh.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.CustomizePolicy
{
    public partial class CustomizePolicyPage : ContentPage
    {
        public CustomizePolicyPage()
        {
            InitializeComponent();
            // The repeaters exist only after InitializeComponent, so templates are assigned here.
            ReimbursementLimitRepeater.ItemTemplate = CreateReimbursementTemplate();
            DeductibleRepeater.ItemTemplate = CreateDeductibleTemplate();
            ReimbursementPercentageRepeater.ItemTemplate = CreateReimbursementPercentageTemplate();
            WellnessRepeater.ItemTemplate = CreateWellnessTemplate();

            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            // The refresh below runs only if the binding context is a BaseViewModel; otherwise the
            // null-conditional skips it.
            base.OnAppearing();
            (BindingContext as BaseViewModel)?.RefreshPageIfNecessaryAsync();
        }
    }
}
