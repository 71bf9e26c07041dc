/*
 * Builds two row templates in code for the customize-policy page, one for reimbursement
 * percentages and one for wellness options. Each row holds a horizontal RepeaterView whose items
 * are the row's own binding context. Each item is drawn as a CoverageAmount control bound to the
 * item's IsCurrent and IsSelected. Taps go to a command found on the binding context of the
 * element named "selectcoveragepage", which is looked up when each item cell is created. The two
 * paths differ only in which command they bind.
 */
using lormevex.TalnoRen.Mobile.CustomControls.Coverage;
using lormevex.TalnoRen.Mobile.Pages.CustomizePolicy;
using Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.CustomizePolicy
{
    public partial class CustomizePolicyPage : ContentPage
    {
        private DataTemplate CreateReimbursementPercentageTemplate()
        {
            // Passing the factory method lets each row get a new cell and its own views, so no
            // control is shared between rows.
            return new DataTemplate(CreateReimbursementPercentageCell);
        }

        private object CreateReimbursementPercentageCell()
        {
            var repeater = new RepeaterView
            {
                StyleId = "MyPetSummaryRepeaterCell",
                VerticalOptions = LayoutOptions.FillAndExpand,
                ShowSeparator = false
            };
            repeater.SetValue(RepeaterView.EmptyTextProperty, "No elements");
            repeater.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
            // The "." path makes the row's binding context the repeater's items source, so that
            // context must be a collection of items.
            repeater.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("."));
            // A nested template builds one CoverageAmount cell per item in the row's collection.
            repeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateReimbursementPercentageItemCell));

            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            layout.Children.Add(repeater);

            // The ViewCell wrapper lets this template serve where a Cell is expected, such as a
            // ListView row.
            return new ViewCell { View = layout };
        }

        private object CreateReimbursementPercentageItemCell()
        {
            var coverageAmount = new CoverageAmount
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // This binds the control to the repeater item, a CoverageAmountItemViewModel, so
            // IsCurrent, IsSelected and the tap's parameter come from that item.
            coverageAmount.SetBinding(BindableObject.BindingContextProperty, ".");
            // The command comes from the named element's BindingContext, not from the item, so
            // every item in the row shares the same reimbursement command.
            coverageAmount.SetBinding(CoverageAmount.SelectCommandProperty,
                new Binding("BindingContext.ReimbursementPercentageSelectedCommand", source: this.FindByName<object>("selectcoveragepage")));
            coverageAmount.SetBinding(CoverageAmount.IsCurrentProperty, "IsCurrent");
            coverageAmount.SetBinding(CoverageAmount.IsSelectedProperty, "IsSelected");

            return new ViewCell { View = coverageAmount };
        }

        private DataTemplate CreateWellnessTemplate()
        {
            return new DataTemplate(CreateWellnessCell);
        }

        /// <summary>
        /// Mirrors CreateReimbursementPercentageCell, with wellness items in place of percentages.
        /// </summary>
        private object CreateWellnessCell()
        {
            var repeater = new RepeaterView
            {
                StyleId = "MyPetSummaryRepeaterCell",
                VerticalOptions = LayoutOptions.FillAndExpand,
                ShowSeparator = false
            };
            repeater.SetValue(RepeaterView.EmptyTextProperty, "No elements");
            repeater.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
            repeater.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("."));
            repeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateWellnessItemCell));

            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            layout.Children.Add(repeater);

            return new ViewCell { View = layout };
        }

        private object CreateWellnessItemCell()
        {
            var coverageAmount = new CoverageAmount
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            coverageAmount.SetBinding(BindableObject.BindingContextProperty, ".");
            // Same lookup as the percentage cells, but it binds WellnessSelectedCommand, so
            // wellness taps reach a separate handler.
            coverageAmount.SetBinding(CoverageAmount.SelectCommandProperty,
                new Binding("BindingContext.WellnessSelectedCommand", source: this.FindByName<object>("selectcoveragepage")));
            coverageAmount.SetBinding(CoverageAmount.IsCurrentProperty, "IsCurrent");
            coverageAmount.SetBinding(CoverageAmount.IsSelectedProperty, "IsSelected");

            return new ViewCell { View = coverageAmount };
        }
    }
}
