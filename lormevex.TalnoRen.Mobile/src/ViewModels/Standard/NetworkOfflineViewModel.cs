/*
 * Backs the offline screen's "try again" button. The handler rebuilds the login view model off the
 * UI thread and reruns its version check. If the check passes or demands an update, it puts the
 * login page back on the navigation stack; otherwise the user stays on this screen.
 */
using CommonServiceLocator;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Standard
{
    public class NetworkOfflineViewModel : BaseViewModel
    {
        private ICommand _tryAgainBtnCmd;

        #region TryAgainBtnCmd

        public ICommand TryAgainBtnCmd => _tryAgainBtnCmd ??= new Command(HandleTryAgainBtnCmd);

        private async void HandleTryAgainBtnCmd(object obj)
        {
            // Commands stay disabled and the busy text stays up until the whole retry, including
            // initialization and the version check, has finished.
            SetBusy(Strings.Loading);
            CanExecuteCommands = false;
            await Task.Run(async () =>
            {
                var loginPage = ServiceLocator.Current.GetInstance<LoginPage>();
                // Navigation happens only when the resolved LoginPage is bound to a
                // LoginViewModel. With any other binding context, the retry ends silently.
                if (loginPage.BindingContext is LoginViewModel vm)
                {
                    await vm.InitializeViewModel();
                    var response = vm.CheckVersion(false);
                    if (response.Success || response.ForceUpdate)
                    {
                        // Navigation is marshalled back to the main thread, because this code runs
                        // inside Task.Run.
                        Device.BeginInvokeOnMainThread(async () => await NavService.InsertAndGoBack(loginPage));
                    }
                }
            });

            IsBusy = false;
            CanExecuteCommands = true;
        }
        #endregion

    }
}
