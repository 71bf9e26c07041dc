/*
 * Builds, in code, the row cell for a list of claim-form uploads. Each row shows either a filled
 * state (thumbnail, text lines and a remove action) or an empty upload state (take photo, select
 * file, remove), depending on the item's ImageSource. LoadDataTemplate binds the cell's
 * ExtraContext to this page's BindingContext. Tap bindings that start with "ExtraContext." and use
 * the cell as their source can therefore reach page-level commands, while every other binding
 * resolves against the row item. The helpers below supply icons, remove labels, tap recognizers
 * and the review trigger. Every resource lookup goes through FindTemplateResource.
 */
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Mobile.CustomControls.Standard;
using lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    public partial class SubmitUploadPage
    {
        /// <summary>
        /// Each call builds a new cell and a new view tree, so no view instance is shared between
        /// rows.
        /// </summary>
        private object LoadDataTemplate()
        {
            // The cell gets its own NameScope, so the names registered near the end of this method
            // live in a scope that belongs to this cell alone.
            var viewCell = new ViewCellExtraContext();
            NameScope.SetNameScope(viewCell, new NameScope());
            // The source is the page rather than the cell's own BindingContext. ExtraContext
            // therefore follows the page's context, while the cell's BindingContext stays the row
            // item.
            viewCell.SetBinding(
                ViewCellExtraContext.ExtraContextProperty,
                new Binding("BindingContext", source: this));

            // Create views with bindings for displaying each property.
            var boxname = new Label
            {
                Style = (Style)FindTemplateResource("mediumPlusMediumDarkTitle"),
                Margin = new Thickness(0.0, 3.0, 0.0, 0.0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = TalnoRen.Domain.Strings.PetClaimForms
            };
            // The header row holds the localized forms title and is shown or hidden by the item's
            // HasTitle.
            var titleLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                Children = { boxname }
            };
            titleLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTitle"));

            // Aspect.Fill stretches the image to the frame's inner area: 60 minus 1 padding on
            // each side gives 58 by 58.
            var image = new Image { Aspect = Aspect.Fill };
            image.SetBinding(Image.SourceProperty, new Binding("ImageSource"));
            var imageFrame = new Frame
            {
                Padding = new Thickness(1.0),
                WidthRequest = 60.0,
                HeightRequest = 60.0,
                CornerRadius = 0.0f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = image
            };
            Grid.SetColumn(imageFrame, 0);
            // The border color is derived from ImageSource through the frameBorderColorConverter
            // resource, so it changes when an image is set or cleared.
            imageFrame.SetBinding(
                Frame.BorderColorProperty,
                new Binding("ImageSource", converter: (IValueConverter)FindTemplateResource("frameBorderColorConverter")));

            // This remove action belongs to the filled state and sits in the auto-width right
            // column of detailsGrid.
            var removeLayout = new StackLayout
            {
                Spacing = (double)FindTemplateResource("SmallSpacing"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Children = { CreateUploadIcon(TalnoRen.Domain.IcoMoon.IMRemove), CreateRemoveLabel() }
            };
            Grid.SetColumn(removeLayout, 1);
            // The command comes from the page through the cell's ExtraContext. The "." parameter
            // path passes the row item itself to RemoveCmd.
            removeLayout.GestureRecognizers.Add(CreateCellTap(viewCell, "ExtraContext.RemoveCmd", "."));

            var editTextLine1 = new Label
            {
                Style = (Style)FindTemplateResource("mediumPlusMediumDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            editTextLine1.SetBinding(Label.TextProperty, new Binding("EditTextLine1"));
            // While the item's NeedsReviewed matches the trigger, the first two text lines switch
            // to the error text color.
            AddNeedsReviewedTrigger(editTextLine1);

            var editTextLine2 = new Label
            {
                Style = (Style)FindTemplateResource("mediumRegularDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            editTextLine2.SetBinding(Label.TextProperty, new Binding("EditTextLine2"));
            AddNeedsReviewedTrigger(editTextLine2);

            var editTextLine3 = new Label
            {
                Margin = new Thickness(0.0, 2.0, 0.0, 0.0),
                Style = (Style)FindTemplateResource("mediumRegularDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)FindTemplateResource("IconLightBlue")
            };
            // Visibility of the third line is computed from EditTextLine3 by the
            // nullToBoolConverter resource, and its text is bound separately below.
            editTextLine3.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding("EditTextLine3", converter: (IValueConverter)FindTemplateResource("nullToBoolConverter")));
            editTextLine3.SetBinding(Label.TextProperty, new Binding("EditTextLine3"));
            var changePetTap = new TapGestureRecognizer();
            // The command is the page's ChangePetCmd, reached through the cell's ExtraContext.
            changePetTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExtraContext.ChangePetCmd", source: viewCell));
            // Unlike the other taps, the parameter here is the item's SessionPageId, not the whole
            // item.
            changePetTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("SessionPageId"));
            editTextLine3.GestureRecognizers.Add(changePetTap);

            var editTextLayout = new StackLayout
            {
                Spacing = (double)FindTemplateResource("SmallSpacing"),
                Orientation = StackOrientation.Vertical,
                Children = { editTextLine1, editTextLine2, editTextLine3 }
            };
            Grid.SetColumn(editTextLayout, 0);

            // The text column takes the remaining width (Star), and the remove action takes only
            // what it needs (Auto).
            var detailsGrid = new Grid
            {
                Margin = new Thickness(10.0, 0.0, 0.0, 0.0),
                VerticalOptions = LayoutOptions.Start,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                Children = { removeLayout, editTextLayout }
            };
            // detailsGrid and uploadGrid both sit in column 1 of itemGrid. Both take their
            // visibility from ImageSource through the same converter, but uploadGrid also passes
            // the invert parameter.
            Grid.SetColumn(detailsGrid, 1);
            detailsGrid.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding("ImageSource", converter: (IValueConverter)FindTemplateResource("nullToBoolConverter")));

            // InputTransparent lets a tap on the label fall through to the tap recognizer on its
            // parent layout.
            var invtaketext = new Label
            {
                Style = (Style)FindTemplateResource("mediumMediumLightTitle"),
                HorizontalOptions = LayoutOptions.Start,
                InputTransparent = true,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = TalnoRen.Domain.Strings.TakePhoto,
                TextColor = (Color)FindTemplateResource("IconLightBlue")
            };
            var invtaketextlayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children = { CreateUploadIcon(TalnoRen.Domain.IcoMoon.IMCamera), invtaketext }
            };
            // The take-photo and select-file rows share column 0 of uploadGrid, which has no row
            // definitions. They overlap in the same cell and are separated only by the Start and
            // End vertical options.
            Grid.SetColumn(invtaketextlayout, 0);
            // Taking a photo runs the page's TakePhotoCmd with the row item as parameter.
            invtaketextlayout.GestureRecognizers.Add(CreateCellTap(viewCell, "ExtraContext.TakePhotoCmd", "."));

            var invselecttext = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)FindTemplateResource("mediumMediumLightTitle"),
                HorizontalOptions = LayoutOptions.Start,
                InputTransparent = true,
                Text = TalnoRen.Domain.Strings.SelectFile,
                TextColor = (Color)FindTemplateResource("IconLightBlue")
            };
            var invtextselectlayout = new StackLayout
            {
                Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                VerticalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Children = { CreateUploadIcon(TalnoRen.Domain.IcoMoon.IMImage), invselecttext }
            };
            Grid.SetColumn(invtextselectlayout, 0);
            // Selecting a file runs the page's SelectFileCmd with the row item as parameter.
            invtextselectlayout.GestureRecognizers.Add(CreateCellTap(viewCell, "ExtraContext.SelectFileCmd", "."));

            // A second remove action for the empty state, shown only when HasTitle converts to
            // false through the inverseBooleanConverter resource.
            var titleRemoveLayout = new StackLayout
            {
                Spacing = (double)FindTemplateResource("SmallSpacing"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
                Children = { CreateUploadIcon(TalnoRen.Domain.IcoMoon.IMRemove), CreateRemoveLabel() }
            };
            Grid.SetColumn(titleRemoveLayout, 1);
            titleRemoveLayout.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding("HasTitle", converter: (IValueConverter)FindTemplateResource("inverseBooleanConverter")));
            // This runs the same RemoveCmd as removeLayout, with the same row-item parameter.
            titleRemoveLayout.GestureRecognizers.Add(CreateCellTap(viewCell, "ExtraContext.RemoveCmd", "."));

            var uploadGrid = new Grid
            {
                Margin = new Thickness(10.0, 0.0, 0.0, 0.0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                Children = { invtaketextlayout, invtextselectlayout, titleRemoveLayout }
            };
            Grid.SetColumn(uploadGrid, 1);
            // The converter parameter Strings.invert is what distinguishes this binding from
            // detailsGrid's binding on ImageSource.
            uploadGrid.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding(
                    "ImageSource",
                    converter: (IValueConverter)FindTemplateResource("nullToBoolConverter"),
                    converterParameter: TalnoRen.Domain.Strings.invert));

            // Column 0 is sized to the 60-wide thumbnail frame. Column 1 takes the rest and holds
            // whichever of detailsGrid or uploadGrid is visible.
            var itemGrid = new Grid
            {
                Margin = new Thickness(0.0, 5.0, 0.0, 10.0),
                VerticalOptions = LayoutOptions.Start,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                Children = { imageFrame, detailsGrid, uploadGrid }
            };

            // A square, shadowless bordered card wraps the title row and the item grid.
            var frame1 = new Frame
            {
                CornerRadius = 0.0f,
                Padding = new Thickness(15.0, 10.0, 10.0, 5.0),
                HasShadow = false,
                BorderColor = (Color)FindTemplateResource("GrayBorderColor"),
                Content = new StackLayout
                {
                    Children = { titleLayout, itemGrid }
                }
            };

            // The validation message sits below the card, outside its border. Its visibility comes
            // from ErrorMessage through the StringToBoolConverter resource.
            var validationMessage = new ValidationMessage
            {
                Margin = new Thickness(0.0, 10.0, 0.0, 10.0)
            };
            validationMessage.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding("ErrorMessage", converter: (IValueConverter)FindTemplateResource("StringToBoolConverter")));
            validationMessage.SetBinding(ValidationMessage.ErrorTextProperty, new Binding("ErrorMessage"));

            StackLayout stackLayout = new StackLayout
            {
                Padding = new Thickness(0.0),
                Margin = new Thickness(0.0),
                Spacing = 0.0,
                Children = { frame1, validationMessage }
            };

            // Several views are registered by name in the cell's own scope so that they can be
            // looked up by name. Each StyleId is set to the same name only when none was set
            // before.
            NameScope.GetNameScope(viewCell).RegisterName("viewcell", viewCell);
            if (viewCell.StyleId == null) viewCell.StyleId = "viewcell";
            NameScope.GetNameScope(viewCell).RegisterName("frame1", frame1);
            if (frame1.StyleId == null) frame1.StyleId = "frame1";
            NameScope.GetNameScope(viewCell).RegisterName("boxname", boxname);
            if (boxname.StyleId == null) boxname.StyleId = "boxname";
            NameScope.GetNameScope(viewCell).RegisterName("invtaketextlayout", invtaketextlayout);
            if (invtaketextlayout.StyleId == null) invtaketextlayout.StyleId = "invtaketextlayout";
            NameScope.GetNameScope(viewCell).RegisterName("invtaketext", invtaketext);
            if (invtaketext.StyleId == null) invtaketext.StyleId = "invtaketext";
            NameScope.GetNameScope(viewCell).RegisterName("invtextselectlayout", invtextselectlayout);
            if (invtextselectlayout.StyleId == null) invtextselectlayout.StyleId = "invtextselectlayout";
            NameScope.GetNameScope(viewCell).RegisterName("invselecttext", invselecttext);
            if (invselecttext.StyleId == null) invselecttext.StyleId = "invselecttext";

            // The cell's view is assigned only after the whole tree and its name registrations are
            // complete.
            viewCell.View = stackLayout;
            return viewCell;
        }

        /// <summary>
        /// InputTransparent passes taps on the icon through to the surrounding layout's recognizer.
        /// The icon size is the platform's Medium named size for IconLabel.
        /// </summary>
        private IconLabel CreateUploadIcon(string iconId)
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
        /// A new label is built on each call, because a view can have only one parent and two
        /// layouts use it.
        /// </summary>
        private Label CreateRemoveLabel()
        {
            return new Label
            {
                Style = (Style)FindTemplateResource("mediumMediumDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Center,
                InputTransparent = true,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = TalnoRen.Domain.Strings.Remove,
                TextColor = (Color)FindTemplateResource("IconLightBlue")
            };
        }

        /// <summary>
        /// The command binding is sourced on the cell, so a path such as "ExtraContext.RemoveCmd"
        /// resolves through the page context. The parameter binding has no source, so it resolves
        /// against the inherited BindingContext, which is the row item when the path is ".".
        /// </summary>
        private TapGestureRecognizer CreateCellTap(ViewCell viewCell, string commandPath, string parameterPath)
        {
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: viewCell));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(parameterPath));
            return tap;
        }

        private void AddNeedsReviewedTrigger(Label label)
        {
            // The trigger applies its setter while the bound NeedsReviewed matches the value
            // "True" and reverts the text color when it no longer matches.
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("NeedsReviewed"),
                Value = "True"
            };
            trigger.Setters.Add(new Setter
            {
                Property = Label.TextColorProperty,
                Value = FindTemplateResource("textColorError")
            });
            label.Triggers.Add(trigger);
        }

        /// <summary>
        /// The page's own Resources are checked first, and the application's resources are used
        /// only when the key is not found there.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The ResourceDictionary indexer throws KeyNotFoundException when the key is absent,
            // so a key missing from both dictionaries fails cell creation. The casts at the call
            // sites also throw if a resource has an unexpected type.
            return Application.Current.Resources[key];
        }
    }
}
