/*
 * Backs a payments page that shows how a policy is billed and how claims are reimbursed. The data
 * comes from three sources: a billing response, the first policy record, and the account's address
 * details. InitializeViewModel loads all three, builds the address texts, clears the lazily
 * computed display strings, raises a change for every property, and stores a cache flag that marks
 * the data valid for a medium period. RefreshViewModel reloads only when that flag does not read
 * true. Most display strings are worked out from the billing response on first read and kept until
 * the next load, while the Is... flags are recomputed on every read. The edit commands navigate to
 * the bank, card, address and cheque pages, and most of them use the shared _editClicked flag to
 * let only one navigation run at a time.
 */
using Acr.UserDialogs;
using AutoMapper;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Payments;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Plugin.DeviceInfo;
using Plugin.Permissions.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.ViewModels.Payments
{
    public class PaymentsViewModel : BaseViewModel
    {
        BillingManager _billingManager;
        PolicyManager _policyManager;
        AccountManager _accountManager;
        /// <summary>
        /// Source of most display texts. The constructor sets it to an empty response, so getters
        /// read before InitializeViewModel dereference an object rather than null.
        /// </summary>
        BraraRa.Models.Responses.BillingResponse _billingResponse;
        BraraRa.Models.DTO.PolicyInfoDto _policyInfo;
        BraraRa.Models.DTO.AddressDto _petParentAddressInfo;
        /// <summary>
        /// Set while an edit command is navigating. The Edit... and AddNewCard handlers return
        /// early when it is set.
        /// </summary>
        bool _editClicked;
        ILogger _logger;
        ICacheRepository _cache;
        readonly ISecuredStorage _securedStorage;
        bool _policyCanceled;
        string _billingAddress;
        CardItem _card;
        string _paymentScheduleDateString;
        string _monthlyPaymentAmount;
        string _modalityPaymentText;
        string _policyRenewalDateString;
        string _promotionalText;
        string _custCareNumber;
        string _reimbursementMethodString;
        bool _bankListVisible;
        BankAccountItem _bankItem;
        string _mailingAddress;
        string _formattedCardNumber;
        string _cardName;
        string _cardImage;
        bool _isPaymentCard;
        bool _isPaymentBank;
        bool _isPaymentPayroll;
        bool _isReimbursementCheck;
        bool _isReimbursementDirectDeposit;
        bool _showNextPayment;
        ICommand _callCommand;
        /// <summary>
        /// Set to true to allow phone calls to be made, otherwise set to false. Useful for unit tests.
        /// </summary>
        bool _makeCallCommandCanExecute = true;

        public PaymentsViewModel(BillingManager billingManager, PolicyManager policyManager,ILogger logger
            , ICacheRepository cache, ISecuredStorage securedStorage)
        {
            _billingManager = billingManager;
            _policyManager = policyManager;
            _logger = logger;
            _cache = cache;
            // Empty placeholders for the billing response, policy info and address. They are
            // replaced by InitializeViewModel, except the address, which SetAddress reads from the
            // account manager instead.
            _billingResponse = new BraraRa.Models.Responses.BillingResponse();
            _policyInfo = new BraraRa.Models.DTO.PolicyInfoDto();
            _petParentAddressInfo = new BraraRa.Models.DTO.AddressDto();
            _securedStorage = securedStorage;
        }
        public async Task InitializeViewModel()
        {
            // The account manager is resolved here from the service locator rather than injected
            // through the constructor.
            _accountManager = ServiceLocator.Current.GetInstance<AccountManager>();
            // Awaited first because SetAddress reads _accountManager.AddressDetails, which this
            // call is expected to fill.
            await _accountManager.GetAddressDetailsResponse();
           _billingResponse = await _billingManager.GetBillingResponse();
            // Only the first policy record is used. The renewal date comes from its EndDate.
            _policyInfo = _policyManager.PolicyInfo[0];
            _petParentAddressInfo = _policyManager.AddressInfo;
            PolicyCanceled = _securedStorage.GetPolicyCanceled();
            SetAddress();
            BankListVisible = true;
            // Runs after _billingResponse is replaced, so the shown number follows the new payment
            // type.
            PopulateFormattedNumber();
            // The texts below are worked out lazily from the loaded data: clear them and tell the page
            // to read every property again, so a reload after a save shows the saved values.
            _paymentScheduleDateString = _monthlyPaymentAmount = _modalityPaymentText = _policyRenewalDateString = _reimbursementMethodString = _cardName = null;
            // Cleared so BankItem rebuilds from the newly loaded masked numbers on its next read.
            _bankItem = null;
            RaisePropertyChanged(string.Empty);
            // The valid flag expires after Constants.MediumCacheSeconds. Until then
            // RefreshViewModel skips reloading.
            await _cache.InsertItem(Constants.PaymentsDataValid, true, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
        }

        /// <summary>
        /// Builds each address as two lines. The first line is the street, plus the suite after a
        /// space when the suite is not blank; the second is "City, State Zip". For example, Street
        /// S, a blank Suite, City C, State ST and Zip Z give "S", a new line, then "C, ST Z".
        /// </summary>
        private void SetAddress()
        {
            var physicalAddressDto = _accountManager.AddressDetails.PhysicalAddress;

            var address = physicalAddressDto.Street + (string.IsNullOrWhiteSpace(physicalAddressDto.Suite) ? "" : " " + physicalAddressDto.Suite);
            MailingAddress = string.Format(address + Environment.NewLine + physicalAddressDto.City + 
                ", " + physicalAddressDto.State + " " + physicalAddressDto.Zip);

            var billingAddressDto = _accountManager.AddressDetails.BillingAddress;
            address = billingAddressDto.Street + (string.IsNullOrWhiteSpace(billingAddressDto.Suite) ? "" : " " + billingAddressDto.Suite);
            BillingAddress = string.Format(address + Environment.NewLine + billingAddressDto.City + ", " +
                billingAddressDto.State + " " + billingAddressDto.Zip);
        }

        protected override async Task RefreshViewModel()
        {
            // Reloads everything unless the cache returns true for the flag that
            // InitializeViewModel stored.
            if (!await _cache.GetItem<bool>(Constants.PaymentsDataValid))
            {
                await InitializeViewModel();
            }
        }
        public bool PolicyCanceled
        {
            get => _policyCanceled;
            set => Set(ref _policyCanceled, value);
        }
        public string BillingAddress
        {
            get { return _billingAddress; }
            set
            {
                _billingAddress = value;
                RaisePropertyChanged("BillingAddress");
            }
        }
        public CardItem Card
        {
            get { return _card; }
            set
            {
                _card = value;
                RaisePropertyChanged("Card");
            }
        }
        /// <summary>
        /// Computed from the billing response on first read and cached in the field until
        /// InitializeViewModel loads it again.
        /// </summary>
        public string PaymentScheduleDateString
        {
            get
            {
                // A null field means not computed yet. Reading this getter is also what sets
                // ShowNextPayment, so that flag reflects the data only after this property has
                // been read.
                if (_paymentScheduleDateString == null)
                {
                    // With no next payment the page shows "N/A" and hides the next-payment
                    // section.
                    if (_billingResponse.NextPayment == null)
                    {
                        _paymentScheduleDateString = "N/A";
                        ShowNextPayment = false;
                    }
                    else
                    {
                        // The bill date goes through ConvertToZalrivioDateTime before being shown
                        // in the current culture's short date format.
                        _paymentScheduleDateString = _billingResponse.NextPayment.BillDate.ConvertToZalrivioDateTime().ToShortDateString();
                        ShowNextPayment = true;
                    }
                }
                return _paymentScheduleDateString;
            }
            set
            {
                if (_paymentScheduleDateString != value)
                {
                    _paymentScheduleDateString = value;
                    RaisePropertyChanged("PaymentScheduleDateString");
                }
            }
        }

        public string MonthlyPaymentAmount
        {
            get
            {
                if (_monthlyPaymentAmount == null)
                {
                    // "{0:C}" formats as currency in the current culture; for example, 25.5
                    // becomes "$25.50" under en-US.
                    _monthlyPaymentAmount = string.Format("{0:C}", _billingResponse.BilledAmount);
                }
                return _monthlyPaymentAmount;
            }
            set
            {
                if (_monthlyPaymentAmount != value)
                {
                    _monthlyPaymentAmount = value;
                    RaisePropertyChanged("MonthlyPaymentAmount");
                }
            }
        }
        public string ModalityPaymentText
        {
            get
            {
                if (_modalityPaymentText == null)
                {
                    // Only a description equal to "month", ignoring case, gives "Monthly Payment".
                    // Any other value, including null, gives "Annual Payment".
                    _modalityPaymentText = string.Equals(_billingResponse.PaymentModalityDescription,
                        "month", StringComparison.CurrentCultureIgnoreCase) ? "Monthly Payment" : "Annual Payment";
                }
                return _modalityPaymentText;
            }
            set { Set(ref _modalityPaymentText, value); }
        }

        public string PolicyRenewalDateString
        {
            get
            {
                if (_policyRenewalDateString == null)
                {
                    // The renewal date is taken as the day after the policy EndDate. An EndDate on
                    // the last day of a month therefore shows the first of the next month, written
                    // as full month name, two-digit day and four-digit year.
                    var isoDate = _policyInfo.EndDate;
                    // When EndDate is null the field stays null, so the getter returns null and
                    // checks again on every read.
                    if (isoDate != null)
                    {
                        DateTime localDate = isoDate.Value.AddDays(1);
                        _policyRenewalDateString = localDate.ConvertToZalrivioDateTime().ToString("MMMM dd, yyyy");
                    }
                }
                return _policyRenewalDateString;

            }
            set
            {
                if (_policyRenewalDateString != value)
                {
                    _policyRenewalDateString = value;
                    RaisePropertyChanged("PolicyRenewalDateString");
                }
            }
        }

        public string PromotionalText
        {
            get
            {
                if (_promotionalText == null)
                {
                    // Taken from the string resources on first read, and kept unless the setter
                    // replaces it.
                    _promotionalText = Strings.PromotionalText;
                }
                return _promotionalText;
            }
            set
            {
                if (_promotionalText != value)
                {
                    _promotionalText = value;
                    RaisePropertyChanged("PromotionalText");
                }
            }
        }
        public string CustCareNumber
        {
            get
            {
                if (_custCareNumber == null)
                {
                    // Defaults to the configured contact number. The page can pass this value as
                    // the CallCommand parameter.
                    _custCareNumber = Config.ContactNumber;
                }
                return _custCareNumber;
            }
            set
            {
                if (_custCareNumber != value)
                {
                    _custCareNumber = value;
                    RaisePropertyChanged("CustCareNumber");
                }
            }
        }
        public string ReimbursementMethodString
        {
            get
            {
                if(_reimbursementMethodString == null)
                {
                    // Copied as-is from the billing response's display text. If that text is null,
                    // it is looked up again on each read.
                    _reimbursementMethodString = _billingResponse.ReimbursementTypeDisplayText;
                }
                return _reimbursementMethodString;
            }
            set
            {
                if(_reimbursementMethodString != value)
                {
                    _reimbursementMethodString = value;
                    RaisePropertyChanged("ReimbursementMethodString");
                }
            }
        }
        public bool BankListVisible
        {
            get { return _bankListVisible; }
            set
            {
                _bankListVisible = value;
                RaisePropertyChanged("BankListVisible");
            }
        }
        public BankAccountItem BankItem
        {
            get
            {
                if (_bankItem == null)
                {
                    // Holds the masked account and routing numbers from the response, not full
                    // numbers.
                    _bankItem = new BankAccountItem()
                    {
                        AccountNumber = _billingResponse.EftBankAccountNumberMasked,
                        RoutingNumber = _billingResponse.EftRoutingNumberMasked
                    };
                }
                return _bankItem;
            }
            set
            {
                if(_bankItem != value)
                {
                    _bankItem = value;
                    RaisePropertyChanged("BankItem");
                }
            }
        }
        public string MailingAddress
        {
            get { return _mailingAddress; }
            set
            {
                _mailingAddress = value;
                RaisePropertyChanged("MailingAddress");
            }
        }

        #region commands
        public ICommand ChangetoChequeCommand
        {
            get
            {
                // A new Command is created on every read of this property.
                return new Command(async () => await ChangetoChequeClick());
            }
        }
        private async Task ChangetoChequeClick()
        {
            _editClicked = true;
            // Shows the busy indicator until the cheque page navigation completes.
            SetBusy("Saving...");
            await NavService.NavigateAsync<UpdateCheckPaymentsPage>(true);
            IsBusy = false;
            _editClicked = false;
        }

        public ICommand ChangetoBankCommand
        {
            get
            {
                return new Command(async () => await ChangetoBankClick());
            }
        }
        private async Task ChangetoBankClick()
        {
            _editClicked = true;
            SetBusy("Saving...");
            // Sets up UpdateBankDetailsViewModel for reimbursement: with IsBilling false, its save
            // sends a direct-deposit reimbursement request rather than billing EFT details.
            var model = ServiceLocator.Current.GetInstance<UpdateBankDetailsViewModel>();
            model.IsBilling = false;
            model.Title = "Update Reimbursement";
            await NavService.NavigateAsync<UpdateBankDetailsPage, UpdateBankDetailsViewModel>(model, true);
            IsBusy = false;
            _editClicked = false;
        }

        public ICommand EditAddressCommand
        {
            get
            {
                return new Command(async () => await EditAddressClick());
            }
        }

        private async Task EditAddressClick()
        {
            // Ignores taps while another edit navigation is still running.
            if (_editClicked)
                return;

            _editClicked = true;
            SetBusy(Strings.Loading);
            // Resolves and initializes the address view model on a background thread. The
            // navigation then runs after that work finishes.
            var model = await Task.Run(async () =>
            {
                var model = ServiceLocator.Current.GetInstance<UpdateBillingAddressViewModel>();
                await model.InitializeViewModel();

                return model;
            });
            await NavService.NavigateAsync<UpdateBillingAddressPage, UpdateBillingAddressViewModel>(model, true);
            IsBusy = false;
            _editClicked = false;
        }

        public ICommand EditCardCommand
        {
            get
            {
                return new Command(async () => await EditCardClick());
            }
        }

        private async Task EditCardClick()
        {
            if (_editClicked)
                return;

            _editClicked = true;
            SetBusy(Strings.Loading);
            var model = await Task.Run(async () =>
            {
                var model = ServiceLocator.Current.GetInstance<UpdateBillingViewModel>();
                // The card view model is fully initialized before navigating, so the page opens
                // with its data loaded.
                await model.InitializeViewModel();

                return model;
            });
            await NavService.NavigateAsync<UpdateBillingPage, UpdateBillingViewModel>(model, true);
            IsBusy = false;
            _editClicked = false;
        }

        public ICommand EditBankReimbursementCommand
        {
            get
            {
                return new Command(async () => await EditBankReimbursementClick());
            }
        }
        private async Task EditBankReimbursementClick()
        {
            if (_editClicked)
                return;

            _editClicked = true;
            SetBusy(Strings.Loading);

            // Creates the page and binds it to a prepared view model on a background thread, then
            // navigates to that page instance.
            var page = await Task.Run(async () =>
            {
                var model = ServiceLocator.Current.GetInstance<UpdateBankDetailsViewModel>();
                // IsBilling false selects the reimbursement save path in
                // UpdateBankDetailsViewModel.
                model.IsBilling = false;
                model.Title = "Update Reimbursement";
                var page = ServiceLocator.Current.GetInstance<UpdateBankDetailsPage>();
                page.BindingContext = model;

                return page;
            });
            await NavService.NavigateAsync(page, true);
            IsBusy = false;
            _editClicked = false;
        }

        public ICommand EditBankPaymentCommand
        {
            get
            {
                return new Command(async () => await EditBankPaymentClick());
            }
        }
        private async Task EditBankPaymentClick()
        {
            if (_editClicked)
                return;

            _editClicked = true;
            SetBusy(Strings.Loading);
            var page = await Task.Run(async () =>
            {
                var model = ServiceLocator.Current.GetInstance<UpdateBankDetailsViewModel>();
                // IsBilling true selects the EFT billing save path in UpdateBankDetailsViewModel.
                model.IsBilling = true;
                model.Title = "Update Billing Method";
                var page = ServiceLocator.Current.GetInstance<UpdateBankDetailsPage>();
                page.BindingContext = model;

                return page;
            });
            await NavService.NavigateAsync(page, true);
            IsBusy = false;
            _editClicked = false;
        }

        public ICommand AddNewCardCommand
        {
            get
            {
                return new Command(async () => await AddNewCardClick());
            }
        }

        private async Task AddNewCardClick()
        {
            if (_editClicked)
                return;

            _editClicked = true;
            SetBusy(Strings.Loading);
            // Unlike EditCardClick, this navigates by page type without preparing a view model
            // first.
            await NavService.NavigateAsync<UpdateBillingPage>(true);
            IsBusy = false;
            _editClicked = false;
        }
        #endregion

        public string FormattedCardNumber
        {
            get
            {
                if (_formattedCardNumber == null)
                {
                    // PopulateFormattedNumber assigns through the setter, which stores the value
                    // and raises the change. If the chosen masked value is null, the field stays
                    // null and this runs again on the next read.
                    PopulateFormattedNumber();
                }
                return _formattedCardNumber;
            }
            set
            {
                if (_formattedCardNumber != value)
                {
                    _formattedCardNumber = value;
                    RaisePropertyChanged("FormattedCardNumber");
                }
            }
        }

        private void PopulateFormattedNumber()
        {
            // Payroll shows Strings.LoremIpsumShort and bank shows the masked routing number.
            // Every other payment type value falls through to the masked credit card number.
            if (_billingResponse.PaymentTypeValue == (int)PaymentTypes.Payroll)
                this.FormattedCardNumber = Strings.LoremIpsumShort;
            else if (_billingResponse.PaymentTypeValue == (int)PaymentTypes.Bank)
                this.FormattedCardNumber = _billingResponse.EftRoutingNumberMasked;
            else
                this.FormattedCardNumber = _billingResponse.CreditCardNumberMasked;
        }

        public string CardName
        {
            get
            {
                if (_cardName == null)
                {
                    // Uses the same three-way split on PaymentTypeValue as
                    // PopulateFormattedNumber: payroll, bank, and anything else treated as credit
                    // card.
                    if (_billingResponse.PaymentTypeValue == (int)PaymentTypes.Payroll)
                        this._cardName = "Payroll Deduct";
                    else if (_billingResponse.PaymentTypeValue == (int)PaymentTypes.Bank)
                        this._cardName = "Checking Account";
                    else
                        this._cardName = "Credit Card";
                }
                return _cardName;
            }
            set
            {
                if(_cardName != null)
                {
                    _cardName = value;
                    RaisePropertyChanged("CardName");
                }
            }
        }

        public string CardImage
        {
            get
            {
                return _cardImage;
            }
            set
            {
                if (_cardImage != value)
                {
                    _cardImage = value;
                    RaisePropertyChanged("CardImage");
                }
            }
        }

        public bool IsPaymentCard
        {
            get
            {
                // Recomputed from the response on every read, so a value stored by the setter is
                // replaced on the next get. Together with IsPaymentBank and IsPaymentPayroll,
                // exactly one of the three flags is true for any PaymentTypeValue.
                _isPaymentCard = (_billingResponse.PaymentTypeValue != (int)PaymentTypes.Payroll &&
                    _billingResponse.PaymentTypeValue != (int)PaymentTypes.Bank);
                return _isPaymentCard;
            }
            set
            {
                if (_isPaymentCard != value)
                {
                    _isPaymentCard = value;
                    RaisePropertyChanged("IsPaymentCard");
                }
            }
        }

        public bool IsPaymentBank
        {
            get
            {
                _isPaymentBank = (_billingResponse.PaymentTypeValue == (int)PaymentTypes.Bank);
                return _isPaymentBank;
            }
            set
            {
                if (IsPaymentBank != value)
                {
                    _isPaymentBank = value;
                    RaisePropertyChanged("IsPaymentBank");
                }
            }
        }

        public bool IsPaymentPayroll
        {
            get
            {
                _isPaymentPayroll = (_billingResponse.PaymentTypeValue == (int)PaymentTypes.Payroll);
                return _isPaymentPayroll;
            }
            set
            {
                if (_isPaymentPayroll != value)
                {
                    _isPaymentPayroll = value;
                    RaisePropertyChanged("IsPaymentPayroll");
                }
            }
        }

        public bool IsReimbursementCheck
        {
            get
            {
                // Mail maps to cheque reimbursement. A method that is neither Mail nor
                // DirectDeposit leaves both reimbursement flags false.
                _isReimbursementCheck = (_billingResponse.ReimbursementMethod == Constants.ReimbursementMethodOptions.Mail);
                return _isReimbursementCheck;
            }
            set
            {
                if (_isReimbursementCheck != value)
                {
                    _isReimbursementCheck = value;
                    RaisePropertyChanged("IsReimbursementCheck");
                }
            }
        }

        public bool IsReimbursementDirectDeposit
        {
            get
            {
                _isReimbursementDirectDeposit = 
                    (_billingResponse.ReimbursementMethod == Constants.ReimbursementMethodOptions.DirectDeposit);
                return _isReimbursementDirectDeposit;
            }
            set
            {
                if (_isReimbursementDirectDeposit != value)
                {
                    _isReimbursementDirectDeposit = value;
                    RaisePropertyChanged("IsReimbursementDirectDeposit");
                }
            }
        }

        /// <summary>
        /// Set as a side effect of reading PaymentScheduleDateString.
        /// </summary>
        public bool ShowNextPayment
        {
            get { return _showNextPayment; }
            set
            {
                if (_showNextPayment == value) return;
                _showNextPayment = value;
                RaisePropertyChanged("ShowNextPayment");
            }
        }

        public ICommand CallCommand
        {
            // Created once and cached. Whether it can execute depends on
            // _makeCallCommandCanExecute.
            get { return _callCommand ?? (_callCommand = new Command(HandleMakeCallCommand, MakeCallCommandCanExecute)); }
        }

        void HandleMakeCallCommand(object obj)
        {
            try
            {
                // A parameter that is not a string becomes null, and the URI is then just "tel:".
                var parameter = obj as string;
                // Opens the tel: URI, which hands the number to the platform's phone dialer.
                Device.OpenUri(new Uri($"tel:{parameter}"));
            }
            catch (Exception ex)
            {
                // Failures to open the dialer are logged and not rethrown, so the page stays
                // usable.
                _logger.LogError(ex, nameof(PaymentsViewModel), nameof(HandleMakeCallCommand));
            }
        }

        bool MakeCallCommandCanExecute(object arg)
        {
            return _makeCallCommandCanExecute;
        }
    }
}
