/*
 * Abstract base for the claim-submission view models that supplies a shared cancel command. The
 * command asks the user to confirm. On confirmation it cancels the claim session on a background
 * thread and unwinds navigation to the HomePage. CanExecuteCommands is cleared while the flow runs
 * and restored at the end, and the command's can-execute check reads that same flag. Subclasses
 * may override the handler.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Pages;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public abstract class SubmitAClaimBaseViewModel : BaseViewModel
    {
        private ICommand _cancelButtonCmd;

        public ICommand CancelButtonCmd
        {
            get
            {
                // Built lazily once, so every binding receives the same Command instance.
                if (_cancelButtonCmd == null)
                {
                    _cancelButtonCmd = new Command(HandleCancelButtonCmd, CancelButtonCmdCanExecute);
                }

                return _cancelButtonCmd;
            }
        }

        private bool CancelButtonCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        protected virtual async void HandleCancelButtonCmd(object obj)
        {
            // Set false before the dialog opens; the can-execute callback above returns this flag.
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                ConfirmConfig config = new ConfirmConfig
                {
                    OkText = Strings.ConfirmCancelClaim,
                    CancelText = Strings.CancelCancelClaim,
                    Title = Strings.Cancel,
                    Message = Strings.CancelClaimConfirmation,
                };

                bool userResponse = await UserDialogs.ConfirmAsync(config);
                if (userResponse)
                {
                    // A failed session cancel is only logged, and navigation to the HomePage still
                    // happens.
                    try
                    {
                        await System.Threading.Tasks.Task.Run(async () =>
                    {
                        await SubmitAClaimManager.CancelClaimSession();
                    });
                    }
                    catch (Exception e)
                    {
                        Logger.LogError(e, nameof(SubmitAClaimBaseViewModel), nameof(HandleCancelButtonCmd));
                    }
                    await NavService.UnstackToType(typeof(HomePage));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(SubmitAClaimBaseViewModel), nameof(HandleCancelButtonCmd));
            }

            // Reached on every path, including a declined dialog and caught errors, because both
            // try blocks catch all exceptions.
            IsBusy = false;
            CanExecuteCommands = true;
        }
    }
}
