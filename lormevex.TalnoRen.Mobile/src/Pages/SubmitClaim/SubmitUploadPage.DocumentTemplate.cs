/*
 * Builds, in code, the row template for one attachable document on the claim upload page,
 * returning a ViewCellExtraContext whose binding context is the document item and whose
 * ExtraContext is bound to the page's own BindingContext. Plain bindings such as HasTitle,
 * ImageSource and the EditText lines resolve against the item. Tap commands are reached as
 * "ExtraContext.…Cmd" with the cell as source and receive the item itself as parameter. The
 * helpers create icons and taps, register element names in the cell's own name scope, and look up
 * resources from the page first and the application second.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    public partial class SubmitUploadPage : CustomContentPage
    {
        /// <summary>
        /// Each call returns a new, independent cell tree, so it can serve as the factory for every
        /// row. The name scope is attached before any names are registered, and the finished frame
        /// becomes the cell's View only after all children are added.
        /// </summary>
        private ViewCellExtraContext LoadDocumentTemplate()
        {
            var viewCell = new ViewCellExtraContext();
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(viewCell, nameScope);

            // The bindings below that have no source resolve against the row item. This one alone
            // reaches the page's BindingContext, and the command bindings reach it through the
            // cell's ExtraContext.
            viewCell.SetBinding(ViewCellExtraContext.ExtraContextProperty, new Binding("BindingContext", source: this));

            var frame1 = new Frame
            {
                CornerRadius = 0,
                Padding = new Thickness(15, 10, 10, 5),
                HasShadow = false,
                BorderColor = GetResource<Color>("GrayBorderColor")
            };

            var content = new StackLayout();

            // Title row
            var titleLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start
            };
            // The whole title row (document name plus the help link) shows only when the item's
            // HasTitle is true; selectRemoveLayout uses the opposite condition.
            titleLayout.SetBinding(VisualElement.IsVisibleProperty, "HasTitle");

            var boxname = new Label
            {
                Margin = new Thickness(0, 3, 0, 0),
                Style = GetResource<Style>("mediumPlusMediumDarkTitle"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = Strings.Invoice
            };
            titleLayout.Children.Add(boxname);

            var extra = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start
            };
            // Unlike the taps from CreateCommandTap, this one binds only the command and passes no
            // parameter, so MoreTooltipCmd runs without a reference to the row.
            var tooltipTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tooltipTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExtraContext.MoreTooltipCmd", source: viewCell));
            extra.GestureRecognizers.Add(tooltipTap);

            var extratext = new Label
            {
                Style = GetResource<Style>("mediumMediumLightTitle"),
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.Center,
                Text = Strings.DocumentQuestions,
                VerticalTextAlignment = TextAlignment.Center
            };
            extra.Children.Add(extratext);
            extra.Children.Add(CreateIcon(IcoMoon.IMHelp));
            titleLayout.Children.Add(extra);
            content.Children.Add(titleLayout);

            // Document row
            var documentGrid = new Grid
            {
                Margin = new Thickness(0, 5, 0, 10),
                VerticalOptions = LayoutOptions.Start
            };
            // Column 0 holds the fixed-size thumbnail (Auto). Column 1 takes the remaining width
            // and holds editGrid and selectGrid stacked in the same cell.
            documentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            documentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var imageFrame = new Frame
            {
                Padding = new Thickness(1),
                WidthRequest = 60,
                HeightRequest = 60,
                CornerRadius = 0,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(imageFrame, 0);
            // The thumbnail border colour is derived from ImageSource through
            // frameBorderColorConverter, so it changes when a document is attached or removed
            // without any code touching the frame.
            imageFrame.SetBinding(Frame.BorderColorProperty, new Binding("ImageSource", converter: GetResource<IValueConverter>("frameBorderColorConverter")));

            // Aspect.Fill stretches the picture to the 60×60 frame (less its 1-unit padding),
            // ignoring its aspect ratio.
            var image = new Image { Aspect = Aspect.Fill };
            image.SetBinding(Image.SourceProperty, "ImageSource");
            imageFrame.Content = image;
            documentGrid.Children.Add(imageFrame);

            // Shown when a document is attached
            var editGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(10, 0, 0, 0)
            };
            // Shares column 1 with selectGrid; which of the two is visible depends on
            // nullToBoolConverter's result for the same ImageSource value, with selectGrid passing
            // Strings.invert as the parameter.
            editGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ImageSource", converter: GetResource<IValueConverter>("nullToBoolConverter")));
            Grid.SetColumn(editGrid, 1);
            editGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            editGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var removeLayout = new StackLayout
            {
                Spacing = GetResource<double>("SmallSpacing"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(removeLayout, 1);
            // The tap sits on the whole StackLayout; the icon and label inside are
            // InputTransparent so a touch on either falls through to this recognizer.
            removeLayout.GestureRecognizers.Add(CreateCommandTap("ExtraContext.RemoveCmd", viewCell));
            removeLayout.Children.Add(CreateIcon(IcoMoon.IMRemove));

            var removetext = new Label
            {
                Style = GetResource<Style>("mediumMediumDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Center,
                InputTransparent = true,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = Strings.Remove,
                TextColor = GetResource<Color>("IconLightBlue")
            };
            removeLayout.Children.Add(removetext);
            editGrid.Children.Add(removeLayout);

            var editTextLayout = new StackLayout
            {
                Spacing = GetResource<double>("SmallSpacing"),
                Orientation = StackOrientation.Vertical
            };
            Grid.SetColumn(editTextLayout, 0);

            var editTextLine1 = new Label
            {
                Style = GetResource<Style>("mediumPlusMediumDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            editTextLine1.SetBinding(Label.TextProperty, "EditTextLine1");
            editTextLayout.Children.Add(editTextLine1);

            var editTextLine2 = new Label
            {
                Style = GetResource<Style>("mediumRegularDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            editTextLine2.SetBinding(Label.TextProperty, "EditTextLine2");
            editTextLayout.Children.Add(editTextLine2);

            var editTextLine3 = new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                Style = GetResource<Style>("mediumRegularDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = GetResource<Color>("IconLightBlue")
            };
            editTextLine3.SetBinding(VisualElement.IsVisibleProperty, new Binding("EditTextLine3", converter: GetResource<IValueConverter>("nullToBoolConverter")));
            editTextLine3.SetBinding(Label.TextProperty, "EditTextLine3");

            // NumberOfTapsRequired is left at its default of one. Unlike the other taps, the
            // parameter here is the item's SessionPageId rather than the whole item.
            var changePetTap = new TapGestureRecognizer();
            changePetTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExtraContext.ChangePetCmd", source: viewCell));
            changePetTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "SessionPageId");
            editTextLine3.GestureRecognizers.Add(changePetTap);
            editTextLayout.Children.Add(editTextLine3);
            editGrid.Children.Add(editTextLayout);
            documentGrid.Children.Add(editGrid);

            // Shown when no document is attached
            var selectGrid = new Grid
            {
                Margin = new Thickness(10, 0, 0, 0)
            };
            Grid.SetColumn(selectGrid, 1);
            // Same binding as editGrid's visibility but with Strings.invert as converter
            // parameter, so the two grids react to ImageSource from opposite sides.
            selectGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ImageSource", converter: GetResource<IValueConverter>("nullToBoolConverter"), converterParameter: Strings.invert));
            selectGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            selectGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var invtaketextlayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(invtaketextlayout, 0);
            // Both action links sit in column 0; this one is aligned to the top (Start) and the
            // select-file link to the bottom (End), so they appear one above the other within the
            // same grid cell.
            invtaketextlayout.GestureRecognizers.Add(CreateCommandTap("ExtraContext.TakePhotoCmd", viewCell));
            invtaketextlayout.Children.Add(CreateIcon(IcoMoon.IMCamera));

            var invtaketext = new Label
            {
                Style = GetResource<Style>("mediumMediumLightTitle"),
                HorizontalOptions = LayoutOptions.Start,
                InputTransparent = true,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = Strings.TakePhoto,
                TextColor = GetResource<Color>("IconLightBlue")
            };
            invtaketextlayout.Children.Add(invtaketext);
            selectGrid.Children.Add(invtaketextlayout);

            var invtextselectlayout = new StackLayout
            {
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(invtextselectlayout, 0);
            invtextselectlayout.GestureRecognizers.Add(CreateCommandTap("ExtraContext.SelectFileCmd", viewCell));
            invtextselectlayout.Children.Add(CreateIcon(IcoMoon.IMImage));

            var invselecttext = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("mediumMediumLightTitle"),
                HorizontalOptions = LayoutOptions.Start,
                InputTransparent = true,
                Text = Strings.SelectFile,
                TextColor = GetResource<Color>("IconLightBlue")
            };
            invtextselectlayout.Children.Add(invselecttext);
            selectGrid.Children.Add(invtextselectlayout);

            var selectRemoveLayout = new StackLayout
            {
                Spacing = GetResource<double>("SmallSpacing"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal
            };
            // The second remove link appears only when HasTitle is false, through
            // inverseBooleanConverter. Untitled rows can therefore be removed before anything is
            // attached, while titled rows cannot.
            selectRemoveLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTitle", converter: GetResource<IValueConverter>("inverseBooleanConverter")));
            Grid.SetColumn(selectRemoveLayout, 1);
            selectRemoveLayout.GestureRecognizers.Add(CreateCommandTap("ExtraContext.RemoveCmd", viewCell));
            selectRemoveLayout.Children.Add(CreateIcon(IcoMoon.IMRemove));

            var selectRemoveText = new Label
            {
                Style = GetResource<Style>("mediumMediumDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Center,
                InputTransparent = true,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = Strings.Remove,
                TextColor = GetResource<Color>("IconLightBlue")
            };
            selectRemoveLayout.Children.Add(selectRemoveText);
            selectGrid.Children.Add(selectRemoveLayout);
            documentGrid.Children.Add(selectGrid);

            content.Children.Add(documentGrid);
            frame1.Content = content;
            viewCell.View = frame1;

            // Registration happens after the tree is complete; only these elements can be found by
            // name, and each also gets its name as StyleId unless one was already set.
            RegisterName(nameScope, "viewcell", viewCell);
            RegisterName(nameScope, "frame1", frame1);
            RegisterName(nameScope, "boxname", boxname);
            RegisterName(nameScope, "extra", extra);
            RegisterName(nameScope, "extratext", extratext);
            RegisterName(nameScope, "removetext", removetext);
            RegisterName(nameScope, "invtaketextlayout", invtaketextlayout);
            RegisterName(nameScope, "invtaketext", invtaketext);
            RegisterName(nameScope, "invtextselectlayout", invtextselectlayout);
            RegisterName(nameScope, "invselecttext", invselecttext);

            return viewCell;
        }

        /// <summary>
        /// The icon is InputTransparent so that taps reach the recognizer on its parent layout.
        /// IconSize is the platform's Medium named font size for IconLabel, so it follows the
        /// device's text sizing rather than a fixed number.
        /// </summary>
        private static IconLabel CreateIcon(string iconId)
        {
            var icon = new IconLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true
            };
            icon.SetValue(IconLabel.IconIdProperty, iconId);
            icon.SetValue(IconLabel.IconSizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(IconLabel)));
            return icon;
        }

        /// <summary>
        /// The command path is resolved with the cell as source, e.g. "ExtraContext.RemoveCmd"
        /// becomes the page view model's RemoveCmd. The parameter binding "." has no source, so it
        /// yields the recognizer's inherited binding context: the row item being tapped.
        /// </summary>
        private static TapGestureRecognizer CreateCommandTap(string commandPath, ViewCellExtraContext viewCell)
        {
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: viewCell));
            // Without this parameter the page command could not tell which of several rows was
            // tapped.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            return tap;
        }

        /// <summary>
        /// Adds the element to the cell's name scope. Registering the same name twice in one scope
        /// is rejected by the name scope, so each name used above is distinct.
        /// </summary>
        private static void RegisterName(INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            // An existing StyleId is kept, so a value set elsewhere is never overwritten.
            if (element.StyleId == null)
            {
                element.StyleId = name;
            }
        }

        /// <summary>
        /// Looks in the page's own Resources first, then falls back to the application dictionary.
        /// A key found in both resolves to the page's value.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // The cast is exact. A boxed value must match T precisely, so "SmallSpacing" has
                // to be stored as a double for GetResource<double> to succeed.
                return (T)value;
            }

            // There is no default here: a key missing from both dictionaries makes the application
            // ResourceDictionary indexer throw KeyNotFoundException, and a wrongly typed value
            // throws InvalidCastException. Template construction therefore stops at the first bad
            // key.
            return (T)Application.Current.Resources[key];
        }
    }
}
