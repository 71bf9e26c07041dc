/*
 * Hosts the policy customization screen: the constructor builds the XAML layout, and each time the
 * page appears on Android it queues a request to focus the root content.
 */
using lormevex.TalnoRen.Mobile.Controls;
using lormevex.TalnoRen.Mobile.Extensions;
using lormevex.TalnoRen.Mobile.Pages.Main;
using lormevex.TalnoRen.Mobile.Utils;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using lormevex.TalnoRen.Mobile.ViewModels.CustomizePolicy;
using lormevex.TalnoRen.Mobile.ViewModels.HelpMenu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.CustomizePolicy
{
    public partial class CustomizePolicyPage : ContentPage
    {
        public CustomizePolicyPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            //Support for Xamarin.Forms 4.3
            if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android)
            {
                // Queued rather than called inline so the focus runs after the current appearing
                // pass returns; on iOS and other platforms no focus is requested.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Xamarin forms bug
                    // It shows error if your pages are inside Tabs
                    // Core open this in controller Stack:MainTabbedPageController.DisplayError
                    Content.Focus();
                });
            }
        }

    }
}
