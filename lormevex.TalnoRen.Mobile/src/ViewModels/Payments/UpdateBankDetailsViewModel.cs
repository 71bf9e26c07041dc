/*
 * Edits one bank account, used either for billing by EFT or for reimbursement by direct deposit.
 * Which one depends on IsBilling, which the caller sets before navigating here. The routing and
 * account numbers are bound directly or copied from SelectedCard. SaveCommand checks both with the
 * rules built in the constructor. It then sends, on a background thread, either a checking-account
 * direct-deposit ReimbursementModel or an EFTModel for the current policy. On success it shows a
 * toast and navigates back; failures set ErrorMessage and keep the page open.
 */
using Acr.UserDialogs;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Payments
{
    public class UpdateBankDetailsViewModel: BaseViewModel
    {
        BillingManager _billingManager;
        ISecuredStorage _securedStorage;
        BankAccountItem _selectedCard;
        string _errorMessage;
        List<string> _banksList;
        string _accountNumber;
        string _routingNumber;
        string _bankName;
        bool _isBilling;
        ICommand _saveCommand;
        ILogger _logger;
        string _title;
        bool _buttonSaveCommandCanExecute = true;

        public UpdateBankDetailsViewModel(BillingManager billingManager, ISecuredStorage securedStorage, ILogger logger)
        {
            _logger = logger;
            _billingManager = billingManager;
            _securedStorage = securedStorage;
            // Builds the validation objects in the constructor, so they exist before the page
            // binds to them.
            CreateValidations();
        }

        public BankAccountItem SelectedCard
        {
            get { return _selectedCard; }
            set
            {
                Set(ref _selectedCard, value);
                // Selecting an item copies its account number, routing number and CardName into
                // the editable fields. A null selection leaves the fields as they were.
                if (_selectedCard != null)
                {
                    this.AccountNumber = _selectedCard.AccountNumber;
                    this.RoutingNumber = _selectedCard.RoutingNumber;
                    this.BankName = _selectedCard.CardName;
                }
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                Set(ref _errorMessage, value);
            }
        }

        public List<string> BanksList
        {
            get { return _banksList; }
            set
            {
                Set(ref _banksList, value);
            }
        }

        public string AccountNumber
        {
            get { return _accountNumber; }
            set
            {
                Set(ref _accountNumber, value);
            }
        }

        public string RoutingNumber
        {
            get { return _routingNumber; }
            set
            {
                Set(ref _routingNumber, value);
            }
        }

        public ValidationObject<string> RoutingNumberValidation { get; set; }
        public ValidationObject<string> AccountNumberValidation { get; set; }

        public string BankName
        {
            get
            {
                return _bankName;
            }
            set { Set(ref _bankName, value); }
        }

        public bool IsBilling
        {
            get { return _isBilling; }
            set { Set(ref _isBilling, value); }
        }

        public ICommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new Command(HandleButtonSaveCommand)); }
        }

        async void HandleButtonSaveCommand(object obj)
        {
            // Commands are disabled and the busy indicator shown to block repeat saves. Both are
            // restored after the try/catch on every path, including early returns inside the
            // background task.
            CanExecuteCommands = false;
            SetBusy(Strings.Saving);
            try
            {
                ErrorMessage = null;

                // When validation fails the method stops here, and the validation objects hold the
                // messages to show.
                if (!Validate())
                {
                    IsBusy = false;
                    CanExecuteCommands = true;
                    return;
                }
                // Runs the save off the UI thread. Navigation back is then queued on the main
                // thread with BeginInvokeOnMainThread.
                await Task.Run(async () =>
                {
                    if (!IsBilling)
                    {
                        ReimbursementModel model = new ReimbursementModel();
                        model.PolicyId = _securedStorage.GetCurrentPolicyId();
                        model.EftBankRoutingNumber = RoutingNumber;
                        model.EftBankAccountNumber = AccountNumber;
                        // Reimbursement accounts are always sent as a checking account with the
                        // DirectDeposit method.
                        model.EftBankAccountType = "Checking";
                        model.ReimbursementMethod = Constants.ReimbursementMethodOptions.DirectDeposit;
                        var response = await _billingManager.SaveReimbursementInformation(model);
                        // A false result from the manager shows the default error and returns from
                        // the task without navigating.
                        if (!response)
                        {
                            ErrorMessage = Strings.DefaultError;
                            IsBusy = false;
                            CanExecuteCommands = true;
                            return;
                        }
                        UserDialogs.Toast(Strings.BankAccountUpdated, Constants.ShortToastSeconds);
                        ErrorMessage = null;
                        Device.BeginInvokeOnMainThread(async () => { await NavService.GoBack(); });
                    }
                    else
                    {
                        EFTModel model = new EFTModel();
                        model.PolicyId = _securedStorage.GetCurrentPolicyId();
                        model.EftBankAccountNumber = AccountNumber;
                        model.EftBankRoutingNumber = RoutingNumber;
                        var response = await _billingManager.SaveEftInformation(model);
                        if (!response)
                        {
                            ErrorMessage = Strings.DefaultError;
                            IsBusy = false;
                            CanExecuteCommands = true;
                            return;
                        }

                        UserDialogs.Toast(Strings.BankAccountUpdated,Constants.ShortToastSeconds);

                        ErrorMessage = null;

                        // Navigation is marshalled to the main thread because this code runs
                        // inside Task.Run.
                        Device.BeginInvokeOnMainThread(async () => { await NavService.GoBack(); }); 
                    }


                });
            }
            catch(Exception ex)
            {
                // Any exception from validation or saving is logged, and the user sees the default
                // error.
                ErrorMessage = Strings.DefaultError;
                _logger.LogError(ex, nameof(UpdateBankDetailsViewModel), nameof(HandleButtonSaveCommand));
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        bool ButtonSaveCommandCanExecute(object arg)
        {
            return _buttonSaveCommandCanExecute && !string.IsNullOrEmpty(AccountNumber) && !string.IsNullOrEmpty(RoutingNumber);
        }

        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }

        void CreateValidations()
        {
            RoutingNumberValidation =
                        new ValidationObject<string>();

            AccountNumberValidation =
                        new ValidationObject<string>();

            RoutingNumberValidation.Rules.Add(new IsRoutingNumberValid()
            {
                ValidationMessage = "Please enter your 9 digit Routing Number."
            });
            AccountNumberValidation.Rules.Add(new IsAccountNumberValid()
            {
                ValidationMessage = "Please enter your Account Number."
            });
        }

        bool Validate()
        {
            bool isValid = true;
            // The account rule runs before the && so both fields are always validated and both
            // messages can show. For example, a bad routing number with a good account number
            // still checks the account, and the result is false.
            isValid = RoutingNumberValidation.Validate(RoutingNumber);
            isValid = AccountNumberValidation.Validate(AccountNumber) && isValid;

            return isValid;
        }
    }
}
