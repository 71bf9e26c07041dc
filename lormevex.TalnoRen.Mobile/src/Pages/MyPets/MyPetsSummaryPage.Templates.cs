/*
 * Builds the row template for a pet summary list, where each row is a ViewCell whose controls bind
 * to one pet item's name, image, claims, reimbursement, deductible and wellness values.
 * GetResource supplies the named colors, styles and converters the template uses, checking the
 * page's own dictionary before the application's. LoadDataTemplate returns a DataTemplate whose
 * factory builds a new control tree for every cell the list creates. Each tree nests a white Frame
 * of stacked sections inside a gray layout, followed by a "view details" strip. A tap on that
 * strip sends the row's item to a command on the page's own binding context.
 */
using System;
using Xamarin.Forms;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;

namespace lormevex.TalnoRen.Mobile.Pages.MyPets
{
    public partial class MyPetsSummaryPage : ContentPage
    {
        /// <summary>
        /// A key found in the page's Resources wins over the same key at application level;
        /// otherwise the application dictionary's indexer is used, which fails for a missing key.
        /// Callers cast the result, so a resource of the wrong type fails at the cast.
        /// </summary>
        private object GetResource(string key)
        {
            // The null check lets a page with no local dictionary fall straight through to the
            // application resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Nothing is built here; the list calls the returned factory each time it needs a cell,
        /// and every binding inside resolves against that cell's BindingContext, the pet item.
        /// </summary>
        private DataTemplate LoadDataTemplate()
        {
            // These locals sit outside the factory, so the lambda captures them and each cell
            // creation overwrites them before use; they only ever hold the controls of the most
            // recently built cell.
            Frame parent;
            StackLayout container;
            Grid petImageContainer;
            Image image;
            StackLayout nameContainer;
            Label petName;

            return new DataTemplate(() => {
                var content = new ViewCell();
                // The 5-unit top margin on the outermost grid is the only spacing above each row.
                var rootGrid = new Grid
                {
                    Margin = new Thickness(0,5,0,0)
                };
                // The gray background of this layout shows around the white Frame and under the
                // view-details strip, with a 5-unit bottom margin before that strip.
                var viewLayout = new StackLayout
                {
                    Padding = new Thickness(0),
                    BackgroundColor = (Color)GetResource("LightGrayBG"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(0, 0, 0, 5)
                };

                // The Frame has square corners, no shadow and a black border at 20% alpha, so each
                // card gets a thin flat outline.
                parent = new Frame
                {
                    Margin = new Thickness(0,2,0,0),
                    Padding = new Thickness(0),
                    BackgroundColor = Color.White,
                    BorderColor = Color.FromRgba(0, 0, 0, .2f),
                    CornerRadius = 0,
                    HasShadow = false,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                container = new StackLayout {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical
                };

                //Pet's Claims Summary
                petImageContainer = new Grid();
                petImageContainer.Margin = new Thickness(10);
                petImageContainer.Padding = new Thickness(0);
                petImageContainer.HorizontalOptions = LayoutOptions.FillAndExpand;
                // Column 0 sizes to the image and column 1 takes all remaining width for the name
                // and claims text.
                petImageContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                petImageContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                //The pet's image should load but in the event that it does not load
                //then the conteacainers height and width will be garunteed.
                image = new Image();
                Grid.SetColumn(image, 0);
                // AspectFill crops the picture to fill the fixed 75 by 75 box rather than
                // letterboxing it.
                image.Aspect = Aspect.AspectFill;
                image.HeightRequest = 75;
                image.SetBinding(Image.SourceProperty, new Binding("ImageResource"));
                image.WidthRequest = 75;
                petImageContainer.Children.Add(image);

                //name section
                nameContainer = new StackLayout {
                    Orientation = StackOrientation.Vertical
                };
                // Column 1 places the name block beside the image.
                Grid.SetColumn(nameContainer, 1);

                petName = new Label {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
                };
                petName.SetBinding(Label.TextProperty, new Binding("Name"));
                nameContainer.Children.Add(petName);

                //Active Claims
                var activeClaimsCount = new Label();
                // Locally set values such as this FontSize take precedence over the Style assigned
                // next, so the style cannot override the small size.
                activeClaimsCount.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                activeClaimsCount.HorizontalOptions = LayoutOptions.Start;
                activeClaimsCount.Style = (Style)GetResource("mediumMediumDarkTitle");
                // Both the text color and the first span read the same Claims value through
                // different converters, so the color follows the count. If countConverter yields
                // "2", the label reads "2", a space, then the localized active-claims text.
                activeClaimsCount.SetBinding(Label.TextColorProperty, new Binding { Path = "Claims", Converter = (IValueConverter)GetResource("CountColorConverter") });
                var span1 = new Span();
                span1.SetBinding(Span.TextProperty, new Binding
                {
                    Path = "Claims",
                    Converter = (IValueConverter)GetResource("countConverter")
                });
                var span2 = new Span { Text = " " };
                var span3 = new Span { Text = Strings.ActiveClaims };
                activeClaimsCount.FormattedText = new FormattedString { Spans = { span1, span2, span3 } };
                nameContainer.Children.Add(activeClaimsCount);

                petImageContainer.Children.Add(nameContainer);
                container.Children.Add(petImageContainer);

                // A 2-unit purple bar divides the pet header from the coverage sections below it.
                var maxReimbursementLine = new BoxView();
                maxReimbursementLine.Margin = new Thickness(0);
                maxReimbursementLine.BackgroundColor = (Color)GetResource("PurpleCenter");
                maxReimbursementLine.HeightRequest = 2;
                maxReimbursementLine.HorizontalOptions = LayoutOptions.FillAndExpand;
                container.Children.Add(maxReimbursementLine);

                //Remaining Reimbursement Section
                var reimbursementContainer = new StackLayout {
                    Margin = new Thickness(10, 10, 10, 5),
                    Orientation = StackOrientation.Vertical
                };

                var reimbursementLimitTitle = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    Text = Strings.ReimbursementLimit
                };
                reimbursementContainer.Children.Add(reimbursementLimitTitle);

                // ScaleY only stretches the bar's drawing to four times its height. Progress is a
                // 0-to-1 fraction, so a bound value of 0.25 fills a quarter of the bar.
                var reimbursementProgress = new ProgressBar
                {
                    ProgressColor = (Color)GetResource("appProgressBarFillColor"),
                    ScaleY = 4
                };
                reimbursementProgress.SetBinding(ProgressBar.ProgressProperty, new Binding("AnnualReimbursementPercentageRemaining"));
                reimbursementContainer.Children.Add(reimbursementProgress);

                var coverageRemainingSpan = new Span();
                coverageRemainingSpan.SetBinding(Span.TextProperty, new Binding
                {
                    Path = "CoverageRemaining",
                    Converter = (IValueConverter)GetResource("currencyConverter")
                });
                var annualMaximumSpan = new Span();
                annualMaximumSpan.SetBinding(Span.TextProperty, new Binding("AnnualMaximumDisplayValue"));
                // The amount remaining goes through currencyConverter, but
                // AnnualMaximumDisplayValue is shown exactly as the item provides it, then the
                // literal " Remaining" follows.
                var reimbursementRemaining = new Label
                {
                    Margin = new Thickness(0),
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    FormattedText = new FormattedString {
                        Spans = {
                            coverageRemainingSpan,
                            new Span {
                                Text = " of "
                            },
                            annualMaximumSpan,
                            new Span {
                                Text = " Remaining"
                            }
                        }
                    }
                };
                reimbursementContainer.Children.Add(reimbursementRemaining);
                container.Children.Add(reimbursementContainer);

                //Deductible Section
                var deductibleContainer = new StackLayout {
                    Margin = new Thickness(10, 5, 0, 10),
                    Orientation = StackOrientation.Vertical
                };

                var deductibleTitle = new Label {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    Text = Strings.Deductible
                };
                deductibleContainer.Children.Add(deductibleTitle);

                // This bar starts hidden and nothing in this template binds its IsVisible, so only
                // its Progress binding is set here.
                var deductibleProgress = new ProgressBar
                {
                    ProgressColor = (Color)GetResource("appProgressBarFillColor"),
                    ScaleY = 4,
                    IsVisible = false
                };
                deductibleProgress.SetBinding(ProgressBar.ProgressProperty, new Binding("DeductiblePercentageRemaining"));
                deductibleContainer.Children.Add(deductibleProgress);

                var deductibleMetContainer = new StackLayout {
                    Orientation = StackOrientation.Horizontal
                };
                // The inverse converter shows this "deductible met" row when
                // IsDeductiblePercentageRemainingVisible is false. The remaining-deductible label
                // below binds the same flag directly, so exactly one of the two is visible for any
                // item.
                deductibleMetContainer.SetBinding(VisualElement.IsVisibleProperty, new Binding
                {
                    Path = "IsDeductiblePercentageRemainingVisible",
                    Converter = (IValueConverter)GetResource("InverseBooleanConverter")
                });

                //Label
                var deductibleMetAmountSpan = new Span();
                // Deductible is formatted with currencyConverter here, while the remaining line
                // below binds the same property with no converter, so that line shows it
                // unformatted.
                deductibleMetAmountSpan.SetBinding(Span.TextProperty, new Binding
                {
                    Path = "Deductible",
                    Converter = (IValueConverter)GetResource("currencyConverter")
                });
                var deductibleMet = new Label {
                    Margin = new Thickness(0),
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    FormattedText = new FormattedString {
                        Spans = {
                            deductibleMetAmountSpan,
                            new Span { Text = " Deductible Met" }
                        }
                    }
                };
                deductibleMetContainer.Children.Add(deductibleMet);

                //Icon
                var deductibleMetIcon = new IconLabel
                {
                    VerticalOptions = LayoutOptions.Center,
                    IconColor = (Color)GetResource("appProgressBarFillColor")
                };
                // The 18d suffix makes the size a double, the same type as the named size given to
                // the view-details icon.
                deductibleMetIcon.SetValue(IconLabel.IconIdProperty, IcoMoon.IMCircleCheck);
                deductibleMetIcon.SetValue(IconLabel.IconSizeProperty, 18d);
                deductibleMetContainer.Children.Add(deductibleMetIcon);
                deductibleContainer.Children.Add(deductibleMetContainer);

                var priorDedRemainderSpan = new Span();
                // PriorDedRemainder is the formatted first amount of the remaining line, read as
                // "amount of Deductible Remaining".
                priorDedRemainderSpan.SetBinding(Span.TextProperty, new Binding
                {
                    Path = "PriorDedRemainder",
                    Converter = (IValueConverter)GetResource("currencyConverter")
                });
                var deductibleSpan = new Span();
                deductibleSpan.SetBinding(Span.TextProperty, new Binding("Deductible"));
                var deductibleRemaining = new Label {
                    Margin = new Thickness(0),
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    FormattedText = new FormattedString {
                        Spans = {
                            priorDedRemainderSpan,
                            new Span { Text = " of " },
                            deductibleSpan,
                            new Span { Text = " Remaining" }
                        }
                    }
                };
                // This label's visibility is the direct value of the flag, opposite to the
                // deductible-met row above.
                deductibleRemaining.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDeductiblePercentageRemainingVisible"));
                deductibleContainer.Children.Add(deductibleRemaining);
                container.Children.Add(deductibleContainer);

                //Wellness Section
                var wellnessContainer = new StackLayout
                {
                    Margin = new Thickness(10, 0, 10, 10),
                    Orientation = StackOrientation.Vertical
                };
                // When PetHasWellness is false the whole wellness block, including its title and
                // bar, is collapsed from the card.
                wellnessContainer.SetBinding(VisualElement.IsVisibleProperty, new Binding("PetHasWellness"));

                var wellnessTitle = new Label {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    Text = Strings.WellnessRewards
                };
                wellnessContainer.Children.Add(wellnessTitle);

                var wellnessProgress = new ProgressBar
                {
                    ProgressColor = (Color)GetResource("appProgressBarFillColor"),
                    ScaleY = 4
                };
                wellnessProgress.SetBinding(ProgressBar.ProgressProperty, new Binding("WellnessPercentageRemaining"));
                wellnessContainer.Children.Add(wellnessProgress);

                var remainingWellnessSpan = new Span();
                remainingWellnessSpan.SetBinding(Span.TextProperty, new Binding
                {
                    Path = "RemainingWellnessDisplay",
                    Converter = (IValueConverter)GetResource("currencyConverter")
                });
                var wellnessSpan = new Span();
                wellnessSpan.SetBinding(Span.TextProperty, new Binding("Wellness"));
                // The literal " of $" supplies the currency sign for the raw Wellness value, while
                // the first amount gets its formatting from currencyConverter. If the converter
                // yields "$40.00" and Wellness is 100, the text reads "$40.00 of $100 Remaining".
                var wellnessRemaining = new Label {
                    Margin = new Thickness(0),
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    FormattedText = new FormattedString {
                        Spans = {
                            remainingWellnessSpan,
                            new Span {
                                Text = " of $"
                            },
                            wellnessSpan,
                            new Span {
                                Text = " Remaining"
                            }
                        }
                    }
                };
                wellnessContainer.Children.Add(wellnessRemaining);
                container.Children.Add(wellnessContainer);

                // Every section is added to container before the container goes into the Frame, so
                // the sections appear in the order they were added.
                parent.Content = container;
                viewLayout.Children.Add(parent);

                // EndAndExpand pushes the view-details strip to the right edge, and the 15-unit
                // bottom margin spaces it from the next row.
                var viewDetailsContainer = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    BackgroundColor = (Color)GetResource("LightGrayBG"),
                    Margin = new Thickness(0, 0, 0, 15)
                };

                var selectPetGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The binding source is the page itself, so this path reads SelectedPetCmd from
                // the page's view model, not from the row item. The row's BindingContext would not
                // have that command.
                selectPetGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectedPetCmd", source: this));
                // The "." path passes the whole row item as the command parameter, so the command
                // receives the pet that was tapped.
                selectPetGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                viewDetailsContainer.GestureRecognizers.Add(selectPetGesture);

                // With InputTransparent set, taps on the label fall through to the container,
                // which owns the gesture recognizer.
                var viewDetails = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Text = Strings.ViewDetails,
                    InputTransparent = true,
                    TextColor = (Color)GetResource("IconLightBlue")
                };
                viewDetailsContainer.Children.Add(viewDetails);

                // The icon is input-transparent for the same reason, so a tap anywhere on the
                // strip fires the single gesture recognizer.
                var viewDetailsIcon = new IconLabel
                {
                    IconColor = (Color)GetResource("PurpleCenter"),
                    InputTransparent = true
                };
                viewDetailsIcon.SetValue(IconLabel.IconIdProperty, IcoMoon.IMForward);
                viewDetailsIcon.SetValue(IconLabel.IconSizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(IconLabel)));
                viewDetailsContainer.Children.Add(viewDetailsIcon);

                viewLayout.Children.Add(viewDetailsContainer);
                rootGrid.Children.Add(viewLayout);

                // The finished tree becomes the cell's view, and the list applies the row item as
                // the cell's BindingContext after the factory returns.
                content.View = rootGrid;
                return content;
            });
        }
    }
}
