/*
 * Lets the user review their mailing address and either keep billing the same as it or enter a
 * separate billing address, then sends the change. InitializeViewModel loads the state list and
 * the account's address details through AccountManager, and SetAddress formats both addresses for
 * display from the manager's AddressDetails. The review command reads those same details again to
 * build the request, validating the typed billing fields only when SameAsMailingAddress is off. On
 * success it shows a toast and navigates back; on a failed or unconfirmed response it shows a
 * generic error and stays on the page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Payments
{
    public class UpdateBillingAddressViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared by InitializeViewModel, SetAddress, the SameAsMailingAddress setter and the
        /// review handler, which all read its AddressDetails; each of those reads assumes the
        /// details have already been loaded.
        /// </summary>
        private AccountManager _accountManager;

        #region Members

        private readonly ISecuredStorage _securedStorage;
        private string _errorMessage;
        private DropDownItem _state;
        private List<DropDownItem> _statesList;
        private string _mailingAddress;
        private string _billingAddress;
        private string _streetAddress;
        private string _apartmentName;
        private string _city;
        private string _zipCode;
        private bool _sameAsMailingAddress;
        private bool _isCurrentAddressVisible;
        private ICommand reviewCommand;

        #endregion Members

        #region Constructors

        public UpdateBillingAddressViewModel(AccountManager accountManager, ISecuredStorage securedStorage)
        {
            _accountManager = accountManager;
            _securedStorage = securedStorage;
            // The validation objects are built here so they are non-null before any binding or
            // Validate call.
            CreateValidations();
        }

        #endregion Constructors

        #region Init

        public async Task InitializeViewModel()
        {
            StatesList = await _accountManager.GetStates();
            // The returned value is not kept; SetAddress reads AddressDetails from the manager
            // afterwards, so this call has to complete first.
            await _accountManager.GetAddressDetailsResponse();
            SetAddress();
        }

        /// <summary>
        /// A refresh repeats the full initialization, reloading the states and both addresses.
        /// </summary>
        protected async override Task RefreshViewModel()
        {
            await InitializeViewModel();
        }

        void SetAddress()
        {
            var physicalAddress = _accountManager.AddressDetails.PhysicalAddress;
            // The suite is appended after a single space only when it has visible text, so a blank
            // suite adds nothing.
            var mailingAddress = physicalAddress.Street + (string.IsNullOrWhiteSpace(physicalAddress.Suite) ? "" : " " + physicalAddress.Suite);
            // The result has two lines: the street plus the optional suite, then "City, State
            // Zip"; for example street S, suite A, city C, state T and zip Z give "S A", a line
            // break, then "C, T Z".
            MailingAddress = string.Format(mailingAddress + Environment.NewLine + physicalAddress.City + ", " + physicalAddress.State + " " + physicalAddress.Zip);

            var billingAddress = _accountManager.AddressDetails.BillingAddress;
            var address = billingAddress.Street + (string.IsNullOrWhiteSpace(billingAddress.Suite) ? "" : " " + billingAddress.Suite);
            BillingAddress = string.Format(address + Environment.NewLine + billingAddress.City + ", " + billingAddress.State + " " + billingAddress.Zip);

            // Assigning this also runs the setter's visibility logic, which reads AddressDetails
            // again.
            SameAsMailingAddress = _accountManager.AddressDetails.BillingAddressSame;
        }

        #endregion Init

        #region Commands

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

        public DropDownItem State
        {
            get
            {
                return _state;
            }
            set
            {
                Set(ref _state, value);
            }
        }

        public List<DropDownItem> StatesList
        {
            get
            {
                return _statesList;
            }
            set
            {
                Set(ref _statesList, value);
            }
        }

        public string MailingAddress
        {
            get
            {
                return _mailingAddress;
            }
            set
            {
                Set(ref _mailingAddress, value);
            }
        }

        public string BillingAddress
        {
            get
            {
                return _billingAddress;
            }
            set
            {
                Set(ref _billingAddress, value);
            }
        }

        public ValidationObject<string> StreetAddressValidation
        {
            get;
            set;
        }

        public ValidationObject<string> CityValidation
        {
            get;
            set;
        }

        public ValidationObject<string> ZipValidation
        {
            get;
            set;
        }

        public ValidationObject<DropDownItem> StateValidation
        {
            get;
            set;
        }

        public string StreetAddress
        {
            get
            {
                return _streetAddress;
            }
            set
            {
                Set(ref _streetAddress, value);
            }
        }

        public string ApartmentName
        {
            get
            {
                return _apartmentName;
            }
            set
            {
                Set(ref _apartmentName, value);
            }
        }

        public string City
        {
            get
            {
                return _city;
            }
            set
            {
                Set(ref _city, value);
            }
        }

        public string ZipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                Set(ref _zipCode, value);
            }
        }

        public bool SameAsMailingAddress
        {
            get
            {
                return _sameAsMailingAddress;
            }
            set
            {
                Set(ref _sameAsMailingAddress, value);
                // Visibility comes from the stored BillingAddressSame flag in AddressDetails, not
                // from the value just assigned: a stored true hides the current-address section
                // and a stored false shows it.
                if (_accountManager.AddressDetails.BillingAddressSame)
                    IsCurrentAddressVisible = false;
                else
                    IsCurrentAddressVisible = true;
            }
        }

        public bool IsCurrentAddressVisible
        {
            get
            {
                return _isCurrentAddressVisible;
            }
            set
            {
                Set(ref _isCurrentAddressVisible, value);
            }
        }
        #endregion Properties

        public ICommand ReviewCommand
        {
            get
            {
                if (reviewCommand == null)
                    reviewCommand = new Command(HandleButtonReviewCommand);
                return reviewCommand;
            }
        }

        async void HandleButtonReviewCommand(object obj)
        {
            // Commands are disabled and the busy indicator is shown before validation, so every
            // early return below has to undo both.
            CanExecuteCommands = false;
            SetBusy("Saving...");
            ErrorMessage = null;
            // When billing matches the mailing address, the typed billing fields are not checked
            // at all.
            if (!SameAsMailingAddress)
            {
                if (!Validate())
                {
                    IsBusy = false;
                    CanExecuteCommands = true;
                    return;
                }
            }
            var changeAddressModel = new ChangeAddressModel();
            if (SameAsMailingAddress)
            {
                // Billing matches mailing, so only the physical address, policy id, rating zip and
                // the flag are sent; no billing fields are filled.
                changeAddressModel = new ChangeAddressModel
                {
                    Street = _accountManager.AddressDetails.PhysicalAddress.Street,
                    Suite = _accountManager.AddressDetails.PhysicalAddress.Suite,
                    City = _accountManager.AddressDetails.PhysicalAddress.City,
                    State = _accountManager.AddressDetails.PhysicalAddress.State,
                    Zip = _accountManager.AddressDetails.PhysicalAddress.Zip,
                    PolicyId = _securedStorage.GetCurrentPolicyId(),
                    BillingAddressSame = SameAsMailingAddress,
                    RatingZip = _accountManager.AddressDetails.RatingZipCode
                };
            }
            else
            {
                // The physical address is sent unchanged together with the typed billing fields;
                // State.Key is reached here only after StateValidation has passed.
                changeAddressModel = new ChangeAddressModel
                {
                    Street = _accountManager.AddressDetails.PhysicalAddress.Street,
                    Suite = _accountManager.AddressDetails.PhysicalAddress.Suite,
                    City = _accountManager.AddressDetails.PhysicalAddress.City,
                    State = _accountManager.AddressDetails.PhysicalAddress.State,
                    Zip = _accountManager.AddressDetails.PhysicalAddress.Zip,
                    PolicyId = _securedStorage.GetCurrentPolicyId(),
                    RatingZip = _accountManager.AddressDetails.RatingZipCode,
                    BillingAddressSame = SameAsMailingAddress,
                    BillingStreet = StreetAddress,
                    BillingSuite = ApartmentName,
                    BillingCity = City,
                    BillingState = State.Key,
                    BillingZip = ZipCode
                };
            }
            // The manager call runs on a worker thread, and its result is awaited back in this
            // method.
            var res = await Task.Run(async () =>
            {
                return await _accountManager.ChangeAddress(changeAddressModel);
            });
            // A missing response, a response that needs confirmation or one with any validation
            // error all end the same way: a generic message, controls re-enabled and no
            // navigation.
            if (res == null || res.NeedsConfirmation || (res.ValidationErrors != null && res.ValidationErrors.Count > 0))
            {
                ErrorMessage = Strings.DefaultError;
                IsBusy = false;
                CanExecuteCommands = true;
                return;
            }
            UserDialogs.Toast(Strings.BillingAddressUpdated, Constants.ShortToastSeconds);
            // Navigation back completes before the busy and command flags are reset.
            await NavService.GoBack();
            IsBusy = false;
            CanExecuteCommands = true;
        }

        #endregion Commands

        #region Validation

        /// <summary>
        /// Each of the four validations holds one rule that rejects empty or whitespace input with
        /// its own message.
        /// </summary>
        void CreateValidations()
        {
            StreetAddressValidation = new ValidationObject<string>();
            CityValidation = new ValidationObject<string>();
            StateValidation = new ValidationObject<DropDownItem>();
            ZipValidation = new ValidationObject<string>();

            StreetAddressValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule() { ValidationMessage = "Please enter your Street Address." });
            CityValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule() { ValidationMessage = "Please enter your City." });
            StateValidation.Rules.Add(new DropDownIsNotNullOrWhitespaceRule() { ValidationMessage = "Please select your State." });
            ZipValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule() { ValidationMessage = "Please enter your Zip Code." });
        }

        bool Validate()
        {
            var valid = true;
            // Each Validate call sits on the left of the &&, so all four fields are checked and
            // report their messages even after an earlier one fails; a blank city and a blank zip
            // are both flagged at once, and the result is false.
            valid = StreetAddressValidation.Validate(StreetAddress);
            valid = CityValidation.Validate(City) && valid;
            valid = StateValidation.Validate(State) && valid;
            valid = ZipValidation.Validate(ZipCode) && valid;

            return valid;
        }
        #endregion Validation
    }
}
