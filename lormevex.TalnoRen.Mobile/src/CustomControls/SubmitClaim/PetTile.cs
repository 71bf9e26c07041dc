/*
 * Builds a pet card in code, whose image and labels bind by path to properties of the tile's
 * BindingContext, the pet. The card keeps no state of its own. Tapping its link sends the pet to a
 * command found on the view model of the enclosing page.
 */
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    /// <summary>
    /// One pet of the pets list, as a card: its picture, name and description, and a "View Details"
    /// link that runs the page's SelectedPetCmd with this pet.
    /// </summary>
    public class PetTile : Frame
    {
        public PetTile()
        {
            Padding = new Thickness(10);
            CornerRadius = 0;
            HasShadow = false;
            BackgroundColor = Color.White;

            var image = new Image { Aspect = Aspect.AspectFill, HeightRequest = 75, WidthRequest = 75 };
            image.SetBinding(Image.SourceProperty, "ImageResource");

            var name = new Label { FontAttributes = FontAttributes.Bold };
            name.SetBinding(Label.TextProperty, "Name");
            var description = new Label();
            description.SetBinding(Label.TextProperty, "Description");

            var viewDetails = new Label { Text = Strings.ViewDetails, HorizontalOptions = LayoutOptions.End };
            var selectPet = new TapGestureRecognizer();
            // Binds to SelectedPetCmd on the BindingContext of the nearest Page ancestor, because
            // the tile's own BindingContext is the pet and has no such command.
            selectPet.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectedPetCmd", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(Page))));
            // The path "." passes the tile's whole BindingContext, the pet itself, as the command
            // parameter.
            selectPet.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            viewDetails.GestureRecognizers.Add(selectPet);

            // The Auto column is as wide as the 75-wide image, and the Star column gives the name
            // and description the rest of the width.
            var header = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            header.Children.Add(image, 0, 0);
            header.Children.Add(new StackLayout { Children = { name, description } }, 1, 0);

            Content = new StackLayout { Children = { header, viewDetails } };
        }
    }
}
