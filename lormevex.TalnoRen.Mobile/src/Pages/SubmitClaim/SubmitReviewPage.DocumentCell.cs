/*
 * Builds in code the row template for the review page's document list. Each row is a two-column
 * grid with a tappable square image on the left and two stacked labels on the right, wrapped in a
 * ViewCell. The image and labels bind to the row's own item through ImageSource, Heading and
 * SubText, while the tap command is taken from the page's binding context. Label styles are looked
 * up by key in the page resources first, then in the application resources.
 */
using lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim;
using lormevex.TalnoRen.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    public partial class SubmitReviewPage : ContentPage
    {
        private ViewCell CreateDocumentCell()
        {
            var documentGrid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 10),
                ColumnSpacing = 13,
                VerticalOptions = LayoutOptions.Start
            };
            // The 2:8 star ratio gives the image column a fifth of the row width and the text
            // column the remaining four fifths.
            documentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            documentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            documentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var imageStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(imageStack, 0);

            var zoomTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // Because the binding source is the page, the command is read from the page's
            // BindingContext rather than from the row item, and the "." parameter binding below
            // hands the row's item to that command.
            zoomTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ZoomDocCmd", source: this));
            zoomTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            imageStack.GestureRecognizers.Add(zoomTap);

            var squareImage = new SquareImageWithPreview { StyleId = "squareimage" };
            squareImage.SetBinding(SquareImageWithPreview.ImageProperty, new Binding("ImageSource"));
            imageStack.Children.Add(squareImage);
            documentGrid.Children.Add(imageStack);

            var textStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetColumn(textStack, 1);

            // Both labels are InputTransparent, so touches pass through them instead of being
            // taken by the text.
            var docTypeText = new Label
            {
                StyleId = "doctypetext",
                Style = FindStyle("mediumPlusMediumDarkTitle"),
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.End,
                InputTransparent = true
            };
            docTypeText.SetBinding(Label.TextProperty, new Binding("Heading"));
            textStack.Children.Add(docTypeText);

            var vetOrPetText = new Label
            {
                StyleId = "vetorpettext",
                Style = FindStyle("mediumRegularDarkTitle"),
                FontSize = 13,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Start,
                InputTransparent = true
            };
            vetOrPetText.SetBinding(Label.TextProperty, new Binding("SubText"));
            textStack.Children.Add(vetOrPetText);

            documentGrid.Children.Add(textStack);

            return new ViewCell { View = documentGrid };
        }

        /// <summary>
        /// Page resources win over application resources with the same key. Null comes back when
        /// neither dictionary has the key, or when the stored value is not a Style, because of the
        /// "as" cast.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
                return pageValue as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue as Style;
            return null;
        }
    }
}
