/*
 * Draws a claim's progress as a row of status icons, a progress bar and a label, and rebuilds all
 * of them whenever StatusText changes. The StatusText property-changed callback picks a step
 * sequence (five steps for "On Hold", four otherwise) and finds the current step by exact string
 * match. It then sets the bar's fill and color, replaces the StatusFrameView icons in mainLayout,
 * and positions the label under the current step. The callback reads the instance's color fields
 * and the named XAML elements that the constructor loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;

namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimStatusProgressView : ContentView
    {
        public static readonly BindableProperty StatusTextProperty =
            BindableProperty.Create(nameof(StatusText), typeof(string), typeof(ClaimStatusProgressView), "", BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
            {

                // A null or empty value leaves the previous rendering unchanged.
                if (string.IsNullOrEmpty(newValue?.ToString()))
                {
                    return;
                }
                ClaimStatusProgressView thisControl = bindable as ClaimStatusProgressView;

                List<ProgressItem> items = new List<ProgressItem>();

                string status = newValue.ToString();
                // "On Hold" adds an extra step between Pending Info and In Review, so the step
                // count, and with it every spacing below, depends on the status.
                if (status == "On Hold")
                {
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMFolderOpen, StatusString = "Open" });
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMDocs, StatusString = "Pending Info" });
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMPauseCircle, StatusString = "On Hold" });
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMEye, StatusString = "In Review" });
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMCheckmarkCircle, StatusString = "Complete" });
                }
                else
                {
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMFolderOpen, StatusString = "Open" });
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMDocs, StatusString = "Pending Info" });
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMEye, StatusString = "In Review" });
                    items.Add(new ProgressItem { StatusImage = IcoMoon.IMCheckmarkCircle, StatusString = "Complete" });
                }

                // The match is exact and case-sensitive, and a status not in the list gives -1.
                int currentItemIndex = items.IndexOf(items.FirstOrDefault(o => o.StatusString == status));

                if (currentItemIndex != 0)
                {
                    // The fill is the step's share of the gaps between steps. "On Hold" is index 2
                    // of 5, giving 1/4*2 = 0.5, and "In Review" among four steps gives 2/3.
                    thisControl.StatusProgress.Progress = ((double)1 / ((double)items.Count - 1)) * (double)currentItemIndex;
                    if (status == "On Hold" || status == "Pending Info")
                    {
                        thisControl.StatusProgress.ProgressColor = Color.FromHex(thisControl.orangecolor);
                    }
                    else
                    {
                        thisControl.StatusProgress.ProgressColor = Color.FromHex(thisControl.bluecolor);
                    }
                }

                thisControl.StatusLabel.Text = status.ToUpper();

                double x = 0;
                double y = 10;
                double width = 0;

                double height = 30;
                double wrapperwidth = 30;

                // Each icon shifts by one gap in proportional X, so four steps sit at 0, 1/3, 2/3
                // and 1.
                width = ((double)1 / ((double)items.Count - 1));

                // Only StatusFrameView children are removed, so other children of mainLayout
                // survive a rebuild. ToList copies them first, so removing does not change the
                // collection being enumerated.
                foreach (StatusFrameView oldView in thisControl.mainLayout.Children.OfType<StatusFrameView>().ToList())
                {
                    thisControl.mainLayout.Children.Remove(oldView);
                }

                for (int i = 0; i < items.Count; i++)
                {
                    StatusFrameView View;
                    // The current step gets highlight colors, and every other step gets a grey
                    // icon and a grey ring.
                    if (currentItemIndex == i)
                    {
                        if (items[i].StatusString == "On Hold" || items[i].StatusString == "Pending Info")
                        {
                            View = new StatusFrameView(items[i].StatusImage, thisControl.orangecolor, thisControl.orangecolor);
                        }
                        else
                        {
                            View = new StatusFrameView(items[i].StatusImage, thisControl.purplecolor, thisControl.bluecolor);
                        }
                    }
                    else
                    {
                        View = new StatusFrameView(items[i].StatusImage, thisControl.iconcolor, thisControl.circleGreycolor);
                    }


                    AbsoluteLayout.SetLayoutBounds(View, new Rectangle(x, y, wrapperwidth, height));
                    // Only X is proportional, while y, width and height stay absolute at 10, 30
                    // and 30.
                    AbsoluteLayout.SetLayoutFlags(View, AbsoluteLayoutFlags.XProportional);
                    thisControl.mainLayout.Children.Add(View);


                    x += width;

                }

                if (currentItemIndex == 0)
                {
                    thisControl.StatusLabel.HorizontalOptions = LayoutOptions.Start;
                    thisControl.StatusLabel.HorizontalTextAlignment = TextAlignment.Start;
                }
                else if (currentItemIndex == items.Count - 1)
                {
                    thisControl.StatusLabel.HorizontalOptions = LayoutOptions.End;
                    thisControl.StatusLabel.HorizontalTextAlignment = TextAlignment.End;
                }
                else
                {
                    // The margins narrow StatusGrid toward the current step, using one gap of the
                    // page width less 40 per step. For four steps at index 1, leftmargin is 0 and
                    // rightmargin is (W-40)/3.
                    double leftmargin = ((currentItemIndex - 1) * ((Application.Current.MainPage.Bounds.Width - 40) / ((double)items.Count - 1)));
                    double rightmargin = ((((double)items.Count - currentItemIndex) - 2) * ((Application.Current.MainPage.Bounds.Width - 40) / ((double)items.Count - 1)));

                    // A non-positive margin falls back to 5.
                    thisControl.StatusGrid.Margin = new Thickness(leftmargin <= 0 ? 5 : leftmargin, 0, rightmargin <= 0 ? 5 : rightmargin, 0);
                }


            }, null, null, null);

        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }

        string bluecolor = "#00afb3";
        string orangecolor = "#fdac07";

        string circleGreycolor = "#d6d6d6";
        string progressGreycolor = "#e4e4e4";

        string iconcolor = "#666666";

        string purplecolor = "812a8f";

        public ClaimStatusProgressView()
        {
            InitializeComponent();
        }
    }
}
