/*
 * Backs the registration confirmation screen with one command that returns to the root page, gated
 * by the shared CanExecuteCommands flag.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Login
{
    public class RegisterConfirmationViewModel : BaseViewModel
    {
        #region Control Commands

        public ICommand _backToLoginCommand;
        public ICommand BackToLoginCommand
        {
            get
            {
                _backToLoginCommand ??= new Command(HandleBackToLoginCommand, BackToLoginCommandCanExecute);
                return _backToLoginCommand;
            }
        }
        private bool BackToLoginCommandCanExecute(object arg) => CanExecuteCommands;
        private void HandleBackToLoginCommand(object obj)
        {
            CanExecuteCommands = false;
            // GotoRootAsync is not awaited, so the flag is restored as soon as navigation starts.
            NavService.GotoRootAsync();
            CanExecuteCommands = true;
        }

        #endregion
    }
}
