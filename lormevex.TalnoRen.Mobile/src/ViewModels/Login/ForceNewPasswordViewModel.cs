/*
 * Collects a new password and its confirmation, checks that both are non-blank and equal, submits
 * the change, and then routes the user onward. The save command runs HandleButtonSaveCommand,
 * which uses CanExecuteCommands to block re-entry and validates through the two ValidationObject
 * instances built in the constructor. It then calls AccountManager.ChangePassword off the UI
 * thread and picks the next page from secured storage and the policy manager. A stored current
 * policy, or exactly one available policy, leads to the home page; otherwise the policy page is
 * shown. Errors are logged and alerted, and the busy and command state is reset at the end.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Home;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace lormevex.TalnoRen.Mobile.ViewModels.Login
{
    public class ForceNewPasswordViewModel : BaseViewModel
    {
        private AccountManager _accountManager;
        private readonly PolicyManager _policyManager;
        private readonly ISecuredStorage _securedStorage;
        private String newPassword;
        private String confirmationPassword;

        public ForceNewPasswordViewModel(AccountManager accountManager, ISecuredStorage securedStorage, PolicyManager policyManager)
        {
            _securedStorage = securedStorage;
            _policyManager = policyManager;
            _accountManager = accountManager;
            // CreateValidations must run here so both validation objects exist before Validate or
            // any binding touches them.
            this.CreateValidations();
        }

        public string NewPassword
        {
            get
            {
                return newPassword;
            }
            set
            {
                if (newPassword != value)
                {
                    newPassword = value;
                    RaisePropertyChanged(nameof(NewPassword));
                }
            }
        }
        public string ConfirmationPassword
        {
            get
            {
                return confirmationPassword;
            }
            set
            {
                if (confirmationPassword != value)
                {
                    confirmationPassword = value;
                    RaisePropertyChanged(nameof(ConfirmationPassword));
                }
            }
        }
        public ValidationObject<String> NewPasswordValidationObject { get; set; }
        public ValidationObject<String> ConfirmationPasswordValidationObject { get; set; }
        /// <summary>
        /// Each field gets a single rule rejecting null, empty or whitespace-only text; whether the
        /// two values match is checked separately in the save handler, not by these objects.
        /// </summary>
        private void CreateValidations()
        {
            this.NewPasswordValidationObject = new ValidationObject<string>();
            this.NewPasswordValidationObject.Rules.Add(new StringIsNotNullOrWhitespaceRule()
            {
                ValidationMessage = "Please enter your New Password"
            });
            this.ConfirmationPasswordValidationObject = new ValidationObject<string>();
            this.ConfirmationPasswordValidationObject.Rules.Add(new StringIsNotNullOrWhitespaceRule()
            {
                ValidationMessage = "Please confirm your New Password"
            });
        }
        private bool Validate()
        {
            bool isValid = true;
            // The Validate call sits left of the && so it always runs; both fields are checked and
            // both can show their messages even when the first one fails.
            isValid = this.NewPasswordValidationObject.Validate(this.NewPassword) && isValid;
            isValid = this.ConfirmationPasswordValidationObject.Validate(this.ConfirmationPassword) && isValid;
            return isValid;
        }
        private ICommand _saveCommand;

        private bool _buttonSaveCommandCanExecute = true;
        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    // The can-execute delegate just reports CanExecuteCommands, the same flag the
                    // handler flips while a save is running.
                    _saveCommand = new Command(HandleButtonSaveCommand, ButtonSaveCommandCanExecute);
                }

                return _saveCommand;
            }
        }
        private async void HandleButtonSaveCommand(object obj)
        {
            // A second tap while a save is in progress finds the flag false and returns at once.
            if (!CanExecuteCommands)
            {
                return;
            }
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                if (Validate())
                {
                    // Plain string equality on the stored values after both passed the blank
                    // check, so "abc" and "abc " differ; a mismatch only alerts, the password is
                    // not sent, and the user stays on the page.
                    if (confirmationPassword != newPassword)
                    {
                        UserDialogs.Alert(Strings.PasswordConfirmError, Strings.Error);
                    }
                    else
                    {
                        // The background task returns true when the user still has to choose a
                        // policy, and false when the home page can be shown.
                        var policyPage = await Task.Run(async () =>
                        {
                            await _accountManager.ChangePassword(newPassword);
                            // Guid.Empty means no current policy has been stored yet.
                            if (_securedStorage.GetCurrentPolicyId() == Guid.Empty)
                            {
                                // With exactly one policy it is stored as current so the home page
                                // has one to load; with zero or several the task returns true and
                                // the policy page is shown.
                                if (_policyManager.PolicyIdandNumbers.Count == 1)
                                {
                                    _securedStorage.SaveCurrentPolicyPair(_policyManager.PolicyIdandNumbers.First());
                                    return false;
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        });

                        if (policyPage)
                        {
                            await NavService.InsertAndGoBack(CommonServiceLocator.ServiceLocator.Current.GetInstance<PolicyPage>());
                        }
                        else
                        {
                            // The home page and its view model are resolved and the view model is
                            // fully initialized before binding, so the page first appears with its
                            // data loaded.
                            var page = await Task.Run(async () =>
                            {
                                HomePage pg = CommonServiceLocator.ServiceLocator.Current.GetInstance<HomePage>();
                                HomeViewModel vm = CommonServiceLocator.ServiceLocator.Current.GetInstance<HomeViewModel>();
                                await vm.InitializeViewModel();
                                pg.BindingContext = vm;
                                return pg;
                            });
                            await NavService.InsertAndGoBack(page);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, including a rejected password change, are logged and shown; the user stays
                // on this page and can try again.
                Logger.LogError(ex, "ForceNewPasswordViewModel", "HandleButtonSaveCommand");
                UserDialogs.Alert(ex.Message, Strings.Error);
            }
            // This reset runs after success, after the mismatch alert and after a caught exception
            // alike.
            IsBusy = false;
            CanExecuteCommands = true;
        }

        private bool ButtonSaveCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }
    }
}
