/*
 * Builds the upload page in code: a scrolling form with a step breadcrumb, instructions, a
 * repeater of captured invoice pages, an add-page link, a validation message and continue/back
 * controls. While IsBusy is true, a dimming overlay and a loading box cover the form. Except for
 * the breadcrumb, every binding is a bare path resolved against the page's BindingContext.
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
    public partial class SubmitUploadPage : CustomContentPage
    {
        /// <summary>
        /// Set to this and used as an explicit binding source, so the breadcrumb reads
        /// CurrentNumber through the page's BindingContext.
        /// </summary>
        private SubmitUploadPage submituploadpage;
        private RepeaterView invoicerepeater;
        /// <summary>
        /// Shown only while ShowAnotherInvoice is true. Its icon and label are input-transparent,
        /// so a tap anywhere in the row runs AddInvoiceCmd.
        /// </summary>
        private StackLayout addinvoicelayout;
        private Label addAnotherPageLabel;
        private Label Back;

        /// <summary>
        /// Resources must be assigned before any FindStaticResource call that reads a local key,
        /// such as the repeater template.
        /// </summary>
        private void InitializeComponent()
        {
            submituploadpage = this;

            var resources = new ResourceDictionary();
            resources.Add("nullToBoolConverter", new NullToBoolConverter());
            resources.Add("frameBorderColorConverter", new FrameBorderColorConverter());
            resources.Add("inverseBooleanConverter", new InverseBooleanConverter());
            resources.Add("StringToBoolConverter", new StringToBoolConverter());
            resources.Add("repeatertemplate", new DataTemplate(LoadRepeaterTemplate));
            resources.Add("repeatertemplateclaimform", new DataTemplate(LoadClaimFormRepeaterTemplate));
            Resources = resources;

            NavigationPage.SetHasBackButton(this, false);
            Title = Strings.UploadDocuments;

            var cancelItem = new ToolbarItem { Text = Strings.Cancel };
            cancelItem.SetBinding(MenuItem.CommandProperty, "CancelButtonCmd");
            ToolbarItems.Add(cancelItem);

            var rootLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.Fill
            };

            var scrollView = new NoBounceScrollView
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = ScrollOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0, 0, 1, 1));

            var mainStack = new StackLayout
            {
                Padding = new Thickness(0),
                Orientation = StackOrientation.Vertical
            };

            var headerGrid = new Grid
            {
                BackgroundColor = (Color)FindStaticResource("LightGrayBG")
            };
            var breadCrumb = new BreadCrumb3Ctrl
            {
                Margin = new Thickness(20, 10, 20, 10)
            };
            breadCrumb.SetBinding(BreadCrumb3Ctrl.CurrentNumberProperty, new Binding("BindingContext.CurrentNumber", source: submituploadpage));
            headerGrid.Children.Add(breadCrumb);
            mainStack.Children.Add(headerGrid);

            var contentGrid = new Grid
            {
                Margin = new Thickness(20, 5, 20, 0)
            };

            var contentStack = new StackLayout
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var instructions = new FormattedString();
            instructions.Spans.Add(new Span { Text = Strings.PleaseUpload });
            instructions.Spans.Add(new Span { Text = " " });
            instructions.Spans.Add(new Span
            {
                Style = (Style)FindStaticResource("mediumPlusBoldDarkTitle"),
                Text = Strings.OneInvoice
            });
            instructions.Spans.Add(new Span { Text = " " });
            instructions.Spans.Add(new Span { Text = Strings.PerClaim });
            instructions.Spans.Add(new Span { Text = " " });
            instructions.Spans.Add(new Span { Text = Strings.CompleteInvoice });

            var instructionsLabel = new Label
            {
                Margin = new Thickness(0, 10),
                LineHeight = 1,
                Style = (Style)FindStaticResource("mediumPlusRegularDarkTitle"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Start,
                FormattedText = instructions
            };
            contentStack.Children.Add(instructionsLabel);

            var bulletStack = new StackLayout();
            bulletStack.Children.Add(CreateBulletLabel(Strings.ItemizedBreakdown));
            bulletStack.Children.Add(CreateBulletLabel(Strings.TaxesAndDiscounts));
            bulletStack.Children.Add(CreateBulletLabel(Strings.TotalCharges));
            bulletStack.Children.Add(CreateBulletLabel(Strings.AllPages));
            contentStack.Children.Add(bulletStack);

            var repeaterStack = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start
            };

            invoicerepeater = new RepeaterView();
            invoicerepeater.SetValue(RepeaterView.EmptyTextProperty, "No elements");
            invoicerepeater.ItemTemplate = (DataTemplate)FindStaticResource("repeatertemplate");
            invoicerepeater.SetBinding(RepeaterView.ItemsSourceProperty, "InvoiceCaptureList");
            invoicerepeater.ShowSeparator = false;
            repeaterStack.Children.Add(invoicerepeater);
            contentStack.Children.Add(repeaterStack);

            addinvoicelayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 5),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            addinvoicelayout.SetBinding(VisualElement.IsVisibleProperty, "ShowAnotherInvoice");

            var addInvoiceTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            addInvoiceTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddInvoiceCmd");
            addinvoicelayout.GestureRecognizers.Add(addInvoiceTap);

            var addIcon = new IconLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                InputTransparent = true
            };
            addIcon.SetValue(IconLabel.IconIdProperty, IcoMoon.IMPlusSquare);
            addIcon.SetValue(IconLabel.IconSizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(IconLabel)));
            addinvoicelayout.Children.Add(addIcon);

            addAnotherPageLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                InputTransparent = true,
                Text = Strings.Addanotherpage,
                TextColor = (Color)FindStaticResource("IconLightBlue"),
                VerticalOptions = LayoutOptions.Center
            };
            addinvoicelayout.Children.Add(addAnotherPageLabel);
            contentStack.Children.Add(addinvoicelayout);

            var validationMessage = new ValidationMessage
            {
                Margin = new Thickness(0, 5, 0, 0)
            };
            validationMessage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ErrorMessage", converter: (IValueConverter)FindStaticResource("StringToBoolConverter")));
            validationMessage.SetBinding(ValidationMessage.ErrorTextProperty, "ErrorMessage");
            contentStack.Children.Add(validationMessage);

            var continueButton = new Button
            {
                Margin = new Thickness(0, 20, 0, 0),
                Style = (Style)FindStaticResource("BigButtonStyle"),
                Text = Strings.CONTINUE
            };
            continueButton.SetBinding(Button.CommandProperty, "ContinueBtnCmd");
            contentStack.Children.Add(continueButton);

            Back = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Margin = new Thickness(0, 32, 0, 0),
                Text = Strings.Back,
                TextColor = (Color)FindStaticResource("PurpleCenter"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackButtonCmd");
            Back.GestureRecognizers.Add(backTap);
            contentStack.Children.Add(Back);

            contentGrid.Children.Add(contentStack);
            mainStack.Children.Add(contentGrid);
            scrollView.Content = mainStack;
            rootLayout.Children.Add(scrollView);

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
            AbsoluteLayout.SetLayoutBounds(loadingBox, new Rectangle(0.5, 0.5, -1, -1));
            rootLayout.Children.Add(loadingBox);

            Content = rootLayout;
        }

        /// <summary>
        /// DataTemplate calls this factory to build each repeater row's view.
        /// </summary>
        private object LoadRepeaterTemplate() => LoadDocumentTemplate();

        private object LoadClaimFormRepeaterTemplate() => LoadDataTemplate();

        /// <summary>
        /// Builds one bullet row: a bold coloured dot span followed by the text span.
        /// </summary>
        private Label CreateBulletLabel(string text)
        {
            var formatted = new FormattedString();
            formatted.Spans.Add(new Span
            {
                Text = " • ",
                Style = (Style)FindStaticResource("mediumPlusBoldDarkTitle"),
                TextColor = (Color)FindStaticResource("IconLightBlue")
            });
            formatted.Spans.Add(new Span
            {
                Text = text,
                Style = (Style)FindStaticResource("mediumPlusRegularDarkTitle")
            });
            return new Label { FormattedText = formatted };
        }

        /// <summary>
        /// Checks the page's own dictionary first, so keys added in InitializeComponent
        /// (converters, templates) override app-wide ones. Other keys fall through to
        /// Application.Current.Resources, whose indexer throws if the key is missing there too.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
