/*
 * Code-behind for a Xamarin.Forms page that sets its event list's item template at construction
 * and, on first appearance, initializes the bound claim-status view model.
 */
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimStatusPage : ContentPage
    {
        public ClaimStatusPage()
        {
            InitializeComponent();
            EventList.ItemTemplate = LoadDataTemplate();
        }

        private bool _messagesLoaded;

        /// <summary>
        /// The claim's messages are loaded once, when the page first shows.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (!_messagesLoaded && BindingContext is ClaimStatusViewModel vm)
            {
                // Set before the await, so appearing again while loading starts no second load.
                _messagesLoaded = true;
                await vm.InitializeViewModel();
            }
        }
    }
}
