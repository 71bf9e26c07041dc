/*
 * Xamarin.Forms page that builds its XAML-defined UI in the constructor, logging any failure
 * instead of rethrowing, and shows the navigation bar. Each time it appears, it clears a busy flag
 * on a BaseViewModel binding context.
 */
using System;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsOverviewPage : ContentPage
    {
        readonly ILogger _logger;
        public ClaimsOverviewPage(ILogger logger)
        {
            _logger = logger;

            // If XAML loading fails, construction still completes, so the page may show without
            // its controls.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "ClaimsOverviewPage", "ClaimsOverviewPage");
            }

            NavigationPage.SetHasNavigationBar(this, true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Null or other binding context types are left untouched.
            if (this.BindingContext is BaseViewModel viewModel)
            {
                if (viewModel.IsBusy)
                {
                    viewModel.IsBusy = false;
                }
            }
        }
    }
}
