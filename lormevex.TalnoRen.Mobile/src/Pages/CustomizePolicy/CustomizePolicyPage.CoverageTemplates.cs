/*
 * Builds the row templates the customize-policy page uses for its reimbursement and deductible
 * choices. Each template makes a cell whose binding context is a collection, shown as a horizontal
 * strip of CoverageAmount tiles, one per item. The two templates differ only in which page command
 * the tiles fire when tapped.
 */
using lormevex.TalnoRen.Mobile.CustomControls.Coverage;
using Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.CustomizePolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomizePolicyPage : ContentPage
    {
        private DataTemplate CreateReimbursementTemplate()
        {
            return new DataTemplate(() => CreateCoverageRepeaterCell("BindingContext.ReimbursementSelectedCommand"));
        }

        private DataTemplate CreateDeductibleTemplate()
        {
            return new DataTemplate(() => CreateCoverageRepeaterCell("BindingContext.DeductibleSelectedCommand"));
        }

        /// <summary>
        /// The path is captured by the nested item template, so every tile in this cell fires the
        /// same page command.
        /// </summary>
        private ViewCell CreateCoverageRepeaterCell(string selectCommandPath)
        {
            var repeater = new RepeaterView
            {
                StyleId = "MyPetSummaryRepeaterCell",
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ShowSeparator = false
            };
            repeater.SetValue(RepeaterView.EmptyTextProperty, "No elements");
            // Binding to "." makes the cell's own context the item list, so each row handed to
            // this template must itself be a collection of amounts.
            repeater.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("."));
            repeater.SetValue(RepeaterView.ItemTemplateProperty,
                new DataTemplate(() => CreateCoverageAmountCell(selectCommandPath)));

            var layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            layout.Children.Add(repeater);

            return new ViewCell { View = layout };
        }

        private ViewCell CreateCoverageAmountCell(string selectCommandPath)
        {
            var coverageAmount = new CoverageAmount
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The tile's own context is the CoverageAmountItemViewModel item, so its amount text,
            // IsCurrent, IsSelected and the tap's parameter all come from that item.
            coverageAmount.SetBinding(BindableObject.BindingContextProperty, new Binding("."));
            // The source is the page, not the item, so the path's leading BindingContext resolves
            // to the page's view model, where the command lives.
            coverageAmount.SetBinding(CoverageAmount.SelectCommandProperty, new Binding(selectCommandPath, source: this));
            coverageAmount.SetBinding(CoverageAmount.IsCurrentProperty, new Binding("IsCurrent"));
            coverageAmount.SetBinding(CoverageAmount.IsSelectedProperty, new Binding("IsSelected"));

            return new ViewCell { View = coverageAmount };
        }
    }
}
