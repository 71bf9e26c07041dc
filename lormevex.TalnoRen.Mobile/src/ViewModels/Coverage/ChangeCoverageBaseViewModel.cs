/*
 * A base view model whose cancel command asks the user to confirm discarding changes. When the
 * user confirms, it cancels the change-coverage session through ChangeCoverageManager and returns
 * to the root page. Commands are disabled and a busy state is shown while this runs.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Managers;
using Acr.UserDialogs;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    public class ChangeCoverageBaseViewModel : BaseViewModel
    {
        private ICommand _cancelButtonCmd;

        /// <summary>
        /// The command is created on first access and cached. Its can-execute follows
        /// CanExecuteCommands, so it is unavailable while any handler that clears that flag is
        /// running.
        /// </summary>
        public ICommand CancelButtonCmd => _cancelButtonCmd ?? (_cancelButtonCmd = new Command(HandleCancelSession, CancelButtonCmdCanExecute));

        private bool CancelButtonCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        public async void HandleCancelSession(object obj)
        {
            CanExecuteCommands = false;

            // The busy state is set before the confirmation dialog, so it is already showing while
            // the user decides.
            SetBusy(Strings.Loading);
            var cancel = await UserDialogs.ConfirmAsync("The information you have added will not be saved.", "Are you sure you want to discard changes?", "Discard Changes", "Keep Working");
            try
            {
                if (cancel)
                {
                    // The session is cancelled on a worker thread before returning to the root page; a
                    // failure is logged and commands are enabled again below.
                    await Task.Run(() =>
                    {
                        return ChangeCoverageManager.CancelSession();
                    });

                    await NavService.GotoRootAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(ChangeCoverageBaseViewModel), nameof(HandleCancelSession));
            }

            // Commands are enabled again and busy cleared whether the user kept working, the
            // session was cancelled, or the cancel failed and was logged.
            CanExecuteCommands = true;
            IsBusy = false;

        }
    }
}
