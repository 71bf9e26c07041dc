/*
 * Payments page that builds its XAML, logs any failure while doing so, shows the navigation bar
 * and binds the given view model; each time it appears, it asks that view model to refresh.
 */
using System;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentsPage : SelectedTabPage
    {
        private readonly ILogger _logger;
        public PaymentsPage(PaymentsViewModel vm, ILogger logger)
        {
            try
            {
                // Set before InitializeComponent so the catch block can log a failure.
                _logger = logger;
                InitializeComponent();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, nameof(PaymentsPage), nameof(PaymentsPage));
            }

            // Runs even if InitializeComponent threw, so the view model is still bound.
            NavigationPage.SetHasNavigationBar(this, true);
            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A binding context not derived from BaseViewModel gets no refresh.
            if (BindingContext is BaseViewModel bvm)
            {
                bvm.RefreshPageIfNecessaryAsync();
            }
        }
    }
}
