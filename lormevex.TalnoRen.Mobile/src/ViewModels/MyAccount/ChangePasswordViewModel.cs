/*
 * A view model for a change-password screen that holds the current, new and confirmation
 * passwords, checks each for a non-blank value, then asks the account manager to change the
 * password. Each password setter notifies the view and makes the save command re-query whether it
 * can run. When saved, validation runs first, then the new and confirmation values must match
 * before the account manager is called off the UI thread. Success shows a toast and navigates
 * back, while any exception is logged and shown through ErrorMessage.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using CommonServiceLocator;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.MyAccount
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        AccountManager _accountManager;
        private Service.Interfaces.ILogger _logger;
        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(ref _errorMessage, value); }
        }

        private string currentPassword;
        public string CurrentPassword
        {
            get { return currentPassword; }
            set
            {
                // Only a real change raises notifications, so re-setting the same text does not
                // re-query the save command.
                if (currentPassword != value)
                {
                    currentPassword = value;
                    RaisePropertyChanged(nameof(CurrentPassword));
                    ((Command)SaveCommand).ChangeCanExecute();
                }
            }
        }

        private string newPassword;
        public string NewPassword
        {
            get { return newPassword; }
            set
            {
                if (newPassword != value)
                {
                    newPassword = value;
                    RaisePropertyChanged(nameof(NewPassword));
                    ((Command)SaveCommand).ChangeCanExecute();
                }
            }
        }

        private string confirmationPassword;
        public string ConfirmationPassword
        {
            get { return confirmationPassword; }
            set
            {
                if (confirmationPassword != value)
                {
                    confirmationPassword = value;
                    RaisePropertyChanged(nameof(ConfirmationPassword));
                    ((Command)SaveCommand).ChangeCanExecute();
                }
            }
        }

        public ValidationObject<string> CurrentPasswordValidationObject { get; set; }
        public ValidationObject<string> NewPasswordValidationObject { get; set; }
        public ValidationObject<string> ConfirmationPasswordValidationObject { get; set; }

        /// <summary>
        /// Each validation object gets one non-blank rule, and its message is what the view shows
        /// for that field. This must run before Validate, which dereferences all three objects.
        /// </summary>
        private void CreateValidations()
        {
            CurrentPasswordValidationObject = new ValidationObject<string>();

            CurrentPasswordValidationObject.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your Current Password"
            });

            NewPasswordValidationObject = new ValidationObject<string>();

            NewPasswordValidationObject.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your New Password"
            });

            ConfirmationPasswordValidationObject = new ValidationObject<string>();

            ConfirmationPasswordValidationObject.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please confirm your New Password"
            });
        }

        private bool Validate()
        {
            bool validated = true;

            // The non-short-circuit &= makes all three validations run even after one fails, so
            // every empty field shows its message at once. For example, with only the new password
            // blank, the second check returns false and validated ends false, while the other two
            // still run.
            validated = CurrentPasswordValidationObject.Validate(CurrentPassword);
            validated &= NewPasswordValidationObject.Validate(NewPassword);
            validated &= ConfirmationPasswordValidationObject.Validate(ConfirmationPassword);

            return validated;
        }

        private ICommand _saveCommand;

        public ICommand SaveCommand
        {
            // Created once and cached, so the setters' casts to Command always reach the same
            // instance that the view is bound to.
            get { return _saveCommand ?? (_saveCommand = new Command(HandleButtonSaveCommand, ButtonSaveCommandCanExecute)); }
        }

        private bool _buttonSaveCommandCanExecute = true;

        private async void HandleButtonSaveCommand(object obj)
        {
            // Busy state and disabled commands are set before the first await, so a second tap
            // cannot start a second save.
            CanExecuteCommands = false;
            SetBusy("Updating...");

            try
            {
                if (Validate())
                {
                    // The match check runs only after all fields pass validation. A mismatch
                    // alerts the user and keeps the page open.
                    if (confirmationPassword != newPassword)
                    {
                        UserDialogs.Alert(Strings.PasswordConfirmError, Strings.Error);
                    }
                    else
                    {
                        // The account call runs on the thread pool. Any exception it throws
                        // surfaces at this await and is handled by the catch below.
                        await Task.Run(async () =>
                        {
                            await _accountManager.ChangePassword(newPassword, currentPassword);
                        });

                        // State is reset before the toast and navigation, since the page is left
                        // right after.
                        IsBusy = false;
                        CanExecuteCommands = true;

                        UserDialogs.Toast(Strings.PasswordUpdated, Constants.ShortToastSeconds);
                        await NavService.GoBack();
                    }
                }
            }
            catch (Exception e)
            {
                ErrorMessage = Strings.DefaultError;
                _logger.LogError(e, "ChangePasswordViewModel", "HandleButtonSaveCommand");
            }

            // Reached on every path that leaves the try, including failed validation, mismatch and
            // caught exceptions.
            IsBusy = false;
            CanExecuteCommands = true;
        }

        private bool ButtonSaveCommandCanExecute(object arg)
        {
            return _buttonSaveCommandCanExecute;
        }

        public ChangePasswordViewModel()
        {
            // Both services must be registered with the service locator before this view model is
            // constructed.
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            _accountManager = ServiceLocator.Current.GetInstance<AccountManager>();

            CreateValidations();
        }

    }
}
