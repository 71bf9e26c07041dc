/*
 * Shows a page bound to the given view model and asks that view model to refresh each time the
 * page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Mobile.ViewModels.AppOffline;
using lormevex.TalnoRen.Mobile.ViewModels;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppOfflinePage : ContentPage
    {
        public AppOfflinePage(AppOfflineViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }

        /// <summary>
        /// A binding context that isn't a BaseViewModel is skipped, and the refresh task is started
        /// but not awaited.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as BaseViewModel)?.RefreshPageIfNecessaryAsync();
        }
    }
}
