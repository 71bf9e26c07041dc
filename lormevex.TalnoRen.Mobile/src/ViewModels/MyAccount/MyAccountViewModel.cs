/*
 * Backs the account screen: it loads profile, account and address details through AccountManager,
 * exposes them as bindable properties, formats the two addresses, and maps the EditCommand's
 * string parameter to a navigation target. InitializeViewModel resolves the managers from the
 * service locator and fills every property; the name properties read ProfileDetails, so they
 * depend on it having run. It ends by caching a validity flag with a medium expiry, and
 * RefreshViewModel reruns initialization only when that flag reads false. The call command opens a
 * tel: URI built from its parameter.
 */
using Acr.UserDialogs;
using AutoMapper;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Home;
using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Mobile.Pages.MyAccount;
using lormevex.TalnoRen.Mobile.Pages.Payments;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using BraraRa.Models.DTO;
namespace lormevex.TalnoRen.Mobile.ViewModels.MyAccount
{
    /// <seealso cref="lormevex.TalnoRen.Mobile.ViewModels.BaseViewModel" />
    public class MyAccountViewModel : BaseViewModel
    {
        #region Private Fields

        private ISecuredStorage _securedStorage;

        private AccountManager _accountManager;
        /// <summary>
        /// Set while EditClick is handling a tap, so a second tap during navigation is ignored.
        /// </summary>
        private bool _editClicked;
        private PolicyManager _policyManager;
        /// <summary>
        /// Starts true and is only recomputed when AdditionalPolicyHolderName is read.
        /// </summary>
        private bool _isPolicyHoldersVisible = true;
        private bool _makeCallCommandCanExecute = true;
        private ILogger _logger;
        private ICacheRepository _cache;


        #endregion

        #region Initialization
        /// <summary>
        /// Initializes a new instance of the <see cref="MyAccountViewModel"/> class.
        /// </summary>
        /// <param name="securedStorage">The secured storage.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="cache">The cache.</param>
        
