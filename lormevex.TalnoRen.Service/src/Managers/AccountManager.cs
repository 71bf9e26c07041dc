/*
 * Loads and caches account, profile and address data for the user name and current policy id held
 * in secured storage, and applies changes to user name, password, phone number and address. Each
 * Get*Response method reads through the cache repository, calls a connector only on a miss, and
 * caches the result for MediumCacheSeconds. It then copies the result into a property whose setter
 * ignores null. Each change method calls a connector synchronously and, on success, invalidates
 * the affected cache keys and reloads through the matching Get method. Address changes take two
 * steps: ChangeAddress keeps the model, and ConfirmAddressChange later sends that same model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading.Tasks;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using BraraRa.Models;
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Models;
using Microsoft.AppCenter.Crashes;
using RestSharp;
using Xamarin.Essentials;

namespace lormevex.TalnoRen.Service.Managers
{
    public class AccountManager : BaseManager
    {
        private ISecuredStorage _securedStorage;
        private IAccountConnector _accountConnector;
        private IProfileConnector _profileConnector;
        private IAddressChangeConnector _addressChangeConnector;
        private readonly ICacheRepository _cacheRepository;
        private readonly ILogger _logger;
        private IChangeCoverageConnector _changeCoverageConnector;

        /// <summary>
        /// In-memory copies filled by the Get*Response methods and by ChangeAddress. Because the
        /// property setters skip null, they keep their last value until ResetManager clears them.
        /// </summary>
        private AddressPetParentDto _addressDetails;
        private ProfileDataResponse _profileDetails;
        private AccountDetails _accountDetails;
        private ChangeAddressModel _changeAddressModel;

        public AccountManager(IAccountConnector accountConnector,
            IProfileConnector profileConnector,
            IAddressChangeConnector addressChangeConnector,
            ISecuredStorage securedStorage, 
            ICacheRepository cacheRepository,
            ILogger logger,
            IChangeCoverageConnector changeCoverageConnector)
        {
            _accountConnector = accountConnector;
            _profileConnector = profileConnector;
            _addressChangeConnector = addressChangeConnector;
            _securedStorage = securedStorage;
            this._cacheRepository = cacheRepository;
            this._logger = logger;
            this._changeCoverageConnector = changeCoverageConnector;
        }

        public async Task GetAddressDetailsResponse()
        {
            // The key does not include the policy id, so this entry has to be invalidated when the
            // current policy changes, as SetNewPolicyId in ChangeCoverageManager does by clearing
            // all items.
            var addressDetails = await _cacheRepository.GetItem<AddressPetParentDto>(Constants.GetAddressDetailsCache);
            
            if (addressDetails == null)
            {
                addressDetails = _addressChangeConnector.GetAddressPetParentDto(_securedStorage.GetCurrentPolicyId());
                await this._cacheRepository.InsertItem(Constants.GetAddressDetailsCache, addressDetails,
                    DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }

            // If the connector returned null, the setter ignores it and AddressDetails keeps its
            // previous value.
            AddressDetails = addressDetails;
        }

        public async Task GetAccountDetailsResponse(string userName = null)
        {
            // With no argument, the name comes from secured storage. The cache key is the constant
            // followed by the user name, so each user name gets its own entry.
            if (userName == null) userName = _securedStorage.GetUsername();
            var accountDetails = await _cacheRepository.GetItem<AccountDetails>(Constants.GetAccountDetailsCache + userName);

            if (accountDetails == null)
            {
                accountDetails = _accountConnector.Get(userName);
                await this._cacheRepository.InsertItem(Constants.GetAccountDetailsCache + userName, accountDetails,
                    DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }

            AccountDetails = accountDetails;
        }

        public async Task GetProfileDetailsResponse()
        {
            var profileDetails = await _cacheRepository.GetItem<ProfileDataResponse>(Constants.GetProfileDetailsCache);
            if (profileDetails == null)
            {
                profileDetails = _profileConnector.GetProfileData(_securedStorage.GetCurrentPolicyId());
                await this._cacheRepository.InsertItem(Constants.GetProfileDetailsCache, profileDetails,
                    DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }
            ProfileDetails = profileDetails;
        }

        /// <summary>
        /// The setter discards null, so once a value is set it can only be cleared through
        /// ResetManager, which writes the backing field directly.
        /// </summary>
        public AddressPetParentDto AddressDetails
        {
            get => _addressDetails;
            set
            {
                if (value != null)
                {
                    _addressDetails = value;
                }
            }
        }

        public ProfileDataResponse ProfileDetails
        {
            get => _profileDetails;
            set
            {
                if (value != null)
                {
                    _profileDetails = value;
                }
            }
        }

        public AccountDetails AccountDetails
        {
            get => _accountDetails;
            set
            {
                if (value != null)
                {
                    _accountDetails = value;
                }
            }
        }

        /// <summary>
        /// Holds the model from the last ChangeAddress call for ConfirmAddressChange to send.
        /// ResetManager does not clear it and the setter skips null, so it stays until another
        /// non-null model replaces it.
        /// </summary>
        public ChangeAddressModel ChangeAddressModel
        {
            get => _changeAddressModel;
            set
            {
                if (value != null)
                {
                    _changeAddressModel = value;
                }
            }
        }

        #region Data

        /// <summary>
        /// Clears the backing fields directly, bypassing the null-skipping setters. Cache
        /// repository entries are left in place, so a following Get*Response call may restore the
        /// same data from cache.
        /// </summary>
        public override void ResetManager()
        {
            _accountDetails = null;
            _profileDetails = null;
            _addressDetails = null;
        }

        public async Task<OperationResult> ChangeUserName(string newUsername)
        {
            OperationResult response = _accountConnector.ChangeUsername(new ChangeUsernameModel
            {
                Username = _securedStorage.GetUsername(),
                NewUsername = newUsername
            });

            if (response.Success)
            {
                // These checks read GetUsername before SaveAccount is called with the new name, so
                // they compare against the name the account had when the change was requested. The
                // fingerprint name is moved only when fingerprint login is on and it matches that
                // name.
                if (_securedStorage.GetUseFingerprint() && _securedStorage.GetUsername() == _securedStorage.GetUsernameFingerprint())
                {
                    _securedStorage.SetUsernameFingerprint(newUsername);
                }

                // A remembered name is replaced only if one is stored, so an empty remembered name
                // stays empty.
                if (!string.IsNullOrWhiteSpace(_securedStorage.GetRememberedUsername()))
                {
                    _securedStorage.SetRememberedUsername(newUsername);
                }

                // The stored password is reused and paired with the new user name.
                _securedStorage.SaveAccount(newUsername, _securedStorage.GetPassword());

                await _cacheRepository.InvalidateItem(Constants.GetAccountDetailsCache);
                await _cacheRepository.InvalidateItem(Constants.MyAccountDataValid);
                // Called with no argument, so the reload looks up the user name from secured
                // storage after SaveAccount has run.
                await GetAccountDetailsResponse();
            }

            return response;
        }

        public async Task ChangePassword(string newPassword, string currentPassword = null)
        {
            // A non-empty string from the connector signals success. A null or empty result leaves
            // stored credentials and caches unchanged, and nothing is returned to the caller
            // either way. currentPassword is passed through as given, including null when omitted.
            var passwordChanged = _accountConnector.ChangePassword(new ChangePasswordModel
            {
                CurrentPassword = currentPassword,
                FromResetPassword = false,
                Password = newPassword,
                PasswordConfirm = newPassword,
                Username = _securedStorage.GetUsername()
            });

            if (!string.IsNullOrEmpty(passwordChanged))
            {
                // Only the password changes in secured storage; the user name is rewritten with
                // its current value.
                _securedStorage.SaveAccount(_securedStorage.GetUsername(), newPassword);

                await _cacheRepository.InvalidateItem(Constants.GetAccountDetailsCache);
                await _cacheRepository.InvalidateItem(Constants.MyAccountDataValid);
                await GetAccountDetailsResponse();
            }
        }

        public async Task<bool> ChangePhoneNumber(string newPhoneNumber)
        {
            var response = _profileConnector.ChangePhoneNumber(new ChangePhoneNumberModel
            {
                PhoneNumber = newPhoneNumber,
                PolicyId = _securedStorage.GetCurrentPolicyId()
            });

            // A false result leaves every cache entry as it is and is passed back to the caller
            // unchanged.
            if (response)
            {
                await _cacheRepository.InvalidateItem(Constants.GetProfileDetailsCache);
                await _cacheRepository.InvalidateItem(Constants.MyAccountDataValid);
                await GetProfileDetailsResponse();
            }
            return response;
        }

        public async Task<ChangeAddressResponse> ChangeAddress(ChangeAddressModel changeAddressModel)
        {
            ChangeAddressResponse response = null;

            // The model is kept before the call so that ConfirmAddressChange can resend it if the
            // server asks for confirmation.
            ChangeAddressModel = changeAddressModel;
            try
            {
                response = _addressChangeConnector.ChangeAddress(changeAddressModel);

                // Caches are cleared only when the change went through directly: no confirmation
                // is needed and ValidationErrors is null or empty. In that case every cached entry
                // is dropped, not only the address keys.
                if (!response.NeedsConfirmation)
                {
                    if (response.ValidationErrors == null || response.ValidationErrors.Count < 1)
                    {
                        await _cacheRepository.InvalidateAllItems();

                        await GetAddressDetailsResponse();
                    }
                }

                return response;
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null response, is logged. The method then
                // returns null, or the response if it was set before the throw.
                _logger.LogError(ex, "AccountManager", "ChangeAddress");
            }

            return response;
        }

        public async Task<bool> ConfirmAddressChange()
        {
            bool IsSuccess = false;
            try
            {
                // Sends the model stored by ChangeAddress; if none was ever stored, the field's
                // default of null is sent. Unlike ChangeAddress, only three keys are invalidated
                // on success.
                IsSuccess = _addressChangeConnector.ConfirmAddressChange(ChangeAddressModel);

                if (IsSuccess == true)
                {
                    await _cacheRepository.InvalidateItem(Constants.GetAddressDetailsCache);
                    await _cacheRepository.InvalidateItem(Constants.MyAccountDataValid);
                    await _cacheRepository.InvalidateItem(Constants.PaymentsDataValid);

                    await GetAddressDetailsResponse();
                }
            }
            catch (Exception ex)
            {
                // A thrown exception is logged and reported to the caller as false.
                _logger.LogError(ex, "AccountManager", "ChangeAddress");
            }

            return IsSuccess;
        }

        public async Task<List<DropDownItem>> GetStates()
        {
            // The states list is cached as a dictionary under a key without the policy id. Each
            // key/value pair becomes one DropDownItem, in the dictionary's enumeration order.
            var states = await this._cacheRepository.GetItem<Dictionary<string, string>>(Constants.GetStatesCache);
            if (states == null)
            {
                states = _addressChangeConnector.GetStatesList(_securedStorage.GetCurrentPolicyId());
                await this._cacheRepository.InsertItem(Constants.GetStatesCache, states, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }

            return states.Select(o => new DropDownItem { Key = o.Key, Value = o.Value }).ToList();
        }

        /// <summary>
        /// Asks the server for the current policy's state each time, with no caching. Only
        /// TooCloseToRenewal counts as within the renewal period.
        /// </summary>
        public bool PolicyWithinRenewalPeriod()
        {
            bool retVal = false;
            var policyId = _securedStorage.GetCurrentPolicyId();
            // The status is fetched for whichever policy id secured storage holds at call time.
            var result = _changeCoverageConnector.GetPolicyStatus(policyId);

            if(result.PolicyState == BraraRa.Models.ChangeCoverage.Enums.PolicyState.TooCloseToRenewal)
            {
                retVal = true;
            }
            return retVal;
        }
        #endregion

    }
}
