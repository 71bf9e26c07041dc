/*
 * Edits either the account's phone number or its username, depending on the Key string the page
 * sets. Setting Key fills the title, the labels and the current value from the account manager,
 * and switches between phone and text input. The save command validates only the entry used by the
 * current mode: PhoneValue for phone, Value2 for username. It then calls the matching account
 * manager method and either goes back with a toast or shows an error. Busy state and command
 * availability are reset on each path.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using CommonServiceLocator;
using BraraRa.Models.Lib;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.MyAccount
{
    public class ChangeNameViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved in the constructor, so it is ready before the Key setter reads profile and
        /// account details.
        /// </summary>
        AccountManager _accountManager;
        private Service.Interfaces.ILogger _logger;
        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(ref _errorMessage, value); }
        }
        /// <summary>
        /// Always kept as the inverse of IsPhoneVisible by that property's setter; it starts true
        /// so the text entry shows before any Key is set.
        /// </summary>
        private bool _isTextVisible = true;
        private string key;
        /// <summary>
        /// Only "Phone" and "Username" configure the screen; any other value is stored and raised
        /// but leaves the labels and value unchanged, and saving then does nothing but clear busy
        /// state.
        /// </summary>
        public string Key
        {
            get { return key; }
            set
            {
                if (key != value)
                {
                    key = value;
                    RaisePropertyChanged(nameof(Key));
                    if (key == "Phone")
                    {
                        ViewTitle = "Change Phone Number";
                        Key1 = "Current Phone Number";
                        Key2 = "Enter a New Phone Number";
                        // The current number comes from ProfileDetails, while the username comes
                        // from AccountDetails.
                        Value1 = _accountManager.ProfileDetails.PhoneNumber;
                        Placeholder2 = "";
                        IsPhoneVisible = true;
                    }
                    else if (key == "Username")
                    {
                        // Username mode shows the current username and hides the phone input.
                        ViewTitle = "Change Username";
                        Key1 = "Current Username";
                        Key2 = "Choose a New Username";
                        Value1 = _accountManager.AccountDetails.Username;
                        Placeholder2 = "";
                        IsPhoneVisible = false;
                    }
                }
            }
        }
        private string viewTitle;
        public string ViewTitle
        {
            get { return viewTitle; }
            set
            {
                if (viewTitle != value)
                {
                    viewTitle = value;
                    RaisePropertyChanged(nameof(ViewTitle));
                }
            }
        }
        private bool _isPhoneVisible;
        public bool IsPhoneVisible
        {
            get { return _isPhoneVisible; }
            set
            {
                if (_isPhoneVisible != value)
                {
                    _isPhoneVisible = value;
                    RaisePropertyChanged(nameof(IsPhoneVisible));
                }
                // Runs even when the value is unchanged, so IsTextVisible stays the opposite of
                // IsPhoneVisible.
                IsTextVisible = !value;
            }
        }

        public bool IsTextVisible
        {
            get { return _isTextVisible; }
            set
            {
                if (_isTextVisible != value)
                {
                    _isTextVisible = value;
                    RaisePropertyChanged(nameof(IsTextVisible));
                }
            }
        }

        private string key1;
        public string Key1
        {
            get { return key1; }
            set
            {
                if (key1 != value)
                {
                    key1 = value;
                    RaisePropertyChanged(nameof(Key1));
                }
            }
        }
        private string key2;
        public string Key2
        {
            get { return key2; }
            set
            {
                if (key2 != value)
                {
                    key2 = value;
                    RaisePropertyChanged(nameof(Key2));
                }
            }
        }
        private string value1;
        public string Value1
        {
            get { return value1; }
            set
            {
                if (value1 != value)
                {
                    value1 = value;
                    RaisePropertyChanged(nameof(Value1));
                }
            }
        }
        private string value2;
        /// <summary>
        /// Holds the new username typed in text mode; phone mode reads PhoneValue instead.
        /// </summary>
        public string Value2
        {
            get { return value2; }
            set
            {
                if (value2 != value)
                {
                    value2 = value;
                    RaisePropertyChanged(nameof(Value2));
                }
            }
        }

        private string _phoneValue;
        public string PhoneValue
        {
            get { return _phoneValue; }
            set { Set(ref _phoneValue, value); }
        }
        private string placeholder2;
        public string Placeholder2
        {
            get { return placeholder2; }
            set
            {
                if (placeholder2 != value)
                {
                    placeholder2 = value;
                    RaisePropertyChanged(nameof(Placeholder2));
                }
            }
        }

        public ValidationObject<string> PhoneNumberValidationObject { get; set; }
        public ValidationObject<string> UsernameValidationObject { get; set; }


        /// <summary>
        /// Resolves the account manager and logger through the service locator rather than taking
        /// them as parameters, then builds the two validation objects.
        /// </summary>
        public ChangeNameViewModel()
        {
            _accountManager = ServiceLocator.Current.GetInstance<AccountManager>();
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            CreateValidations();
        }

        /// <summary>
        /// Each object has one rule rejecting null or blank input, with a mode-specific message.
        /// </summary>
        private void CreateValidations()
        {
            PhoneNumberValidationObject = new ValidationObject<string>();

            PhoneNumberValidationObject.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your new Phone Number"
            });

            UsernameValidationObject = new ValidationObject<string>();

            UsernameValidationObject.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your new Username"
            });
        }

        private bool ValidatePhone()
        {
            return PhoneNumberValidationObject.Validate(PhoneValue);
        }

        private bool ValidateUsername()
        {
            return UsernameValidationObject.Validate(Value2);
        }

        private ICommand _saveCommand;

        /// <summary>
        /// Built lazily; its predicate reads CanExecuteCommands from the base view model.
        /// </summary>
        public ICommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new Command(HandleButtonSaveCommand, ButtonSaveCommandCanExecute)); }
        }

        /// <summary>
        /// Each mode has an inner try/catch around its service call, and an outer catch covers the
        /// rest. The shared reset at the end handles failed validation, the phone success path and
        /// the username success path; the error branches reset and return early.
        /// </summary>
        private async void HandleButtonSaveCommand(object obj)
        {
            CanExecuteCommands = false;
            SetBusy("Updating...");
            try
            {
                ErrorMessage = null;
                // Reads the backing field, so the mode is whatever Key was last set to.
                if (key == "Phone")
                {
                    ErrorMessage = null;
                    if (ValidatePhone())
                    {
                        try
                        {
                            // ChangePhoneNumber reports only a bool, so a failure cannot carry a
                            // server message and falls back to the default error.
                            var result = await Task.Run(async () => await _accountManager.ChangePhoneNumber(PhoneValue));

                            if (result)
                            {
                                IsBusy = false;
                                CanExecuteCommands = true;
                                // Goes back first; the toast below runs only after navigation
                                // completes, and the final reset then runs again.
                                await NavService.GoBack();
                            }
                            else
                            {
                                ErrorMessage = Strings.DefaultError;
                                IsBusy = false;
                                CanExecuteCommands = true;
                                // Returns early after resetting busy state so the success toast
                                // below is not shown.
                                return;
                            }

                            UserDialogs.Toast(Strings.PhoneNumberUpdated, Constants.ShortToastSeconds);
                        }
                        catch (Exception e)
                        {
                            ErrorMessage = Strings.DefaultError;
                            _logger.LogError(e, nameof(ChangeNameViewModel), nameof(HandleButtonSaveCommand));
                        }
                    }
                }
                else if (key == "Username")
                {
                    if (ValidateUsername())
                    {
                        try
                        {
                            // Unlike the phone path, this returns an OperationResult whose
                            // Messages can explain a failure.
                            OperationResult result = await Task.Run(async () => await _accountManager.ChangeUserName(Value2));

                            // Navigates back before clearing busy state and showing the toast.
                            if (result.Success)
                            {
                                await NavService.GoBack();
                                IsBusy = false;
                                CanExecuteCommands = true;

                                UserDialogs.Toast(Strings.UserNameUpdated, Constants.ShortToastSeconds);
                            }
                            else
                            {
                                // Shows the first server message when one exists and is not blank;
                                // otherwise it shows the default error.
                                if (result.Messages.Count > 0 && !string.IsNullOrWhiteSpace(result.Messages.First().Message))
                                {
                                    ErrorMessage = result.Messages.First().Message;
                                }
                                else
                                {
                                    ErrorMessage = Strings.DefaultError;
                                }

                                IsBusy = false;
                                CanExecuteCommands = true;
                                return;
                            }
                        }
                        catch (Exception e)
                        {
                            ErrorMessage = Strings.DefaultError;
                            _logger.LogError(e, nameof(ChangeNameViewModel), nameof(HandleButtonSaveCommand));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Catches anything outside the per-mode try blocks, such as a validation failure,
                // and logs it.
                ErrorMessage = Strings.DefaultError;
                _logger.LogError(e, nameof(ChangeNameViewModel), nameof(HandleButtonSaveCommand));
            }

            // Reached after success, failed validation, a caught exception, or an unrecognised
            // Key.
            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Mirrors CanExecuteCommands, which the handler sets to false while a save is in progress.
        /// </summary>
        private bool ButtonSaveCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }
    }
}
