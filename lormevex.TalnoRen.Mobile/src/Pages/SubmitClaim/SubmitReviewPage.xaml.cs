/*
 * Builds the claim review page entirely in code and binds every value and command to paths on the
 * page's inherited BindingContext, so nothing shows until one is assigned. InitializeComponent
 * stacks a breadcrumb, the invoice date, amount and provider, two framed list sections and a
 * submit button inside a scroll view. The static factories build the repeated pieces and read
 * styles and colours through AppResource. Document rows come from CreateDocumentCell and pet rows
 * from PetCell; each section has an edit link whose label is kept in a field.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Converters;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Mobile.CustomControls.Standard;
using lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitReviewPage : ContentPage
    {
        /// <summary>
        /// Set to this in InitializeComponent, giving the page a reference to itself.
        /// </summary>
        private SubmitReviewPage submitreviewpage;
        /// <summary>
        /// Receives the text label of the edit-details link through CreateEditLink's out parameter.
        /// </summary>
        private Label invselecttext;
        /// <summary>
        /// Receives the text label of the invoice-files edit link.
        /// </summary>
        private Label invedittext;
        /// <summary>
        /// Receives the text label of the pet-details edit link.
        /// </summary>
        private Label IconText;
        /// <summary>
        /// Title of the invoice-files frame; it differs from BoxName only by case.
        /// </summary>
        private Label boxname;
        /// <summary>
        /// Title of the pet-details frame.
        /// </summary>
        private Label BoxName;
        private RepeaterView invoicerepeater;
        private RepeaterView PetRepeater;
        private Frame frame1;
        private Frame frame2;

        public SubmitReviewPage()
        {
            // Calls the hand-written builder below, so the whole visual tree exists once
            // construction ends.
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole page in code. Sections stack inside a scroll view, and a dimming
        /// overlay plus loading box are added after it so they draw on top and block taps while
        /// IsBusy is true.
        /// </summary>
        private void InitializeComponent()
        {
            var currencyConverter = new CurrencyConverter();
            var resources = new ResourceDictionary();
            resources.Add("booleanInverter", new InverseBooleanConverter());
            resources.Add("currencyConverter", currencyConverter);
            Resources = resources;

            submitreviewpage = this;
            BackgroundColor = Color.White;
            NavigationPage.SetHasBackButton(this, false);
            Title = Strings.Review;

            var cancelItem = new ToolbarItem { Text = Strings.Cancel };
            cancelItem.SetBinding(MenuItem.CommandProperty, "CancelButtonCmd");
            ToolbarItems.Add(cancelItem);

            var rootLayout = new AbsoluteLayout { VerticalOptions = LayoutOptions.Fill };

            var scrollView = new NoBounceScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0, 0, 1, 1));

            var mainStack = new StackLayout { Padding = new Thickness(0), BackgroundColor = Color.White };

            // Breadcrumb header
            var headerGrid = new Grid
            {
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var breadcrumbGrid = new Grid { BackgroundColor = AppResource<Color>("LightGrayBG") };
            Grid.SetRow(breadcrumbGrid, 0);
            var breadcrumb = new BreadCrumb3Ctrl { Margin = new Thickness(20, 10, 20, 10) };
            breadcrumb.SetBinding(BreadCrumb3Ctrl.CurrentNumberProperty, new Binding("BindingContext.CurrentNumber", source: this));
            breadcrumbGrid.Children.Add(breadcrumb);
            headerGrid.Children.Add(breadcrumbGrid);
            mainStack.Children.Add(headerGrid);

            var contentStack = new StackLayout
            {
                Margin = new Thickness(20, 0, 20, 20),
                Padding = new Thickness(0),
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };

            contentStack.Children.Add(new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                Style = AppResource<Style>("mediumPlusMediumDarkTitle"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = Strings.Pleasereviewyourclaiminformation,
                VerticalOptions = LayoutOptions.Start
            });

            // Invoice date and amount
            var detailsGrid = new Grid { Margin = new Thickness(0, 10, 0, 10), RowSpacing = 0 };
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var invoiceDateCaption = CreateCaption(Strings.InvoiceDate);
            Grid.SetRow(invoiceDateCaption, 0);
            Grid.SetColumn(invoiceDateCaption, 0);
            detailsGrid.Children.Add(invoiceDateCaption);

            var totalCaption = CreateCaption(Strings.TotalInvoice);
            Grid.SetRow(totalCaption, 0);
            Grid.SetColumnSpan(totalCaption, 2);
            Grid.SetColumn(totalCaption, 1);
            detailsGrid.Children.Add(totalCaption);

            var dateStack = new StackLayout { Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(dateStack, 1);
            Grid.SetColumn(dateStack, 0);
            var dateLabel = new Label
            {
                Style = AppResource<Style>("mediumBoldDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center
            };
            dateLabel.SetBinding(Label.TextProperty, "DateInformation");
            dateStack.Children.Add(dateLabel);
            detailsGrid.Children.Add(dateStack);

            var amountLabel = new Label
            {
                Style = AppResource<Style>("mediumPlusBoldDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(amountLabel, 1);
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetBinding(Label.TextProperty, new Binding("InvoiceAmount", converter: currencyConverter));
            detailsGrid.Children.Add(amountLabel);

            var editDetailsLink = CreateEditLink(Strings.EditDetails, "EditDetailsCmd", false, out invselecttext);
            Grid.SetRow(editDetailsLink, 1);
            Grid.SetColumn(editDetailsLink, 2);
            detailsGrid.Children.Add(editDetailsLink);
            contentStack.Children.Add(detailsGrid);

            // Provider
            var providerGrid = new Grid { Margin = new Thickness(0, 10, 0, 10), RowSpacing = 0 };
            providerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            providerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            providerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var providerCaption = CreateCaption(Strings.InvoiceProvider);
            Grid.SetRow(providerCaption, 0);
            Grid.SetColumn(providerCaption, 0);
            providerGrid.Children.Add(providerCaption);

            var providerLabel = new Label
            {
                Style = AppResource<Style>("mediumBoldDarkTitle"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(providerLabel, 1);
            Grid.SetColumn(providerLabel, 0);
            providerLabel.SetBinding(Label.TextProperty, "InvoiceProvider");
            providerGrid.Children.Add(providerLabel);
            contentStack.Children.Add(providerGrid);

            // Invoice documents
            boxname = CreateSectionTitle(Strings.InvoiceFiles);
            invoicerepeater = CreateRepeater("ReviewDocsList", CreateDocumentTemplate());
            frame1 = CreateSectionFrame(boxname, CreateEditLink(Strings.EditDocs, "EditDocsCmd", true, out invedittext), invoicerepeater);
            contentStack.Children.Add(frame1);

            // Pet details
            BoxName = CreateSectionTitle(Strings.PetDetails);
            PetRepeater = CreateRepeater("ReviewDiagnosis", CreatePetTemplate());
            frame2 = CreateSectionFrame(BoxName, CreateEditLink(Strings.EditPets, "EditPetsCmd", true, out IconText), PetRepeater);
            contentStack.Children.Add(frame2);

            var submitButton = new Button
            {
                Margin = new Thickness(0, 20, 0, 0),
                Style = AppResource<Style>("BigButtonStyle"),
                Text = Strings.SUBMITCLAIM
            };
            submitButton.SetBinding(Button.CommandProperty, "SubmitClaimCmd");
            contentStack.Children.Add(submitButton);

            mainStack.Children.Add(contentStack);
            scrollView.Content = mainStack;
            rootLayout.Children.Add(scrollView);

            // Busy overlay
            var busyOverlay = new BoxView
            {
                BackgroundColor = new Color(0, 0, 0, 1),
                Opacity = 0.4,
                InputTransparent = false
            };
            AbsoluteLayout.SetLayoutFlags(busyOverlay, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(busyOverlay, new Rectangle(0, 0, 1, 1));
            busyOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            rootLayout.Children.Add(busyOverlay);

            var loadingBox = new LoadingBox();
            loadingBox.SetBinding(LoadingBox.LoadingTextProperty, "IsBusyText");
            loadingBox.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            AbsoluteLayout.SetLayoutFlags(loadingBox, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(loadingBox, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            rootLayout.Children.Add(loadingBox);

            Content = rootLayout;
        }

        /// <summary>
        /// The template calls CreateDocumentCell each time a row is created.
        /// </summary>
        private DataTemplate CreateDocumentTemplate() => new DataTemplate(CreateDocumentCell);

        /// <summary>
        /// A new PetCell is made for every row, so each row builds its own cell and name scope.
        /// </summary>
        private DataTemplate CreatePetTemplate() => new DataTemplate(() => new PetCell().LoadDataTemplate());

        private static T AppResource<T>(string key)
        {
            // Throws KeyNotFoundException if the key is missing from the application resources,
            // and InvalidCastException if the stored value is not a T. Every style and color key
            // used on this page must exist before the page is built.
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// FontSize 13 is set after Style, so it overrides the style's size for every caption.
        /// </summary>
        private static Label CreateCaption(string text)
        {
            return new Label
            {
                Style = AppResource<Style>("mediumRegularDarkTitle"),
                FontSize = 13,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = text
            };
        }

        private static Label CreateSectionTitle(string text)
        {
            return new Label
            {
                Style = AppResource<Style>("mediumPlusMediumDarkTitle"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = text
            };
        }

        /// <summary>
        /// The text label is made input-transparent so taps reach the stack's gesture recognizer.
        /// The icon is only made transparent when the caller asks. The label is handed back through
        /// textLabel so the page can keep a reference to it.
        /// </summary>
        private static StackLayout CreateEditLink(string text, string commandPath, bool iconInputTransparent, out Label textLabel)
        {
            var link = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Center };
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The command path is resolved against the page's inherited BindingContext.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            link.GestureRecognizers.Add(tap);

            var icon = new IconLabel { HorizontalOptions = LayoutOptions.Start };
            icon.SetValue(IconLabel.IconIdProperty, IcoMoon.IMChangeCoverage);
            // The icon is sized from the platform's Medium named size rather than a fixed number.
            icon.SetValue(IconLabel.IconSizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(IconLabel)));
            // When false, as for the edit-details link, the icon keeps its default input handling.
            if (iconInputTransparent)
                icon.InputTransparent = true;
            link.Children.Add(icon);

            textLabel = new Label
            {
                Style = AppResource<Style>("mediumMediumDarkTitle"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                InputTransparent = true,
                Text = text,
                TextColor = AppResource<Color>("IconLightBlue"),
                VerticalOptions = LayoutOptions.Center
            };
            link.Children.Add(textLabel);
            return link;
        }

        private static RepeaterView CreateRepeater(string itemsPath, DataTemplate itemTemplate)
        {
            var repeater = new RepeaterView();
            // The same empty text is shown for both the document list and the pet list.
            repeater.SetValue(RepeaterView.EmptyTextProperty, Strings.NoDocuments);
            // The path names a collection on the view model, such as ReviewDocsList or
            // ReviewDiagnosis.
            repeater.SetBinding(RepeaterView.ItemsSourceProperty, itemsPath);
            repeater.ShowSeparator = false;
            repeater.Margin = new Thickness(0, 10, 0, 0);
            repeater.SetValue(RepeaterView.ItemTemplateProperty, itemTemplate);
            return repeater;
        }

        private static Frame CreateSectionFrame(Label title, StackLayout editLink, RepeaterView repeater)
        {
            // Each frame holds a header row with the title and edit link, and the repeater below
            // it.
            var frame = new Frame { HasShadow = false, OutlineColor = Color.DarkGray };

            var sectionStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start
            };

            var headerStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start
            };
            // The title's StartAndExpand option takes the spare width, which pushes the edit link
            // to the right end of the header row.
            headerStack.Children.Add(title);
            headerStack.Children.Add(editLink);

            sectionStack.Children.Add(headerStack);
            sectionStack.Children.Add(repeater);
            frame.Content = sectionStack;
            return frame;
        }
    }
}
