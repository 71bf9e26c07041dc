/*
 * Builds the row template for a claim-status list. Each row is a fresh view tree with a fixed icon
 * beside a stacked date and subject, then a full-width body text below. The text labels are bound
 * by property name to the row's item and styled from named dynamic resources.
 */
using System;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Service;
using GalaSoft.MvvmLight.Command;
using Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class ClaimStatusPage : ContentPage
    {
        #region Events
        private void ClaimStatus_Clicked(object sender, EventArgs e)
        {

        }
        #endregion

        #region Private methods
        private DataTemplate LoadDataTemplate()
        {
            // The factory runs each time the list needs a new cell, so rows never share control
            // instances.
            DataTemplate dataTemplate = new DataTemplate(() => { 
                StackLayout mainStackLayout = new StackLayout { Orientation = StackOrientation.Vertical, Margin = new Thickness(0, 0, 0, 30)};
                // The auto columns size to their content, and the star column takes whatever width
                // they leave.
                Grid grid = new Grid {
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = GridLength.Auto }, 
                        new ColumnDefinition { Width = GridLength.Star }, 
                        new ColumnDefinition { Width = GridLength.Auto } 
                    } 
                };
                Image image = new Image {
                    WidthRequest = 35,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(image, 0);
                // The same image is used for every row and is not bound to the item.
                image.Source = "e_text";
                grid.Children.Add(image);

                StackLayout stackLayout = new StackLayout{ Margin = new Thickness(5, 0, 0, 0), Spacing = 3, Orientation = StackOrientation.Vertical
                };
                Grid.SetColumn(stackLayout, 1);
                Label labelDate = new Label();
                // The path is resolved by name against the row item's binding context.
                labelDate.SetBinding(Label.TextProperty, "Date");
                // The style is looked up by key in the resource dictionaries and reapplied if that
                // resource is replaced later.
                labelDate.SetDynamicResource(Label.StyleProperty, "smallRegularDarkTitle");
                stackLayout.Children.Add(labelDate);
                Label labelSubject = new Label();
                labelSubject.SetBinding(Label.TextProperty, "Subject");
                labelSubject.SetDynamicResource(Label.StyleProperty, "mediumPlusMediumDarkTitle");
                stackLayout.Children.Add(labelSubject);
                grid.Children.Add(stackLayout);
                mainStackLayout.Children.Add(grid);

                // The body is added to the outer stack, not the grid, so it spans the row's full
                // width under the icon.
                Label labelBody = new Label { VerticalOptions = LayoutOptions.Start, LineHeight = 1.2 };
                labelBody.SetBinding(Label.TextProperty, "Body");
                labelBody.SetDynamicResource(Label.StyleProperty, "mediumPlusRegularDarkTitle");
                mainStackLayout.Children.Add(labelBody);

                return new ViewCell
                {
                    View = mainStackLayout
                };
            });
            return dataTemplate;
        }
        #endregion
    }
}
