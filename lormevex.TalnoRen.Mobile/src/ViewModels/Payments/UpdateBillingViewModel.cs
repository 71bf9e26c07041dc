/*
 * Collects a replacement credit card and saves it for the current policy. The card number setter
 * also switches the security-code hint between three and four digits. Months and Years lazily
 * build the picker lists, and on save their selected indexes are turned into the expiry month and
 * year. The save command validates, sends the model through BillingManager on a worker thread,
 * then shows a toast and navigates back on success; any failure leaves the page open with a
 * generic error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Payments
{
    public class UpdateBillingViewModel : BaseViewModel
    {
        private BillingManager _billingManager;
        private AccountManager _accountManager;
        private readonly ISecuredStorage _securedStorage;
        private readonly ILogger _logger;
        private string _errorMessage;
        private string _securityCodeText;
        private string _cardNumber;
        private string _formattedCardNumber;
        private string _nickName;
        private int _expiryMonthIdx;
        private int _expiryYearIdx;
        private List<string> _months;
        private List<string> _years;
        private string _securityCode;
        private ICommand _saveCommand;

        public UpdateBillingViewModel(BillingManager billingManager, AccountManager accountManager, ISecuredStorage securedStorage,
            ILogger logger)
        {
            // The three-digit hint is the default until a card number is entered.
            SecurityCodeText = Strings.SecurityCodeText3Digit;
            _logger = logger;
            _billingManager = billingManager;
            _accountManager = accountManager;
            _securedStorage = securedStorage;
            CreateValidations();
        }

        public async Task InitializeViewModel()
        {
        }

        #region Properties
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                Set(ref _errorMessage, value);
            }
        }

        public string SecurityCodeText
        {
            get { return _securityCodeText; }
            set
            {
                Set(ref _securityCodeText, value);
            }
        }

        public string CardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                Set(ref _cardNumber, value);
            }
        }

        public ValidationObject<string> FormattedCardNumberValidation
        {
            get;
            set;
        }
        public string FormattedCardNumber
        {
            get
            {
                return _formattedCardNumber;
            }
            set
            {
                Set(ref _formattedCardNumber, value);
                Set(ref _formattedCardNumber, value);

                // A null or whitespace value leaves the current hint unchanged; otherwise a number
                // starting with "3" selects the four-digit hint and any other first character
                // selects the three-digit one.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (value.StartsWith("3", StringComparison.CurrentCulture))
                    {
                        SecurityCodeText = Strings.SecurityCodeText4Digit;
                    }
                    else
                    {
                        SecurityCodeText = Strings.SecurityCodeText3Digit;
                    }
                }
            }
        }

        public string NickName
        {
            get
            {
                return _nickName;
            }
            set
            {
                Set(ref _nickName, value);
            }
        }

        public ValidationObject<int> ExpiryMonthIdValidation
        {
            get;
            set;
        }

        public int ExpiryMonthIdx
        {
            get
            {
                return _expiryMonthIdx;
            }
            set
            {
                Set(ref _expiryMonthIdx, value);
            }
        }

        public ValidationObject<int> ExpiryYearIdValidation
        {
            get;
            set;
        }

        public int ExpiryYearIdx
        {
            get
            {
                return _expiryYearIdx;
            }
            set
            {
                Set(ref _expiryYearIdx, value);
            }
        }

        public List<string> Months
        {
            get
            {
                if (_months == null)
                {
                    _months = new List<string>();
                    // new DateTime() is the first day of January in year 1, so adding 0 to 11
                    // months yields January through December in order, named in the current
                    // culture; index 0 is January.
                    DateTime baseDate = new DateTime();
                    for (int i = 0; i < 12; i++)
                    {
                        _months.Add(baseDate.AddMonths(i).ToString("MMMM"));
                    }
                }
                
                return _months;
            }
            set
            {
                Set(ref _months, value);
            }
        }

        public List<string> Years
        {
            get
            {
                if (_years == null)
                {
                    _years = new List<string>();
                    // With a current year Y the loop adds Y through Y+9 as strings, ten entries in
                    // all, fixed when the list is first read.
                    var year = DateTime.Now.Year;
                    while (year < DateTime.Now.Year + 10)
                    {
                        _years.Add(year.ToString());
                        year++;
                    }
                }
                
                return _years;
            }
            set
            {
                Set(ref _years, value);
            }
        }

        public ValidationObject<string> SecurityCodeValidation
        {
            get;
            set;
        }

        public string SecurityCode
        {
            get
            {
                return _securityCode;
            }
            set
            {
                Set(ref _securityCode, value);
            }
        }
        #endregion Properties

        #region Commands

        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new Command(HandleButtonSaveCommand);
                return _saveCommand;
            }
        }

        async void HandleButtonSaveCommand(object obj)
        {
            // The busy state is set before validation, so the early return below must reset it
            // itself.
            CanExecuteCommands = false;
            SetBusy("Saving...");
            try
            {
                if (!Validate())
                {
                    IsBusy = false;
                    CanExecuteCommands = true;
                    return;
                }

                // The model is built inside the worker lambda from the bound properties as they
                // stand when it runs.
                var res = await Task.Run(async () =>
                {
                    var model = new CreditCardModel();
                    model.PolicyId = _securedStorage.GetCurrentPolicyId();
                    //Index starts from 0, so adding 1
                    model.CreditCardExpirationMonth = ExpiryMonthIdx + 1;
                    // The selected index picks the year string back out of Years; index 2 with a
                    // current year Y gives Y+2.
                    model.CreditCardExpirationYear = int.Parse(Years[ExpiryYearIdx]);
                    // The formatted number is the one that is validated and sent; CardNumber is
                    // not read here.
                    model.CreditCardNumber = FormattedCardNumber;
                    model.CreditCardSecurityCode = SecurityCode;
                    return await _billingManager.SaveCreditCardInformation(model);
                });
                // A false result from the manager shows the generic error and keeps the user on
                // the page.
                if (!res)
                {
                    ErrorMessage = Strings.DefaultError;
                    IsBusy = false;
                    CanExecuteCommands = true;
                    return;
                }
                UserDialogs.Toast(Strings.CreditCardUpdated, Constants.ShortToastSeconds);
                await NavService.GoBack();
                // Cleared only after navigation back has completed.
                ErrorMessage = null;
            }
            catch (Exception ex)
            {
                // Any exception thrown during validation, model building or the save call lands
                // here, is logged and is shown as the generic error.
                ErrorMessage = Strings.DefaultError;
                _logger.LogError(ex, "UpdateBillingViewModel", "HandleButtonSaveCommand");
            }
            // Reached after success and after a caught exception; the false-result branch returns
            // earlier with the same reset.
            IsBusy = false;
            CanExecuteCommands = true;
        }

        #endregion Commands

        #region Validation

        void CreateValidations()
        {
            // Only the card number and the security code get a rule; the expiry validation objects
            // are created empty and Validate does not use them.
            FormattedCardNumberValidation = new ValidationObject<string>();
            ExpiryMonthIdValidation = new ValidationObject<int>();
            ExpiryYearIdValidation = new ValidationObject<int>();
            SecurityCodeValidation = new ValidationObject<string>();

            FormattedCardNumberValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule() { ValidationMessage = "Please enter your Card Number." });
            SecurityCodeValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule() { ValidationMessage = "Please enter your Security Code." });
        }

        bool Validate()
        {
            var valid = true;
            // Both checks run because each Validate call is on the left of the &&, so a blank card
            // number and a blank code are reported together.
            valid = FormattedCardNumberValidation.Validate(FormattedCardNumber);
            valid = SecurityCodeValidation.Validate(SecurityCode) && valid;

            return valid;
        }
        #endregion Validation
    }
}
