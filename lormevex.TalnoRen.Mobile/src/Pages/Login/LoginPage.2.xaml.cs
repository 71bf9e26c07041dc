/*
 * Login screen code-behind with two constructors: the parameterless one leaves the binding context
 * unset, while the other binds the supplied login view model; on Android each appearance also
 * queues a focus request on the root content.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using lormevex.TalnoRen.Service.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : BaseLoginPage
    {
        public event Action LoginSucceeded;
        public LoginPage()
        {
            InitializeComponent();
        }

        public LoginPage(LoginViewModel vm, ILogger logger) : base()
        {
            InitializeComponent();
            // Set after InitializeComponent so the controls built from XAML take this view model
            // as their binding source.
            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            //Support for Xamarin.Forms 4.3
            if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android)
            {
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
