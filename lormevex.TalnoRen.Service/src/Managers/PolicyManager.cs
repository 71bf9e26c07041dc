/*
 * Serves policy-level data for the signed-in user, with every value going through one pattern:
 * read a fixed cache key, call a connector only on a miss, and store the result for
 * MediumCacheSeconds. Each property getter runs its fetch method on every read and then returns
 * the backing field, which holds the last value a fetch wrote. PolicyIdandNumbers blocks until its
 * fetch finishes. PolicyInfo, AddressInfo and HideWellness start async void methods and return
 * their field without waiting. The HideWellness setter writes only the cache entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BraraRa.Models.DTO;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;

namespace lormevex.TalnoRen.Service.Managers
{
    public class PolicyManager : BaseManager
    {
        ISecuredStorage _securedStorage;
        IPortalBaseConnector _portalbaseconnector;
        private IAddressChangeConnector _addressChangeConnector;
        private readonly ICacheRepository _cacheRepository;

        /// <summary>
        /// Keyed by policy id, in the form GetPolicyIdByUsername returns; only
        /// GetPolicyIdAndNumbers writes it.
        /// </summary>
        IDictionary<Guid, string> _policyIdandNumbers;

        private readonly IPolicyConnector _policyConnector;

        private bool _hideWellness;
        List<PolicyInfoDto> _policyInfo;
        AddressDto _addressInfo;


        public PolicyManager(ISecuredStorage securedStorage, IPortalBaseConnector portalbaseconnector, IAddressChangeConnector addressChangeConnector, ICacheRepository cacheRepository, IPolicyConnector policyConnector)
        {
            _portalbaseconnector = portalbaseconnector;
            _securedStorage = securedStorage;
            _addressChangeConnector = addressChangeConnector;
            _cacheRepository = cacheRepository;
            _policyConnector = policyConnector;
        }

        public override void ResetManager()
        {
        }

        /// <summary>
        /// Each read waits for the refresh, so it returns the map for the signed-in user.
        /// </summary>
        public IDictionary<Guid, string> PolicyIdandNumbers
        {
            get
            {
                // Task.Run moves the async fetch onto the thread pool, and Wait blocks the reader
                // until it finishes. The field is therefore written before it is returned.
                Task.Run(GetPolicyIdAndNumbers).Wait();
                return _policyIdandNumbers;
            }
        }

        public async Task GetPolicyIdAndNumbers()
        {
            var response = await _cacheRepository.GetItem<IDictionary<Guid, string>>(Domain.Models.Constants.GetPolicyIdAndNumbers);
            if (response == null)
            {
                var username = _securedStorage.GetUsername();
                response = _portalbaseconnector.GetPolicyIdByUsername(username);
                await _cacheRepository.InsertItem(Domain.Models.Constants.GetPolicyIdAndNumbers, response,
                    DateTimeOffset.Now.AddSeconds(Domain.Models.Constants.MediumCacheSeconds));
            }

            _policyIdandNumbers = response;
        }

        public async void GetPolicyInfo()
        {
            var response = await _cacheRepository.GetItem<List<PolicyInfoDto>>(Domain.Models.Constants.GetPolicyInfo);
            if (response == null)
            {
                // Policy info is looked up by username, while the address and wellness lookups
                // below use the current policy id.
                response = _portalbaseconnector.GetPolicyInfoByUsername(_securedStorage.GetUsername());
                await _cacheRepository.InsertItem(Domain.Models.Constants.GetPolicyInfo, response,
                    DateTimeOffset.Now.AddSeconds(Domain.Models.Constants.MediumCacheSeconds));
            }

            _policyInfo = response;
        }

        public async void GetAddressInfo()
        {
            var response = await _cacheRepository.GetItem<AddressDto>(Domain.Models.Constants.GetAddressInfo);
            if (response == null)
            {
                var policyId = _securedStorage.GetCurrentPolicyId();
                var addresspetparentdto = _addressChangeConnector.GetAddressPetParentDto(policyId);
                // Only the billing address from the parent DTO is kept and cached.
                response = addresspetparentdto.BillingAddress;
                await _cacheRepository.InsertItem(Domain.Models.Constants.GetAddressInfo, response,
                    DateTimeOffset.Now.AddSeconds(Domain.Models.Constants.MediumCacheSeconds));
            }

            _addressInfo = response;
        }

        public async void GetHideWellness()
        {
            // Read as bool? so that a missing entry (null) can be told apart from a cached false.
            var hideWellness = await _cacheRepository.GetItem<bool?>(Domain.Models.Constants.GetHideWellness);
            if (hideWellness == null)
            {
                var policyId = _securedStorage.GetCurrentPolicyId();
                hideWellness = _policyConnector.CheckShouldHideWellness(policyId);
                await _cacheRepository.InsertItem(Domain.Models.Constants.GetHideWellness, hideWellness,
                    DateTimeOffset.Now.AddSeconds(Domain.Models.Constants.MediumCacheSeconds));
            }

            _hideWellness = hideWellness.Value;
        }

        public bool HideWellness
        {
            get
            {
                GetHideWellness();
                return _hideWellness;
            }
            set
            {

                // The setter does not write _hideWellness. The new value reaches the field through
                // the cache, when a later getter read runs GetHideWellness and finds the entry.
                _cacheRepository.InsertItem(Domain.Models.Constants.GetHideWellness, value,
                    DateTimeOffset.Now.AddSeconds(Domain.Models.Constants.MediumCacheSeconds));
            }
        }

        public List<PolicyInfoDto> PolicyInfo
        {
            get
            {
                GetPolicyInfo();
                return _policyInfo;
            }
            private set
            {
                _policyInfo = value;
            }
        }

        public AddressDto AddressInfo
        {
            get
            {
                GetAddressInfo();
                return _addressInfo;
            }
        }
    }
}
