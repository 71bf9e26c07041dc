/*
 * Page that, each time it appears, asks its binding context to refresh if that context is a
 * BaseViewModel.
 */
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalizeCoveragePage : ContentPage
    {
        public FinalizeCoveragePage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The cast gives null when no binding context is set or it is another type, so the
            // refresh is skipped.
            var viewModel = BindingContext as BaseViewModel;
            if (viewModel != null)
                await viewModel.RefreshPageIfNecessaryAsync();
        }
    }
}
