/*
 * Loads the signed-in account's physical and billing addresses into bindable fields, lets the user
 * edit them, and submits the change. InitializeViewModel must run before the review command does:
 * it resolves the account manager, loads the state list and picks the State and BillingState items
 * from it. The editable setters make the review command re-query whether it can run. On review,
 * Validate checks the mailing fields, and the billing fields only when they differ from mailing.
 * It then builds a ChangeAddressModel and sends it through the account manager. The response
 * decides the next step: a confirmation page, an inline error, or a toast and going back.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using AutoMapper;
using CommonServiceLocator;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.MyAccount
{
    public class ChangeAddressViewModel : BaseViewModel
    {
        /// <summary>
        /// Not set in the constructor: InitializeViewModel resolves it from the service locator, so
        /// it is null until that method runs, and HandleButtonReviewCommand depends on it.
        /// </summary>
        AccountManager _accountManager;
        ISecuredStorage _securedStorage;
        private Service.Interfaces.ILogger _logger;
        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(ref _errorMessage, value); }
        }

        private string _mailingStreet;
        public string MailingStreet
        {
            get { return _mailingStreet; }
            set
            {
                _mailingStreet = value;
                RaisePropertyChanged(nameof(MailingStreet));
            }
        }

        private string _mailingCity;
        public string MailingCity
        {
            get { return _mailingCity; }
            set
            {
                _mailingCity = value;
                RaisePropertyChanged(nameof(MailingCity));
            }
        }
        private string _mailingState;
        public string MailingState
        {
            get { return _mailingState; }
            set
            {
                _mailingState = value;
                RaisePropertyChanged(nameof(MailingState));
            }
        }
        private string _mailingZip;
        public string MailingZip
        {
            get { return _mailingZip; }
            set
            {
                _mailingZip = value;
                RaisePropertyChanged(nameof(MailingZip));
            }
        }
        private string _mailingSuite;
        public string MailingSuite
        {
            get { return _mailingSuite; }
            set
            {
                _mailingSuite = value;
                RaisePropertyChanged(nameof(MailingSuite));
            }
        }

        /// <summary>
        /// Read-only display text of the current physical address, composed once in
        /// InitializeViewModel; editing StreetAddress, City and the other fields does not change
        /// it.
        /// </summary>
        private string _mailingAddress;
        public string MailingAddress
        {
            get { return _mailingAddress; }
            set
            {
                _mailingAddress = value;
                RaisePropertyChanged(nameof(MailingAddress));
            }
        }
        /// <summary>
        /// Loaded from the account manager in InitializeViewModel; State and BillingState are set
        /// to elements of this list found by matching Key against the stored state code.
        /// </summary>
        private List<DropDownItem> _statesList;
        public List<DropDownItem> StatesList
        {
            get { return _statesList; }
            set
            {
                _statesList = value;
                RaisePropertyChanged(nameof(StatesList));
            }
        }

        private string _streetAddress;
        /// <summary>
        /// Like the other editable address setters, this raises its own change and calls
        /// ChangeCanExecute on ReviewCommand so a bound button re-queries
        /// ButtonSaveCommandCanExecute; reading ReviewCommand here builds the command lazily if it
        /// does not exist yet.
        /// </summary>
        public string StreetAddress
        {
            get { return _streetAddress; }
            set
            {
                _streetAddress = value;
                RaisePropertyChanged(nameof(StreetAddress));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private string _apartmentName;
        public string ApartmentName
        {
            get { return _apartmentName; }
            set
            {
                _apartmentName = value;
                RaisePropertyChanged(nameof(ApartmentName));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private string _city;
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                RaisePropertyChanged(nameof(City));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private DropDownItem _state;
        /// <summary>
        /// Holds an element of StatesList; only its Key is sent as the state code when the change
        /// is submitted.
        /// </summary>
        public DropDownItem State
        {
            get { return _state; }
            set
            {
                _state = value;
                RaisePropertyChanged(nameof(State));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private string _zipCode;
        public string ZipCode
        {
            get { return _zipCode; }
            set
            {
                _zipCode = value;
                RaisePropertyChanged(nameof(ZipCode));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private string _billingStreetAddress;
        public string BillingStreetAddress
        {
            get { return _billingStreetAddress; }
            set
            {
                _billingStreetAddress = value;
                RaisePropertyChanged(nameof(BillingStreetAddress));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private string _billingApartmentName;
        public string BillingApartmentName
        {
            get { return _billingApartmentName; }
            set
            {
                _billingApartmentName = value;
                RaisePropertyChanged(nameof(BillingApartmentName));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private string _billingCity;
        public string BillingCity
        {
            get { return _billingCity; }
            set
            {
                _billingCity = value;
                RaisePropertyChanged(nameof(BillingCity));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private DropDownItem _billingState;
        public DropDownItem BillingState
        {
            get { return _billingState; }
            set
            {
                _billingState = value;
                RaisePropertyChanged(nameof(BillingState));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private string _billingZipCode;
        public string BillingZipCode
        {
            get { return _billingZipCode; }
            set
            {
                _billingZipCode = value;
                RaisePropertyChanged(nameof(BillingZipCode));
                ((Command)ReviewCommand).ChangeCanExecute();
            }
        }
        private bool _useAsBillingAddress;
        /// <summary>
        /// When true, Validate skips the four billing validations and HandleButtonReviewCommand
        /// copies the mailing values into every billing field of the request.
        /// </summary>
        public bool UseAsBillingAddress
        {
            get { return _useAsBillingAddress; }
            set { Set(ref _useAsBillingAddress, value); }
        }
        private bool _policyWithinRenewalPeriod;
        /// <summary>
        /// Set from the account manager in InitializeViewModel; when true, ErrorMessage is preset
        /// to the renewal-period notice.
        /// </summary>
        public bool PolicyWithinRenewalPeriod
        {
            get { return _policyWithinRenewalPeriod; }
            set { Set(ref _policyWithinRenewalPeriod, value); }
        }

        //Validations
        public ValidationObject<string> StreetAddressValidation { get; set; }
        public ValidationObject<string> CityValidation { get; set; }
        public ValidationObject<string> ZipValidation { get; set; }
        public ValidationObject<DropDownItem> StateValidation { get; set; }
        public ValidationObject<string> BillingStreetAddressValidation { get; set; }
        public ValidationObject<string> BillingCityValidation { get; set; }
        public ValidationObject<string> BillingZipValidation { get; set; }
        public ValidationObject<DropDownItem> BillingStateValidation { get; set; }
        /// <summary>
        /// Validation objects are built here so they exist before the view binds to them; the
        /// account manager is resolved later, in InitializeViewModel.
        /// </summary>
        public ChangeAddressViewModel(ISecuredStorage securedStorage, lormevex.TalnoRen.Service.Interfaces.ILogger logger)
        {
            _logger = logger;
            _securedStorage = securedStorage;
            CreateValidations();
        }
        public async Task InitializeViewModel()
        {
            _accountManager = ServiceLocator.Current.GetInstance<AccountManager>();
            // Temporary default; it is overwritten from AddressDetails.BillingAddressSame after
            // the fields are loaded.
            UseAsBillingAddress = true;
            PolicyWithinRenewalPeriod = _accountManager.PolicyWithinRenewalPeriod();

            if (PolicyWithinRenewalPeriod)
            {
                ErrorMessage = Strings.PolicyWithinRenewalPeriod;
            }

            var _petParentAddressInfo = _accountManager.AddressDetails.PhysicalAddress;
            var _petParentBillingAddressInfo = _accountManager.AddressDetails.BillingAddress;

            // Joins the street and suite with one space, or uses the street alone when the suite
            // is blank. For example, Street "12 Oak St", Suite "4B", City "Dale", State "TX", Zip
            // "75001" gives "12 Oak St 4B", then a new line, then "Dale, TX 75001".
            var address = _petParentAddressInfo.Street + (string.IsNullOrWhiteSpace(_petParentAddressInfo.Suite) ? "" : " " + _petParentAddressInfo.Suite);
            MailingAddress = string.Format(address + Environment.NewLine +
                _petParentAddressInfo.City + ", " +
                _petParentAddressInfo.State + " " +
                _petParentAddressInfo.Zip);
            // The state list must be loaded before the two loops below, because they pick State
            // and BillingState from it.
            StatesList = await _accountManager.GetStates();

            StreetAddress = _petParentAddressInfo.Street;
            // A null or whitespace suite becomes "" so the bound entry starts empty.
            ApartmentName = string.IsNullOrWhiteSpace(_petParentAddressInfo.Suite) ? "" : _petParentAddressInfo.Suite;
            City = _petParentAddressInfo.City;
            //set state value from physical address on initialization
            for (int i = 0; i < StatesList.Count; i++)
            {
                // Compares each item's Key with the stored state code. If several items match, the
                // last one wins. If none match, State keeps its earlier value, which is null on
                // first load.
                if (StatesList[i].Key == _petParentAddressInfo.State)
                {
                    State = StatesList[i];
                }
            }
            ZipCode = _petParentAddressInfo.Zip;

            // Replaces the temporary true set at the start with the stored flag, so the billing
            // section reflects the saved setting.
            UseAsBillingAddress = _accountManager.AddressDetails.BillingAddressSame;
            BillingStreetAddress = _petParentBillingAddressInfo.Street;
            BillingApartmentName = string.IsNullOrWhiteSpace(_petParentBillingAddressInfo.Suite) ? "" : _petParentBillingAddressInfo.Suite;
            BillingCity = _petParentBillingAddressInfo.City;
            //set state value from billing address on initialization
            for (int i = 0; i < StatesList.Count; i++)
            {
                if (StatesList[i].Key == _petParentBillingAddressInfo.State)
                {
                    BillingState = StatesList[i];
                }
            }

            // Writes the stored billing state code onto the Key of whatever item BillingState
            // references; when the loop matched, that item is an element of StatesList.
            BillingState.Key = _petParentBillingAddressInfo.State;
            BillingZipCode = _petParentBillingAddressInfo.Zip;
        }

        /// <summary>
        /// Gives each of the eight validation objects a single rule that rejects null, empty or
        /// blank input; the billing objects reuse the mailing messages.
        /// </summary>
        private void CreateValidations()
        {
            StreetAddressValidation = new ValidationObject<string>();
            CityValidation = new ValidationObject<string>();
            StateValidation = new ValidationObject<DropDownItem>();
            ZipValidation = new ValidationObject<string>();
            BillingStreetAddressValidation = new ValidationObject<string>();
            BillingCityValidation = new ValidationObject<string>();
            BillingStateValidation = new ValidationObject<DropDownItem>();
            BillingZipValidation = new ValidationObject<string>();

            StreetAddressValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your Street Address."
            });

            CityValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your City."
            });

            StateValidation.Rules.Add(new DropDownIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please select your State."
            });

            ZipValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your Zip Code."
            });

            BillingStreetAddressValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your Street Address."
            });

            BillingCityValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your City."
            });

            BillingStateValidation.Rules.Add(new DropDownIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please select your State."
            });

            BillingZipValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your Zip Code."
            });
        }

        /// <summary>
        /// Uses &amp;= rather than short-circuiting, so every validation object runs and records
        /// its own message even after an earlier one fails.
        /// </summary>
        private bool Validate()
        {
            bool validated = true;

            // This assignment replaces the initial true; from here on, any false result keeps the
            // overall result false.
            validated = StreetAddressValidation.Validate(StreetAddress);
            validated &= CityValidation.Validate(City);
            validated &= StateValidation.Validate(State);
            validated &= ZipValidation.Validate(ZipCode);

            // Billing fields are checked only when they are entered separately from the mailing
            // address.
            if (!UseAsBillingAddress)
            {
                validated &= BillingStreetAddressValidation.Validate(BillingStreetAddress);
                validated &= BillingCityValidation.Validate(BillingCity);
                validated &= BillingStateValidation.Validate(BillingState);
                validated &= BillingZipValidation.Validate(BillingZipCode);
            }

            return validated;
        }

        private ICommand reviewCommand;

        /// <summary>
        /// Created lazily on first access with HandleButtonReviewCommand as the action and
        /// ButtonSaveCommandCanExecute as the predicate; the editable setters rely on this getter
        /// when they call ChangeCanExecute.
        /// </summary>
        public ICommand ReviewCommand
        {
            get { return reviewCommand ?? (reviewCommand = new Command(HandleButtonReviewCommand, ButtonSaveCommandCanExecute)); }
        }

        /// <summary>
        /// Initialised to true and returned as-is by ButtonSaveCommandCanExecute.
        /// </summary>
        private bool _buttonSaveCommandCanExecute = true;
        /// <summary>
        /// Disables commands and shows a busy indicator, validates, submits, and routes on the
        /// response. If validation fails, nothing is sent and the field messages stay on the
        /// validation objects. The reset at the end runs on every path, including after an
        /// exception.
        /// </summary>
        private async void HandleButtonReviewCommand(object obj)
        {
            CanExecuteCommands = false;
            SetBusy("Updating...");
            try
            {
                if (Validate())
                {
                    // When UseAsBillingAddress is true, each billing field repeats its mailing
                    // counterpart; RatingZip always takes the mailing ZipCode.
                    var changeAddressModel = new ChangeAddressModel()
                    {
                        Street = StreetAddress,
                        Suite = ApartmentName,
                        City = City,
                        State = State.Key,
                        Zip = ZipCode,
                        PolicyId = _securedStorage.GetCurrentPolicyId(),
                        RatingZip = ZipCode,
                        BillingAddressSame = UseAsBillingAddress,
                        BillingStreet = (UseAsBillingAddress) ? StreetAddress : BillingStreetAddress,
                        BillingSuite = (UseAsBillingAddress) ? ApartmentName : BillingApartmentName,
                        BillingCity = (UseAsBillingAddress) ? City : BillingCity,
                        BillingState = (UseAsBillingAddress) ? State.Key : BillingState.Key,
                        BillingZip = (UseAsBillingAddress) ? ZipCode : BillingZipCode
                    };

                    // Clears any earlier message, such as the renewal-period notice, before the
                    // request is made.
                    ErrorMessage = null;

                    var response = await Task.Run(async () => await _accountManager.ChangeAddress(changeAddressModel));
                    if (response != null)
                    {
                        // The service asks for confirmation, so the response is mapped to the
                        // review page's view model and that page is opened instead of going back.
                        if (response.NeedsConfirmation)
                        {
                            var model = Mapper.Map<ChangeAddressResponse, AddressReviewViewModel>(response);

                            await NavService.NavigateAsync<AddressReviewPage, AddressReviewViewModel>(model);
                        }
                        else if (response.ValidationErrors != null && response.ValidationErrors.Count > 0)
                        {
                            // Each pass overwrites errors, so only the last entry is shown; with
                            // entries "Bad zip" and "Bad city", ErrorMessage becomes "Bad city".
                            string errors = string.Empty;
                            foreach (var e in response.ValidationErrors)
                            {
                                errors = e;
                            }

                            ErrorMessage = errors;
                            IsBusy = false;
                            CanExecuteCommands = true;
                        }
                        else
                        {
                            IsBusy = false;
                            CanExecuteCommands = true;

                            // Success without confirmation: a short toast is shown, then this page
                            // is popped.
                            UserDialogs.Toast(Strings.AddressUpdated, Constants.ShortToastSeconds);
                            await NavService.GoBack();
                        }
                    }
                    else
                    {
                        // A null response is treated as a generic failure and the user stays on
                        // the page.
                        ErrorMessage = Strings.DefaultError;
                        IsBusy = false;
                        CanExecuteCommands = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from validation, mapping, the request or navigation ends here; the
                // user sees the default message and the exception is logged with class and method
                // names.
                ErrorMessage = Strings.DefaultError;
                _logger.LogError(e, nameof(ChangeAddressViewModel), nameof(HandleButtonReviewCommand));
            }

            CanExecuteCommands = true;
            IsBusy = false;
        }

        /// <summary>
        /// Called by the command whenever ChangeCanExecute is raised.
        /// </summary>
        private bool ButtonSaveCommandCanExecute(object arg)
        {
            return _buttonSaveCommandCanExecute;
        }
    }
}
