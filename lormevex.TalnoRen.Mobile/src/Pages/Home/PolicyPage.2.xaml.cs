using lormevex.TalnoRen.Mobile.ViewModels.Home;
using lormevex.TalnoRen.Mobile.Pages.Login;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyPage : BaseLoginPage
    {
        /// <summary>
        /// This is the only constructor, so the page needs a PolicyViewModel to be created.
        /// </summary>
        public PolicyPage(PolicyViewModel vm)
        {
            InitializeComponent();

            //Support for Xamarin.Forms 4.3
            if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android)
            {
                // The focus workaround is queued from the constructor, so it runs once per page
                // instance rather than each time the tab reappears.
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