        public MyAccountViewModel(ISecuredStorage securedStorage, ILogger logger, ICacheRepository cache)
        {
            _logger = logger;
            _securedStorage = securedStorage;
           _cache = cache;
        }

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <returns></returns>
        public async Task InitializeViewModel()
        {
            _accountManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<AccountManager>();
            _policyManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<PolicyManager>();
            // True only for two or more policy entries.
            HasMultiplePolicies = _policyManager.PolicyIdandNumbers.Count > 1;
            // Settings are shown only when the username from GetUsernameFingerprint equals the
            // current username.
            ShowSettings = _securedStorage.GetUsernameFingerprint() == _securedStorage.GetUsername();
            // Each response is fetched before its value is copied; the ProfileDetails and
            // AccountDetails setters ignore null, so a null result keeps the previous value.
            await _accountManager.GetProfileDetailsResponse();
            await _accountManager.GetAccountDetailsResponse();
            ProfileDetails = _accountManager.ProfileDetails;
            AccountDetails = _accountManager.AccountDetails;
            // Address details must be loaded before SetAddress reads AddressDetails.
            await _accountManager.GetAddressDetailsResponse();
            this.SetAddress();
            this.PolicyCanceled = this._securedStorage.GetPolicyCanceled();
            // The flag expires at now plus MediumCacheSeconds; after that RefreshViewModel
            // triggers a full reload.
            await _cache.InsertItem(Constants.MyAccountDataValid, true, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
        }

        protected override async Task RefreshViewModel()
        {
            // Any false reading of the flag reloads everything through InitializeViewModel.
            if (!await _cache.GetItem<bool>(Constants.MyAccountDataValid))
            {
                await InitializeViewModel();
            }
        }

        /// <summary>
        /// Handles the edit command.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void HandleEditCommand(object obj)
        {

        }
        private bool _policyCanceled;
        public bool PolicyCanceled
        {
            get
            {
                return _policyCanceled;
            }
            set
            {
                Set(() => PolicyCanceled, ref _policyCanceled, value);
            }
        }

        private void SetAddress()
        {
            // Builds two-line addresses; for example, Street "12 Oak St", Suite "Apt 4", City
            // "Ames", State "IA" and Zip "50010" give "12 Oak St Apt 4", a newline, then "Ames, IA
            // 50010". A blank suite adds no trailing space.
            var physicalAddress = _accountManager.AddressDetails.PhysicalAddress;
            var mailingAddressOne = physicalAddress.Street + (string.IsNullOrWhiteSpace(physicalAddress.Suite) ? "" : " " + physicalAddress.Suite);
            MailingAddress =  string.Format(mailingAddressOne + Environment.NewLine + physicalAddress.City
                + ", " + physicalAddress.State + " " + physicalAddress.Zip);
            var billingAddress = _accountManager.AddressDetails.BillingAddress;
            var billingAddressOne = billingAddress.Street + (string.IsNullOrWhiteSpace(billingAddress.Suite) ? "" : " " + billingAddress.Suite);
            BillingAddress =  string.Format(billingAddressOne + Environment.NewLine + billingAddress.City
                + ", " + billingAddress.State + " " + billingAddress.Zip);
        }

        private String _mailingAddress;
        public String MailingAddress
        {
            get { return _mailingAddress; }
            // Raises PropertyChanged on every set, even when the value is unchanged.
            set { _mailingAddress = value; RaisePropertyChanged(nameof(MailingAddress)); }
        }

        private bool _showSettings;
        public bool ShowSettings
        {
            get
            {
                return _showSettings;
            }
            set
            {
                Set(() => ShowSettings, ref _showSettings, value);
            }
        }

        private bool _hasMultiplePolicies;
        public bool HasMultiplePolicies
        {
            get
            {
                return _hasMultiplePolicies;
            }
            set
            {
                Set(() => HasMultiplePolicies, ref _hasMultiplePolicies, value);
            }
        }

        private String _billingAddress;
        public String BillingAddress
        {
            get { return _billingAddress; }
            set { _billingAddress = value; RaisePropertyChanged(nameof(BillingAddress)); }
        }

   
        public string AdditionalPolicyHolderName
        {
            get
            {
                // When both second-insured names are empty the result is " ", which is whitespace,
                // so the section is hidden; reading this getter is what updates
                // IsPolicyHoldersVisible.
                var name = string.Format("{0} {1}", this.ProfileDetails.SecondInsuredFirstName, this.ProfileDetails.SecondInsuredLastName);
                IsPolicyHoldersVisible = !string.IsNullOrWhiteSpace(name);
                return name;
            }
        }


        public string Name
        {
            get
            {
                return string.Format("{0} {1}", this.ProfileDetails.FirstName, this.ProfileDetails.LastName);
            }
        }

        public string Email
        {
            get
            {
                // Email comes from secured storage rather than from AccountDetails; the
                // AccountDetails setter raises Email so that bindings read it again after a load.
                return _securedStorage.GetUsername();
            }
        }

        private ProfileDataResponse _profileDetails;
        public ProfileDataResponse ProfileDetails
        {
            get
            {
                return _profileDetails;
            }
            set
            {
                // Null is ignored, so a failed fetch cannot blank out details that are already
                // shown.
                if (value != null)
                {
                    _profileDetails = value;
                    RaisePropertyChanged(nameof(ProfileDetails));
                }
            }
        }

        private AccountDetails _accountDetails;
        public AccountDetails AccountDetails
        {
            get
            {
                return _accountDetails;
            }
            set
            {
                if (value != null)
                {
                    _accountDetails = value;
                    RaisePropertyChanged(nameof(AccountDetails));
                    RaisePropertyChanged(nameof(Email));
                }
            }
        }

        private ICommand _editCommand;
        public bool IsPolicyHoldersVisible
        {
            get { return _isPolicyHoldersVisible; }
            set { _isPolicyHoldersVisible = value; RaisePropertyChanged(nameof(IsPolicyHoldersVisible)); }
        }

        public ICommand EditCommand
        {
            get
            {
                if (_editCommand == null)
                {
                    _editCommand = new Command(EditClick);
                }
                return _editCommand;
            }
        }
        /// <summary>
        /// The string parameter picks the action; a value that matches no case does nothing apart
        /// from clearing the guard.
        /// </summary>
        private async void EditClick(object obj)
        {
           if(_editClicked)
            {
                return;
            }
            _editClicked = true;
            switch (obj.ToString())
            {
                case "Phone":
                    var phoneModel = Mapper.Map<string, ChangeNameViewModel>("Phone");
                    await NavService.NavigateAsync<ChangeNamePage, ChangeNameViewModel>(phoneModel);
                    break;
                case "Username":
                    var nameModel = Mapper.Map<string, ChangeNameViewModel>("Username");
                    await NavService.NavigateAsync<ChangeNamePage, ChangeNameViewModel>(nameModel);
                    break;

                case "CHOOSE POLICY":
                    // Stores a default pair whose key is Guid.Empty, the same value
                    // ForceNewPasswordViewModel treats as no policy chosen, then clears the
                    // navigation stack and goes to the policy page.
                    _securedStorage.SaveCurrentPolicyPair(new KeyValuePair<Guid, string>());
                    await NavService.UnstackAllGoBack(CommonServiceLocator.ServiceLocator.Current.GetInstance<PolicyPage>());
                    break;
                case "SIGN OUT":
                    // Stored account details are removed and session tracking is ended before the
                    // stack is cleared to the login page.
                    _securedStorage.RemoveAccountDetails();
                    Services.SessionService.Instance.EndTrackSession();
                    await NavService.UnstackAllGoBack(CommonServiceLocator.ServiceLocator.Current.GetInstance<LoginPage>());
                    break;
                case "Password":
                    await NavService.NavigateAsync<ChangePasswordPage>();
                    break;
                case "Mailing Address":
                    {

                        // The detail view model is resolved and initialized on a background thread
                        // before navigating, with commands disabled while this happens; the
                        // Billing Address and SETTINGS cases follow the same steps.
                        CanExecuteCommands = false;
                        var model = await Task.Run(async () =>
                         {
                             ChangeAddressViewModel model = CommonServiceLocator.ServiceLocator.Current.GetInstance<ChangeAddressViewModel>();
                             await model.InitializeViewModel();
                             return model;
                         });
                        await NavService.NavigateAsync<ChangeAddressPage, ChangeAddressViewModel>(model);
                        CanExecuteCommands = true;
                    }
                    break;
                case "Billing Address":
                    {
                        CanExecuteCommands = false;
                        var model = await Task.Run(async () =>
                         {
                             UpdateBillingAddressViewModel model = CommonServiceLocator.ServiceLocator.Current.GetInstance<UpdateBillingAddressViewModel>();
                             await model.InitializeViewModel();
                             return model;
                         });
                        await NavService.NavigateAsync<UpdateBillingAddressPage, UpdateBillingAddressViewModel>(model);
                        CanExecuteCommands = true;
                    }
                    break;
                case "SETTINGS":
                    {
                        CanExecuteCommands = false;
                        var model = await Task.Run(async () =>
                        {
                            SettingsViewModel model = CommonServiceLocator.ServiceLocator.Current.GetInstance<SettingsViewModel>();
                            await model.InitializeViewModel();
                            return model;
                        });
                        await NavService.NavigateAsync<SettingsPage, SettingsViewModel>(model);
                        CanExecuteCommands = true;
                    }
                    break;
            }
            _editClicked = false;
        }

        private ICommand _callCommand;
        public ICommand CallCommand
        {
            get
            {
                if (_callCommand == null)
                {
                    _callCommand = new Command(HandleMakeCallCommand, MakeCallCommandCanExecute);
                }
                return _callCommand;
            }
        }
        private void HandleMakeCallCommand(object obj)
        {
            try
            {
                // The parameter is taken as the phone number; a non-string or null parameter
                // produces just "tel:".
                var uri = obj as string;
                Device.OpenUri(new Uri("tel:" + uri));
            }
            catch (Exception ex)
            {
                // Failures from building the URI or opening it are logged only; the user sees no
                // alert.
                _logger.LogError(ex, "MyAccountViewModel", "HandleMakeCallCommand");
            }
        }

        private bool MakeCallCommandCanExecute(object arg)
        {
            return _makeCallCommandCanExecute;
        }
        #endregion
    }
}
