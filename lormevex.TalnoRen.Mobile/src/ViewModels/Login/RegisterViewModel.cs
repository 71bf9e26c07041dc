/*
 * Collects a new user's name, email, username and password and registers the account in stages.
 * The submit command first runs seven local not-blank and email-format checks, then the
 * RegistrationManager's own Validate, then an existence check on email and username. Only after
 * those does it register the user, apply the usernames and send an activation email before opening
 * the confirmation page. Each failing stage replaces ErrorMessages with a new list and raises its
 * change by hand, since that auto-property does not notify. A separate back command returns to the
 * root page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using CommonServiceLocator;
using BraraRa.Models.Lib;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;
using lormevex.TalnoRen.Mobile.ViewModels.Home;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Login
{
    public class RegisterViewModel : BaseViewModel
    {
        RegistrationManager _registrationManager;
        readonly ILogger _logger;

        public RegisterViewModel()
        {
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            _registrationManager = ServiceLocator.Current.GetInstance<RegistrationManager>();
            CreateValidations();
        }

        #region Properties

        string _firstName;

        public string FirstName
        {
            get => _firstName;
            set
            {
                // Setters raise a change only when the value differs, so rebinding the same text
                // causes no notification.
                if (_firstName != value)
                {
                    _firstName = value;
                    RaisePropertyChanged(nameof(FirstName));
                }
            }
        }

        string _lastName;

        public string LastName
        {
            get => _lastName;
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    RaisePropertyChanged(nameof(LastName));
                }
            }
        }

        string _email;

        public string Email
        {
            get => _email;
            set
            {
                if (_email != value)
                {
                    _email = value;
                    if (!string.IsNullOrWhiteSpace(_email))
                    {
                        _email = _email.Trim();
                    }
                    RaisePropertyChanged(nameof(Email));
                }
            }
        }


        string _username;

        public string Username
        {
            get => _username;

            set
            {
                if (_username != value)
                {
                    _username = value;
                    if (!string.IsNullOrWhiteSpace(_username))
                    {
                        _username = _username.Trim();
                    }
                    RaisePropertyChanged(nameof(Username));
                }
            }
        }

        string _password;

        public string Password
        {
            get => _password;
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged(nameof(Password));
                }
            }
        }

        string _passwordConfirm;

        public string PasswordConfirm
        {
            get => _passwordConfirm;
            set
            {
                if (_passwordConfirm != value)
                {
                    _passwordConfirm = value;
                    RaisePropertyChanged(nameof(PasswordConfirm));
                }
            }
        }
        /// <summary>
        /// This is a plain auto-property, so every writer must call RaisePropertyChanged itself for
        /// the view to see a new list.
        /// </summary>
        public List<string> ErrorMessages { get; set; }
        #endregion

        #region Validation

        public ValidationObject<string> FirstNameValidation { get; set; }
        public ValidationObject<string> LastNameValidation { get; set; }
        public ValidationObject<string> EmailValidation { get; set; }
        public ValidationObject<string> EmailFormatValidation { get; set; }
        public ValidationObject<string> UsernameValidation { get; set; }
        public ValidationObject<string> PasswordValidation { get; set; }
        public ValidationObject<string> PasswordConfirmValidation { get; set; }

        void CreateValidations()
        {
            FirstNameValidation = new ValidationObject<string>();
            LastNameValidation = new ValidationObject<string>();
            EmailValidation = new ValidationObject<string>();
            EmailFormatValidation = new ValidationObject<string>();
            UsernameValidation = new ValidationObject<string>();
            PasswordValidation = new ValidationObject<string>();
            PasswordConfirmValidation = new ValidationObject<string>();

            // Every field gets its own not-blank rule, and Email also gets a separate format rule,
            // so Email is checked by two validators.
            FirstNameValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            { ValidationMessage = "Please enter your First Name." });
            LastNameValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            { ValidationMessage = "Please enter your Last Name." });
            EmailValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            { ValidationMessage = "Please enter your Email." });
            EmailFormatValidation.Rules.Add(new EmailFormatValidationRule
            { ValidationMessage = "Please enter a valid Email Address" });
            UsernameValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            { ValidationMessage = "Please enter your desired Username." });
            PasswordValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            { ValidationMessage = "Please enter your Password." });
            PasswordConfirmValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            { ValidationMessage = "Please confirm your Password." });
        }

        bool Validate()
        {
            bool isValid = true;
            // Each Validate call sits to the left of the &&, so all seven validators run and
            // record their results even after an earlier one fails.
            isValid = FirstNameValidation.Validate(FirstName);
            isValid = LastNameValidation.Validate(LastName) && isValid;
            isValid = EmailValidation.Validate(Email) && isValid;
            isValid = EmailFormatValidation.Validate(Email) && isValid;
            isValid = UsernameValidation.Validate(Username) && isValid;
            isValid = PasswordValidation.Validate(Password) && isValid;
            isValid = PasswordConfirmValidation.Validate(PasswordConfirm) && isValid;
            return isValid;

        }

        #endregion

        #region Control Commands
        public ICommand _backToLoginCmd;
        public ICommand BackToLoginCmd
        {
            get
            {
                _backToLoginCmd ??= new Command(HandleBackToLoginCmd, BackToLoginCmdCanExecute);
                return _backToLoginCmd;
            }
        }
        private bool BackToLoginCmdCanExecute(object arg) => CanExecuteCommands;
        private void HandleBackToLoginCmd(object obj)
        {
            CanExecuteCommands = false;
            // Navigation is started without being awaited, so the flag comes back on before
            // navigation finishes.
            NavService.GotoRootAsync();
            CanExecuteCommands = true;
        }
        public ICommand _submitBtnCmd;
        public ICommand SubmitBtnCmd
        {
            get
            {
                _submitBtnCmd ??= new Command(HandleSubmitBtnCmd, SubmitBtnCmdCanExecute);
                return _submitBtnCmd;
            }
        }
        private bool SubmitBtnCmdCanExecute(object arg) => CanExecuteCommands;
        private async void HandleSubmitBtnCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                // This early return still passes through the finally block, which sets the same
                // two flags again.
                if (!Validate())
                {
                    IsBusy = false;
                    CanExecuteCommands = true;
                    return;
                }

                // Server-side checks run off the UI thread once the local ones pass. Any messages
                // they return are copied one by one into a fresh list.
                var validationCheck = await Task.Run(() =>
                {
                    return _registrationManager.Validate(FirstName, LastName, Email, Username, Password, PasswordConfirm);
                });

                if (!validationCheck.IsValid)
                {
                    if (validationCheck.ErrorMessages != null && validationCheck.ErrorMessages.Count > 0)
                    {
                        ErrorMessages = new List<string>();
                        foreach (var item in validationCheck.ErrorMessages)
                        {
                            ErrorMessages.Add(item);
                        }
                        RaisePropertyChanged(nameof(ErrorMessages));
                        return;
                    }

                    // An invalid result whose message list is null or empty still gets one generic
                    // registration error.
                    ErrorMessages = new List<string> { Strings.RegistrationError };
                    RaisePropertyChanged(nameof(ErrorMessages));
                    return;
                }

                var apiResult = await Task.Run(() =>
                {
                    // The existence lookup takes both the email and the username along with a
                    // fixed 6. A null result falls through to the registration error at the end of
                    // the try block.
                    return _registrationManager.CheckUserExits(Email, 6, Username);
                });

                if (apiResult != null)
                {
                    // The checks are ordered: an existing user stops everything,
                    // HasHadPolicyWithUserName being true leads to registration, and any other
                    // non-null result reports the username as taken.
                    if (apiResult.UserExists)
                    {
                        ErrorMessages = new List<string> { Strings.UserAlreadyExists };
                        RaisePropertyChanged(nameof(ErrorMessages));
                        return;
                    }
                    if (apiResult.HasHadPolicyWithUserName)
                    {
                        // RegisterUser, ApplyUserNames and SendActivationEmail run on the calling
                        // thread, unlike the two earlier manager calls. A null account from
                        // RegisterUser skips the email and the navigation.
                        var accountDetails = _registrationManager.RegisterUser(FirstName, LastName, Username, Password);

                        if (accountDetails != null)
                        {
                            var account = accountDetails;
                            // Usernames are applied and the activation email is sent only after a
                            // non-null account comes back, and navigation happens last.
                            _registrationManager.ApplyUserNames(Email, Username);
                            _registrationManager.SendActivationEmail(account, Email);
                            await NavService.NavigateAsync<RegisterConfirmationPage>(true);
                            return;
                        }

                        ErrorMessages = new List<string> { Strings.RegistrationError };
                        RaisePropertyChanged(nameof(ErrorMessages));
                        return;
                    }

                    ErrorMessages = new List<string> { Strings.UserNameAlreadyExists };
                    RaisePropertyChanged(nameof(ErrorMessages));
                    return;
                }

                ErrorMessages = new List<string> { Strings.RegistrationError };
                RaisePropertyChanged(nameof(ErrorMessages));
            }
            catch (Exception ex)
            {
                // Any exception replaces the messages with the default error and is logged with
                // the class and handler names.
                ErrorMessages = new List<string> { Strings.DefaultError };
                RaisePropertyChanged(nameof(ErrorMessages));
                _logger.LogError(ex, nameof(RegisterViewModel), nameof(HandleSubmitBtnCmd));
            }
            finally
            {
                // The finally block runs after every return above, so each path leaves the screen
                // not busy and the commands enabled again.
                IsBusy = false;
                CanExecuteCommands = true;
            }
        }
        #endregion
    }
}
