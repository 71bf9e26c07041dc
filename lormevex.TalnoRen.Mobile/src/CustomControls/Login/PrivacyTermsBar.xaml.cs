/*
 * Shows a bar on the login screen that opens the terms-of-use and privacy-policy pages in a web
 * view and shows an underwriting alert when tapped. The control binds to itself so its XAML can
 * reach the two command properties. Each command is created lazily and fills a WebViewViewModel
 * from the service locator with a busy message, address and title, then awaits navigation through
 * the nav service. A flag for each command is cleared during navigation and set again afterwards,
 * and that command's CanExecute returns it.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CommonServiceLocator;

using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.ViewModels.Web;
using lormevex.TalnoRen.Mobile.Pages.Web;

namespace lormevex.TalnoRen.Mobile.CustomControls.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyTermsBar : ContentView
    {
        INavService _navService;
        ICommand _termsOfUseCmd;
        ICommand _privacyPolicyCmd;

        /// <summary>
        /// This parameterless constructor gets the navigation service from the service locator, so
        /// the locator must be configured before the control is built.
        /// </summary>
        public PrivacyTermsBar() : this(ServiceLocator.Current.GetInstance<INavService>())
        {
        }

        bool _termsOfUseCmdCanExecute = true;
        bool _privacyPolicyCmdCanExecute = true;
        public PrivacyTermsBar(INavService navService)
        {
            InitializeComponent();

            // Binding to the control itself lets the XAML bind to TermsOfUseCmd and
            // PrivacyPolicyCmd.
            BindingContext = this;

            _navService = navService;
        }

        public ICommand TermsOfUseCmd
        {
            get
            {
                // The command is built on first read and cached, so every binding gets the same
                // Command instance.
                if (_termsOfUseCmd == null)
                {
                    _termsOfUseCmd = new Command(HandleTermsOfUseCmd, TermsOfUseCmdCanExecute);
                }

                return _termsOfUseCmd;
            }
        }

        private bool TermsOfUseCmdCanExecute(object arg)
        {
            return _termsOfUseCmdCanExecute;
        }

        private async void HandleTermsOfUseCmd(object obj)
        {
            // The flag is cleared before navigation and restored only after the await completes,
            // so CanExecute reports false while the page push is in progress.
            _termsOfUseCmdCanExecute = false;

            var webViewViewModel = ServiceLocator.Current.GetInstance<WebViewViewModel>();
            webViewViewModel.SetBusy(TalnoRen.Domain.Strings.Loading);
            webViewViewModel.Uri = $"https://www.companysite.example/terms-of-use";
            webViewViewModel.PageTitle = TalnoRen.Domain.Strings.TermsofUse;
            webViewViewModel.IsBusy = true;

            await _navService.NavigateAsync<WebViewPage, WebViewViewModel>(webViewViewModel, true);

            _termsOfUseCmdCanExecute = true;
        }

        public ICommand PrivacyPolicyCmd
        {
            get
            {
                if (_privacyPolicyCmd == null)
                {
                    _privacyPolicyCmd = new Command(HandlePrivacyPolicyCmd, PrivacyPolicyCmdCanExecute);
                }

                return _privacyPolicyCmd;
            }
        }

        private bool PrivacyPolicyCmdCanExecute(object arg)
        {
            return _privacyPolicyCmdCanExecute;
        }

        private async void HandlePrivacyPolicyCmd(object obj)
        {
            _privacyPolicyCmdCanExecute = false;

            var webViewViewModel = ServiceLocator.Current.GetInstance<WebViewViewModel>();
            webViewViewModel.SetBusy(TalnoRen.Domain.Strings.Loading);
            webViewViewModel.Uri = $"https://www.companysite.example/privacy-policy";
            webViewViewModel.PageTitle = TalnoRen.Domain.Strings.PrivacyPolicy;

            await _navService.NavigateAsync<WebViewPage, WebViewViewModel>(webViewViewModel, true);

            _privacyPolicyCmdCanExecute = true;
        }
        async void UnderwritingTrigger_Tapped(object sender, EventArgs e)
        {
            // The alert is shown on the application's current main page rather than on this view,
            // and the call waits until the user dismisses it with OK.
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Strings.UnderwritingAlertHeading, Strings.UnderwritingAlertCopy, "OK");

        }
    }
}
