/*
 * Reads the billing page for the current policy through the cache repository and saves
 * reimbursement, credit card and EFT details. GetBillingResponse returns the cached response when
 * present. Otherwise it builds a BillingModel from the current policy id, calls the connector and
 * caches the result for MediumCacheSeconds. Each save method returns the connector's bool. Only
 * when that bool is true does it invalidate the billing response and PaymentsDataValid entries, so
 * the next GetBillingResponse call fetches fresh data.
 */
using System.Threading.Tasks;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Models;

namespace lormevex.TalnoRen.Service.Managers
{
    public class BillingManager : BaseManager
    {
        private IBillingConnector _billingConnector;
        private ISecuredStorage _securedStorage;
        private readonly ICacheRepository _cacheRepository;

        public BillingManager(IBillingConnector billingConnector,
            ISecuredStorage securedStorage,
            ICacheRepository cacheRepository)
        {
            _billingConnector = billingConnector;
            _securedStorage = securedStorage;
            this._cacheRepository = cacheRepository;
        }

        public async Task<BillingResponse> GetBillingResponse()
        {
            var billingResponse = await _cacheRepository.GetItem<BillingResponse>(Constants.GetBillingResponse);

            // A missing or expired entry triggers the connector call, and whatever the connector
            // returns is cached.
            if (billingResponse == null)
            {
                var billingModel = new BillingModel
                {
                    PolicyId = _securedStorage.GetCurrentPolicyId()
                };
                
                billingResponse = _billingConnector.GetBillingPageInfo(billingModel);

                await _cacheRepository.InsertItem(Constants.GetBillingResponse, billingResponse,
                    System.DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }

            return billingResponse;
        }

        public async Task<bool> SaveReimbursementInformation(ReimbursementModel model)
        {
            // The model is sent as given; unlike GetBillingResponse, no policy id is filled in
            // here.
            var response = _billingConnector.SaveReimbursementInformation(model);
            if (response)
            {
                await _cacheRepository.InvalidateItem(Constants.GetBillingResponse);
                await _cacheRepository.InvalidateItem(Constants.PaymentsDataValid);
            }
            return response;
        }

        public async Task<bool> SaveCreditCardInformation(CreditCardModel model)
        {
            var response = _billingConnector.SaveCreditCardInformation(model);
            if (response)
            {
                await _cacheRepository.InvalidateItem(Constants.GetBillingResponse);
                await _cacheRepository.InvalidateItem(Constants.PaymentsDataValid);
            }
            return response;
        }

        public async Task<bool> SaveEftInformation(EFTModel model)
        {
            var response = _billingConnector.SaveEftInformation(model);
            if (response)
            {
                await _cacheRepository.InvalidateItem(Constants.GetBillingResponse);
                await _cacheRepository.InvalidateItem(Constants.PaymentsDataValid);
            }
            return response;
        }

        /// <summary>
        /// No in-memory state is held here; billing data lives only in the cache repository, so
        /// there is nothing to reset.
        /// </summary>
        public override void ResetManager()
        {
        }
    }
}
