/*
 * Builds the offline page from its compiled XAML and binds its controls to a view model the caller
 * supplies.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Standard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkOfflinePage : ContentPage
    {
        /// <summary>
        /// The page does not create its own view model.
        /// </summary>
        public NetworkOfflinePage(NetworkOfflineViewModel vm)
        {
            InitializeComponent();

            BindingContext = vm;
        }
    }
}
