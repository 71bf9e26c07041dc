/*
 * Code-behind for an in-app web page with compiled XAML, whose handlers start an activity
 * indicator when WebView navigation begins and stop it when it ends.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Web
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage()
        {
            InitializeComponent();
        }

        void webviewNavigating(System.Object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            activityIndicator.IsRunning = true;
        }

        void webviewNavigated(System.Object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            activityIndicator.IsRunning = false;
        }
    }
}
