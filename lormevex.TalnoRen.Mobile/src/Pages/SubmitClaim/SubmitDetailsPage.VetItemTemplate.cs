/*
 * Builds, in code, the list cell template for vet entries on the claim details page. Each cell
 * shows a name above a tight stack of two address lines and an italic explanation. Every label's
 * visibility is bound to the same property as its text. A tap on the cell sends the cell's item to
 * the page's list selection command. Styles, the converter and the background colour are looked up
 * first in the page resources, then in the application resources.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    public partial class SubmitDetailsPage : KeyboardResizingAwareContentPage
    {
        /// <summary>
        /// Returns null when neither dictionary holds the key, so the callers' "as" casts give null
        /// instead of throwing.
        /// </summary>
        private object LookupResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            // Checked second, so a page resource with the same key takes precedence over the
            // application-wide one.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private DataTemplate CreateVetItemTemplate()
        {
            // The factory runs once for each cell created, so every cell gets its own controls and
            // repeats the resource lookups.
            return new DataTemplate(() =>
            {
                var stringConverter = LookupResource("stringConverter") as IValueConverter;
                // A single colour instance shared by the three secondary labels of one cell.
                var textColor = new Color(0.3333333432674408, 0.3333333432674408, 0.3333333432674408, 1d);

                var vetname = new Label
                {
                    StyleId = "vetname",
                    Style = LookupResource("mediumPlusMediumDarkTitle") as Style,
                    FontSize = 15
                };
                // Visibility takes the same Name value as the text, passed through the
                // stringConverter resource, so the converter decides from the string whether the
                // label shows.
                vetname.SetBinding(VisualElement.IsVisibleProperty, new Binding("Name", converter: stringConverter));
                vetname.SetBinding(Label.TextProperty, "Name");

                var vetaddr1 = new Label
                {
                    StyleId = "vetaddr1",
                    TextColor = textColor,
                    Style = LookupResource("mediumRegularDarkTitle") as Style
                };
                vetaddr1.SetBinding(VisualElement.IsVisibleProperty, new Binding("Addr1", converter: stringConverter));
                vetaddr1.SetBinding(Label.TextProperty, "Addr1");

                var vetaddr2 = new Label
                {
                    StyleId = "vetaddr2",
                    TextColor = textColor,
                    Style = LookupResource("mediumRegularDarkTitle") as Style
                };
                vetaddr2.SetBinding(VisualElement.IsVisibleProperty, new Binding("Addr2", converter: stringConverter));
                vetaddr2.SetBinding(Label.TextProperty, "Addr2");

                var explText = new Label
                {
                    StyleId = "explText",
                    TextColor = textColor,
                    Style = LookupResource("mediumRegularDarkTitle") as Style,
                    FontAttributes = FontAttributes.Italic
                };
                explText.SetBinding(VisualElement.IsVisibleProperty, new Binding("ExplanationText", converter: stringConverter));
                explText.SetBinding(Label.TextProperty, "ExplanationText");

                // Zero spacing keeps the address lines and the explanation packed together beneath
                // the name.
                var addressLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0
                };
                addressLayout.Children.Add(vetaddr1);
                addressLayout.Children.Add(vetaddr2);
                addressLayout.Children.Add(explText);

                var itemLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0d, 10d)
                };
                // The background is set only when the resource exists and is a Color; otherwise
                // the layout keeps its default.
                if (LookupResource("PageGrayColor") is Color pageGrayColor)
                    itemLayout.BackgroundColor = pageGrayColor;

                var tap = new TapGestureRecognizer();
                // The source is the page, not the item, so the command is read from the page's
                // BindingContext. The "." parameter binding passes the cell's own item to it.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ListSelectionCommand", source: this));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                itemLayout.GestureRecognizers.Add(tap);

                itemLayout.Children.Add(vetname);
                itemLayout.Children.Add(addressLayout);

                // Wrapping the layout in a ViewCell lets the list host it as a cell.
                return new ViewCell { View = itemLayout };
            });
        }
    }
}
