/*
 * Code-behind for a page hosting a web view: navigation controls start hidden, and each completed
 * navigation clears the view model's busy flag and shows the back bar and forward button only when
 * the view model reports history in that direction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.CustomControls.Standard;
using lormevex.TalnoRen.Mobile.CustomControls.Web;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.Web;

namespace lormevex.TalnoRen.Mobile.Pages.Web
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage()
        {
            InitializeComponent();
            // Both controls stay hidden until webviewNavigated first runs and asks the view model.
            navigationButtonBar.IsVisible = false;
            goForwardButton.IsVisible = false;
        }

        private void webviewNavigating(object sender, WebNavigatingEventArgs e)
        {
        }

        private void webviewNavigated(object sender, WebNavigatedEventArgs e)
        {
            if (BindingContext is WebViewViewModel viewModel)
            {
                viewModel.IsBusy = false;
                navigationButtonBar.IsVisible = viewModel.CanGoBack();
                goForwardButton.IsVisible = viewModel.CanGoForward();
            }

            (BindingContext as WebViewViewModel).IsBusy = false;
        }
    }
}
