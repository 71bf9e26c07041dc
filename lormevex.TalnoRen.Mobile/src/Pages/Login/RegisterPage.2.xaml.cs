using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : BaseLoginPage
    {
        /// <summary>
        /// This is the only constructor, so the page can only be built with a RegisterViewModel.
        /// </summary>
        public RegisterPage(RegisterViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;

            //Support for Xamarin.Forms 4.3
            if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android)
            {
                // Unlike LoginPage, this focus workaround is queued from the constructor. It
                // therefore runs once per page instance, not on every appearance.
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
