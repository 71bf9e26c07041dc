/*
 * Builds in code the row used for each pet on the claim review page. Each row is a cell holding a
 * two-column grid, with a square image on the left and three stacked labels on the right. Every
 * control is registered by name in a name scope attached to the cell. Each control binds to a
 * property of the row's binding context: ImageSource, Heading, SubText or AddText.
 */
using lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
  public partial class SubmitReviewPage : ContentPage
  {
    private sealed partial class PetCell
    {
      /// <summary>
      /// Every call creates a new cell and new controls, so no control is shared between rows.
      /// </summary>
      internal object LoadDataTemplate()
      {
        ViewCell cell = new ViewCell();
        NameScope nameScope = new NameScope();
        // The scope is attached to this cell alone, so the same four names can repeat in every row
        // without clashing.
        NameScope.SetNameScope(cell, nameScope);

        SquareImage squareImage = new SquareImage();
        Label headingLabel = new Label();
        Label subLabel = new Label();
        Label addLabel = new Label();

        RegisterName(nameScope, "squareimage", squareImage);
        RegisterName(nameScope, "DxHeadingText", headingLabel);
        RegisterName(nameScope, "DxSubText", subLabel);
        RegisterName(nameScope, "DxAddText", addLabel);

        Grid grid = new Grid
        {
          Margin = new Thickness(0, 0, 0, 10),
          ColumnSpacing = 13,
          VerticalOptions = LayoutOptions.Start
        };
        // Star widths 2 and 8 split the width left after spacing 20/80. For example, 300 units
        // minus 13 spacing leaves 287, which gives 57.4 and 229.6.
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        StackLayout imageStack = new StackLayout
        {
          Orientation = StackOrientation.Horizontal,
          VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(imageStack, 0);
        // Binding paths resolve against the cell's BindingContext, which is the row's item.
        squareImage.SetBinding(SquareImage.ImageProperty, "ImageSource");
        imageStack.Children.Add(squareImage);
        grid.Children.Add(imageStack);

        StackLayout textStack = new StackLayout
        {
          HorizontalOptions = LayoutOptions.Start,
          VerticalOptions = LayoutOptions.Center,
          Orientation = StackOrientation.Vertical
        };
        Grid.SetColumn(textStack, 1);

        // The style is looked up by key at runtime and follows later changes to that resource.
        headingLabel.SetDynamicResource(VisualElement.StyleProperty, "mediumPlusMediumDarkTitle");
        headingLabel.VerticalTextAlignment = TextAlignment.End;
        headingLabel.HorizontalTextAlignment = TextAlignment.Start;
        headingLabel.VerticalOptions = LayoutOptions.End;
        // Taps pass through the labels to the cell underneath.
        headingLabel.InputTransparent = true;
        headingLabel.SetBinding(Label.TextProperty, "Heading");
        textStack.Children.Add(headingLabel);

        subLabel.SetDynamicResource(VisualElement.StyleProperty, "mediumRegularDarkTitle");
        // A FontSize set locally takes precedence over the size in the applied style.
        subLabel.FontSize = 13;
        subLabel.VerticalTextAlignment = TextAlignment.Start;
        subLabel.HorizontalTextAlignment = TextAlignment.Start;
        subLabel.VerticalOptions = LayoutOptions.Start;
        subLabel.InputTransparent = true;
        subLabel.SetBinding(Label.TextProperty, "SubText");
        textStack.Children.Add(subLabel);

        addLabel.SetDynamicResource(VisualElement.StyleProperty, "mediumLightDarkTitle");
        addLabel.FontSize = 13;
        addLabel.VerticalTextAlignment = TextAlignment.Start;
        addLabel.HorizontalTextAlignment = TextAlignment.Start;
        addLabel.VerticalOptions = LayoutOptions.Start;
        addLabel.InputTransparent = true;
        addLabel.SetBinding(Label.TextProperty, "AddText");
        textStack.Children.Add(addLabel);

        grid.Children.Add(textStack);

        cell.View = grid;
        return cell;
      }

      private static void RegisterName(INameScope scope, string name, Element element)
      {
        scope.RegisterName(name, element);
        // A StyleId that is already set is kept; only an unset one takes the registered name.
        if (element.StyleId == null)
          element.StyleId = name;
      }
    }
  }
}
