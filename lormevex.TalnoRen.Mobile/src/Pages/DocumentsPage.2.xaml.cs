/*
 * Builds in code a page with two tabs: a list of policy documents, and instructions with actions
 * for sending documents in. InitializeComponent sets the page style and title, then adds the two
 * tabs in order. Each tab lays its controls out in a padded grid, which CreateBusyLayout wraps in
 * a scroll view under a dimming overlay and a centred loading box. All content comes through
 * bindings by property path (ErrorMessage, DocumentsList, SelectedDocument, the *Cmd commands,
 * IsBusy, IsBusyText), resolved against the BindingContext the controls inherit. Every style,
 * colour and spacing value is fetched through AppResource, so those keys must already be in the
 * application resources when the page is built.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Converters;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Mobile.CustomControls.Standard;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class DocumentsPage : CustomRenderers.SelectedTabPage
    {
        /// <summary>
        /// Tabs appear in the order they are added, so the documents list is the first tab and the
        /// send-documents tab the second.
        /// </summary>
        private void InitializeComponent()
        {
            Style = AppResource<Style>("pageBackgroundColor");
            Title = Strings.Documents;

            Children.Add(CreateDocumentsTab());
            Children.Add(CreateSendDocumentsTab());
        }

        private ContentPage CreateDocumentsTab()
        {
            // Each tab gets its own converter instance, registered in that tab's resources as well
            // as used directly in the bindings below.
            var stringToBoolConverter = new StringToBoolConverter();
            // The template is built from LoadDocumentItemTemplate each time a list row needs a
            // view.
            var documentItemTemplate = new DataTemplate(LoadDocumentItemTemplate);

            var page = new ContentPage
            {
                Style = AppResource<Style>("pageBackgroundColor"),
                Title = Strings.PolicyDocuments,
                Icon = Device.RuntimePlatform == Device.iOS ? (FileImageSource)"icon_docs" : null
            };
            page.Resources.Add("DocumentItemTemplate", documentItemTemplate);
            // Adding a ResourceDictionary, rather than a key and value, merges it into the page
            // resources.
            page.Resources.Add(new ResourceDictionary { { "stringToBoolConverter", stringToBoolConverter } });

            var validationMessage = new ValidationMessage { Margin = new Thickness(0, 0, 0, 5) };
            Grid.SetRow(validationMessage, 0);
            // The message is shown or hidden according to whatever StringToBoolConverter returns
            // for the current ErrorMessage string. The next line supplies the text itself.
            validationMessage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ErrorMessage", converter: stringToBoolConverter));
            validationMessage.SetBinding(ValidationMessage.ErrorTextProperty, "ErrorMessage");

            // The heading is wrapped in a grid so its vertical padding of 10 is kept apart from
            // the label style.
            var headingGrid = new Grid { Padding = new Thickness(0, 10, 0, 10) };
            Grid.SetRow(headingGrid, 1);
            headingGrid.Children.Add(new Label
            {
                Style = AppResource<Style>("mediumRegularDarkTitle"),
                Text = Strings.Select_Document_Print
            });

            // Only this span is tappable, so a tap on the rest of the sentence does nothing.
            var claimLinkSpan = new Span
            {
                Text = "submit your claim via the mobile app.",
                TextColor = AppResource<Color>("BlueColor"),
                TextDecorations = TextDecorations.Underline
            };
            var claimTap = new TapGestureRecognizer();
            // The command is bound, not assigned, so the tap runs whatever SubmitAClaimCmd is on
            // the inherited binding context at that moment.
            claimTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubmitAClaimCmd");
            claimLinkSpan.GestureRecognizers.Add(claimTap);

            var claimFormFrame = new Frame
            {
                Style = AppResource<Style>("documentsFrame"),
                Content = new StackLayout
                {
                    Children =
                    {
                        new Label
                        {
                            Style = AppResource<Style>("mediumBoldDarkTitle"),
                            Text = "Rather not use a claim form?"
                        },
                        new Label
                        {
                            Style = AppResource<Style>("mediumRegularDarkTitle"),
                            FormattedText = new FormattedString
                            {
                                Spans =
                                {
                                    new Span { Text = "No problem! You no longer need a claim form if you " },
                                    claimLinkSpan
                                }
                            }
                        }
                    }
                }
            };
            Grid.SetRow(claimFormFrame, 2);

            // Uneven rows let each templated item take its own height. Separators are hidden, so
            // any spacing between rows comes from the item template.
            var documentsList = new ListView
            {
                HasUnevenRows = true,
                ItemTemplate = documentItemTemplate,
                SeparatorVisibility = SeparatorVisibility.None
            };
            Grid.SetRow(documentsList, 3);
            documentsList.SetBinding(ListView.ItemsSourceProperty, "DocumentsList");
            // TwoWay means a tapped row is written back into SelectedDocument, and a value set
            // there by the binding context selects that row in the list.
            documentsList.SetBinding(ListView.SelectedItemProperty, "SelectedDocument", BindingMode.TwoWay);

            // The first three rows size to their content and the star row takes the remaining
            // height for the list. The children are placed in rows 0 to 3 by their earlier
            // Grid.SetRow calls.
            var contentGrid = new Grid
            {
                Padding = new Thickness(20),
                BackgroundColor = Color.White,
                Style = AppResource<Style>("pageBackgroundColor"),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            contentGrid.Children.Add(validationMessage);
            contentGrid.Children.Add(headingGrid);
            contentGrid.Children.Add(claimFormFrame);
            contentGrid.Children.Add(documentsList);

            // The grid is returned inside the busy layout, so the whole tab scrolls and can be
            // covered while IsBusy is true.
            page.Content = CreateBusyLayout(contentGrid);
            return page;
        }

        private ContentPage CreateSendDocumentsTab()
        {
            var stringToBoolConverter = new StringToBoolConverter();
            // Rows of this tab are built by LoadFileItemTemplate, and the template is only
            // registered in the page resources.
            var fileItemTemplate = new DataTemplate(LoadFileItemTemplate);

            var page = new ContentPage
            {
                Style = AppResource<Style>("pageBackgroundColor"),
                Title = "Send Documents",
                Icon = Device.RuntimePlatform == Device.iOS ? (FileImageSource)"icon_senddoc" : null
            };
            page.Resources.Add("FileItemTemplate", fileItemTemplate);
            page.Resources.Add(new ResourceDictionary { { "stringToBoolConverter", stringToBoolConverter } });

            // This margin differs from the documents tab: it leaves 15 on the right and none
            // underneath.
            var validationMessage = new ValidationMessage { Margin = new Thickness(0, 0, 15, 0) };
            Grid.SetRow(validationMessage, 0);
            validationMessage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ErrorMessage", converter: stringToBoolConverter));
            validationMessage.SetBinding(ValidationMessage.ErrorTextProperty, "ErrorMessage");

            // One style object is shared by the titles and by every document-type label below.
            var titleStyle = AppResource<Style>("mediumPlusMediumDarkTitle");

            var sendTitle = new Label { Style = titleStyle, Text = Strings.SendDocToZalrivio };
            Grid.SetRow(sendTitle, 0);
            Grid.SetColumn(sendTitle, 1);

            var documentTypesGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(9.5, GridUnitType.Star) }
                }
            };
            var documentTypes = new[]
            {
                Strings.OrthopedicReportCards,
                Strings.MedHistory,
                Strings.SupportingRecords,
                Strings.Appeals
            };
            var bulletStyle = AppResource<Style>("docBulletPoint");
            // Row indices follow the documentTypes array, so each bullet sits in column 0 on the
            // same row as its text in column 1.
            for (var row = 0; row < documentTypes.Length; row++)
            {
                documentTypesGrid.Children.Add(new Label { Style = bulletStyle, Text = Strings.bullet }, 0, row);
            }
            // The array's length drives both loops, so a bullet and a text label are added per
            // entry in documentTypes.
            for (var row = 0; row < documentTypes.Length; row++)
            {
                documentTypesGrid.Children.Add(new Label { Style = titleStyle, Text = documentTypes[row] }, 1, row);
            }

            var spanStyle = AppResource<Style>("boldTextSmallBasicColor");
            var submitClaimSpan = new Span
            {
                Style = spanStyle,
                Text = Strings.SACLink,
                TextColor = AppResource<Color>("IconLightBlue")
            };
            var submitClaimTap = new TapGestureRecognizer();
            submitClaimTap.SetBinding(TapGestureRecognizer.CommandProperty, "SubmitAClaimCmd");
            submitClaimSpan.GestureRecognizers.Add(submitClaimTap);

            // The three spans read as one sentence, with only the middle span tied to
            // SubmitAClaimCmd through its tap recognizer.
            var claimHintLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Style = spanStyle, Text = Strings.DocSpanSt },
                        submitClaimSpan,
                        new Span { Style = spanStyle, Text = Strings.DocSpanEd }
                    }
                }
            };

            // The two tiles differ only in their bound command path, icon id and caption. Column 0
            // takes the file picker and column 1 the camera.
            var selectFileTile = CreateActionTile("SelectFileCmd", IcoMoon.IMImage, Strings.SelectFile);
            Grid.SetColumn(selectFileTile, 0);
            var takePhotoTile = CreateActionTile("TakePhotoCmd", IcoMoon.IMCamera, Strings.TakePhoto);
            Grid.SetColumn(takePhotoTile, 1);

            // Two equal star columns give each tile half of the width left after ColumnSpacing.
            var actionsGrid = new Grid
            {
                ColumnSpacing = AppResource<double>("DefaultGroupRowSpacing"),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            actionsGrid.Children.Add(selectFileTile);
            actionsGrid.Children.Add(takePhotoTile);

            // Inside a StackLayout the children are placed by their order here. Grid.SetRow and
            // SetColumn values set on them earlier only matter when a Grid is their parent.
            var sendInfoStack = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 10),
                Orientation = StackOrientation.Vertical,
                Spacing = AppResource<double>("DefaultGroupRowSpacing"),
                Children =
                {
                    sendTitle,
                    new Label { Style = titleStyle, Text = Strings.UsethisOptionFor },
                    documentTypesGrid,
                    claimHintLabel,
                    actionsGrid
                }
            };
            Grid.SetRow(sendInfoStack, 1);

            // The content is the validation message in row 0 and the stack in row 1. The star row
            // 2 stays empty and takes any spare height.
            var contentGrid = new Grid
            {
                Padding = new Thickness(20),
                BackgroundColor = Color.White,
                Style = AppResource<Style>("pageBackgroundColor"),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            contentGrid.Children.Add(validationMessage);
            contentGrid.Children.Add(sendInfoStack);

            page.Content = CreateBusyLayout(contentGrid);
            return page;
        }

        /// <summary>
        /// The command path is bound, not resolved here, so the tap runs the command found on the
        /// frame's inherited BindingContext under that name.
        /// </summary>
        private static Frame CreateActionTile(string commandPath, string iconId, string labelText)
        {
            var label = new IconRtTextLabel
            {
                HorizontalOptions = LayoutOptions.Center,
                TextColor = AppResource<Color>("BlueColor"),
                VerticalOptions = LayoutOptions.Center
            };
            // The icon id and caption are set through their bindable properties, and the label in
            // the frame draws both.
            label.SetValue(IconRtTextLabel.IconIdProperty, iconId);
            label.SetValue(IconRtTextLabel.LabelTextProperty, labelText);

            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);

            var frame = new Frame
            {
                Padding = new Thickness(0, 15),
                BorderColor = AppResource<Color>("GrayBorderColor"),
                CornerRadius = 0,
                HasShadow = false,
                Content = label
            };
            frame.GestureRecognizers.Add(tap);
            return frame;
        }

        /// <summary>
        /// Children of an AbsoluteLayout are drawn in the order they are added, so the overlay
        /// covers the scroll view and the loading box sits above both.
        /// </summary>
        private static AbsoluteLayout CreateBusyLayout(View content)
        {
            var scrollView = new NoBounceScrollView { Content = content };
            // The All flags make the bounds proportional, so (0, 0, 1, 1) stretches the scroll
            // view over the whole layout. The overlay below uses the same bounds.
            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0, 0, 1, 1));

            var overlay = new BoxView
            {
                BackgroundColor = Color.Black,
                Opacity = 0.4,
                InputTransparent = false
            };
            AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(0, 0, 1, 1));
            overlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            var loadingBox = new LoadingBox();
            loadingBox.SetBinding(LoadingBox.LoadingTextProperty, "IsBusyText");
            loadingBox.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            // Only the position is proportional. (0.5, 0.5) centres the box, and AutoSize lets it
            // take its own measured size.
            AbsoluteLayout.SetLayoutFlags(loadingBox, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(loadingBox, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            return new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.Fill,
                Children = { scrollView, overlay, loadingBox }
            };
        }

        /// <summary>
        /// The cast is unboxing for value types, so a resource stored under a key must be exactly
        /// T. A missing key makes the ResourceDictionary indexer throw, a wrong type throws
        /// InvalidCastException, and a null Application.Current fails before the lookup.
        /// </summary>
        private static T AppResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
