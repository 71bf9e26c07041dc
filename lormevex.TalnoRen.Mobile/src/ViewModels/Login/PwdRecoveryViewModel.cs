/*
 * Handles the forgotten password and forgotten username flows from one screen, with
 * IsPasswordRecovery choosing between them. Setting that flag also swaps the title and prompt
 * text. On submit, the entered email is checked locally, the account's username is looked up, and
 * the matching email is sent: an email-not-found notice, a reset password, or the username. Every
 * branch except failed validation, an empty reset password or an exception ends on the all-set
 * page, whose model is built by mapping the mode flag to a PwdAllSetViewModel and adding the
 * email. Managers, storage and logger are resolved from the service locator in the constructor.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using CommonServiceLocator;
using BraraRa.Models.Lib;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Login
{
    public class PwdRecoveryViewModel : BaseViewModel
    {
        ForgotInfoManager _forgotInfoManager;
        AccountManager _accountManager;
        ISecuredStorage _securedStorage;
        ILogger _logger;

        public PwdRecoveryViewModel()
        {
            _forgotInfoManager = ServiceLocator.Current.GetInstance<ForgotInfoManager>();
            _accountManager = ServiceLocator.Current.GetInstance<AccountManager>();
            _securedStorage = ServiceLocator.Current.GetInstance<ISecuredStorage>();
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            CreateValidations();
        }

        #region Properties

        bool _isPasswordRecovery;

        public bool IsPasswordRecovery
        {
            get => _isPasswordRecovery;
            set
            {
                _isPasswordRecovery = value;
                RaisePropertyChanged(nameof(IsPasswordRecovery));
                // Both texts derive from the flag, so the page needs no other setter for them:
                // true gives the password wording and false the username wording.
                WhereText = IsPasswordRecovery
                    ? Strings.Whereshoudlweemailpassword
                    : Strings.Whereshoudlweemailusername;
                Title = IsPasswordRecovery
                    ? Strings.ForgotPasswordQ
                    : Strings.ForgotUsernameQ;
            }
        }
        string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set => Set(nameof(ErrorMessage), ref _errorMessage, value);
        }
        Keyboard _keyboardType = Keyboard.Email;
        public Keyboard KeyboardType
        {
            get => _keyboardType;
            set
            {
                _keyboardType = value;
                RaisePropertyChanged(nameof(KeyboardType));
            }
        }


        string _title;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        string _whereText;
        public string WhereText
        {
            get => _whereText;
            set
            {
                _whereText = value;
                RaisePropertyChanged(nameof(WhereText));
            }
        }


        string _emailText;

        public string EmailText
        {
            get => _emailText;
            set
            {
                _emailText = value;
                // Only non-blank input is trimmed. Null or whitespace-only input is stored
                // untouched, so the not-blank rule can still reject it.
                if (!string.IsNullOrWhiteSpace(_emailText))
                {
                    _emailText = _emailText.Trim();
                }
                RaisePropertyChanged(nameof(EmailText));
            }
        }
        #endregion

        #region Validation

        public ValidationObject<string> EmailAddressValidation { get; set; }
        public ValidationObject<string> EmailFormatValidation { get; set; }


        void CreateValidations()
        {
            EmailAddressValidation = new ValidationObject<string>();
            EmailFormatValidation = new ValidationObject<string>();

            EmailAddressValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            { ValidationMessage = "Please enter your Email Address" });
            EmailFormatValidation.Rules.Add(new EmailFormatValidationRule
            { ValidationMessage = "Please enter a valid Email Address" });
        }

        bool Validate()
        {
            bool isValid = true;
            // Each validator is called before the && test, so both run and record their result
            // even when the first one fails.
            isValid = EmailAddressValidation.Validate(EmailText);
            isValid = EmailFormatValidation.Validate(EmailText) && isValid;
            return isValid;

        }

        #endregion

        #region Control Commands

        public ICommand _submitBtnCmd;
        bool _submitBtnCmdCanExecute = true;
        public ICommand SubmitBtnCmd
        {
            get
            {
                _submitBtnCmd ??= new Command(HandleSubmitBtnCmd, SubmitBtnCmdCanExecute);
                return _submitBtnCmd;
            }
        }
        private bool SubmitBtnCmdCanExecute(object arg) => _submitBtnCmdCanExecute;
        private async void HandleSubmitBtnCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                ErrorMessage = null;
                // When local validation fails, the handler resets the flags here and reaches the
                // end of the method without calling any manager.
                if (!Validate())
                {
                    IsBusy = false;
                    CanExecuteCommands = true;
                }
                else
                {
                    // The username lookup runs off the UI thread, and a null or empty result is
                    // treated as no account matching this email.
                    var userName = await Task.Run(() =>
                    {
                        return _forgotInfoManager.GetUserName(EmailText);
                    });
                    if (string.IsNullOrEmpty(userName))
                    {
                        // With no match, the not-found email is still sent and the user lands on
                        // the same all-set page as on success.
                        var pWDAllSetViewModel = await Task.Run(() =>
                        {
                            _forgotInfoManager.SendEmailNotFoundEmail(EmailText, IsPasswordRecovery);
                            // Mapping the bool sets up the confirmation model for the chosen mode,
                            // and the email is then copied onto it.
                            var model = Mapper.Map<bool, PwdAllSetViewModel>(IsPasswordRecovery);
                            model.Email = EmailText;
                            return model;
                        });
                        await NavService.NavigateAsync<PwdAllSetPage, PwdAllSetViewModel>(pWDAllSetViewModel, true);
                        IsBusy = false;
                        CanExecuteCommands = true;
                    }
                    else
                    {
                        // Account details are fetched into the manager and read back from its
                        // AccountDetails property, so this call must complete before that read.
                        await _accountManager.GetAccountDetailsResponse(userName);
                        var accountDetails = _accountManager.AccountDetails;
                        if (IsPasswordRecovery)
                        {
                            // ResetPassword returns the new password. An empty result sets the
                            // error text and returns early, which is why the busy and command
                            // flags are reset here rather than by the lines after the try block.
                            var password = _forgotInfoManager.ResetPassword(userName);
                            if (string.IsNullOrEmpty(password))
                            {
                                ErrorMessage = Strings.DefaultError;
                                IsBusy = false;
                                CanExecuteCommands = true;
                                return;
                            }
                            _forgotInfoManager.SendForgotPasswordEmail(EmailText, accountDetails, password);
                            var model = Mapper.Map<bool, PwdAllSetViewModel>(IsPasswordRecovery);
                            model.Email = EmailText;
                            await NavService.NavigateAsync<PwdAllSetPage, PwdAllSetViewModel>(model, true);
                            IsBusy = false;
                            CanExecuteCommands = true;
                        }
                        else
                        {
                            _forgotInfoManager.SendForgotUserNameEmail(EmailText, accountDetails);
                            var model = Mapper.Map<bool, PwdAllSetViewModel>(IsPasswordRecovery);
                            model.Email = EmailText;
                            await NavService.NavigateAsync<PwdAllSetPage, PwdAllSetViewModel>(model, true);
                            IsBusy = false;
                            CanExecuteCommands = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures are only logged and ErrorMessage is not set, so the busy state ends
                // with no message shown.
                _logger.LogError(ex, nameof(PwdRecoveryViewModel), nameof(HandleSubmitBtnCmd));
            }

            // These lines reset the flags on every path that does not return early, including
            // after a logged exception.
            IsBusy = false;
            CanExecuteCommands = true;
        }
        #endregion
    }
}
