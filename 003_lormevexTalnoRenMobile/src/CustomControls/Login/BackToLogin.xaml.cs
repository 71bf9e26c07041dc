using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BackToLogin : ContentView
    {
        public BackToLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// "//login" is an absolute route, so it replaces the current navigation stack instead of
        /// pushing on top of it.
        /// </summary>
        async void HandleBackToLoginCmd(object obj)
        {
            await App.AppInstance.RoutingService.GoToAsync("//login");
        }
    }
}
