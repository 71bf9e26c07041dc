/*
 * Shows the login screen bound to a LoginViewModel; each time the page appears it initializes the
 * view model and, when the view model asks, shows the fingerprint prompt.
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
        /// <summary>
        /// Starts with an empty handler so raising it without subscribers does not throw.
        /// </summary>
        public event Action LoginSucceeded = () => { };

        #region - Constructor -

        private readonly ILogger _logger;
        public LoginPage()
        {
            InitializeComponent();
        }

        public LoginPage(LoginViewModel vm, ILogger logger)
        {
            try
            {
                // Assigned before InitializeComponent so a failure there can still be logged
                // below.
                _logger = logger;
                InitializeComponent();
                BindingContext = vm;

            }
            catch (Exception ex)
            {
                _logger.LogError(ex, nameof(LoginPage), nameof(LoginPage));
            }

        }

        #endregion

        #region - IView implementation -

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Skipped when the page was built without a view model.
            if (BindingContext is LoginViewModel vm)
            {
                await vm.InitializeViewModel();
                // The flag is checked only after initialization completes.
                if (vm.ShouldShowFingerprintPrompt)
                {
                    await vm.ShowFingerPrintPrompt();
                }
            }
        }
        #endregion
    }
}
