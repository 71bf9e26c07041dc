/*
 * Drives a change-of-coverage session on the server for the current policy. The session id is kept
 * in the cache repository under "ChangeCoverageSessionId" for 60 minutes. GetSessionId reads it
 * from there and, when it is missing or Guid.Empty, asks the connector for the policy's session.
 * Every public method other than ResetManager starts by resolving the id this way.
 * LoadOrCreateSession creates a session on the server when none is found, while CancelSession and
 * SetNewPolicyId clear the whole cache.
 */
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.ChangeCoverage.Enums;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Service.Managers
{
    public class ChangeCoverageManager : BaseManager, IChangeCoverageManager
    {
        private readonly IChangeCoverageConnector _changeCoverageConnector;
        private readonly ISecuredStorage _securedStorage;
        private readonly ICacheRepository _cacheRepository;

        public ChangeCoverageManager(IChangeCoverageConnector changeCoverageConnector, 
            ISecuredStorage securedStorage,
            ICacheRepository cacheRepository)
        {
            _changeCoverageConnector = changeCoverageConnector;
            _securedStorage = securedStorage;
            _cacheRepository = cacheRepository;
        }

        /// <summary>
        /// Stores Guid.Empty instead of removing the entry. GetSessionId treats an empty id like a
        /// missing one and asks the server again.
        /// </summary>
        public override void ResetManager()
        {
            SetSessionId(Guid.Empty);
        }

        /// <summary>
        /// The id is read before InvalidateAllItems wipes the cache, then written back so it
        /// survives the clear. It comes from the cache if still present, otherwise from a lookup by
        /// the newly set policy id.
        /// </summary>
        public async Task SetNewPolicyId(Guid policyId)
        {
            _securedStorage.SetCurrentPolicyId(policyId);
            var sessionId = await GetSessionId();
            await _cacheRepository.InvalidateAllItems();
            SetSessionId(sessionId.Value);
        }

        public async Task<GetSuccessDataResponse> GetSuccessData()
        {
            // A session must already exist: if neither the cache nor the server yields an id,
            // sessionId.Value throws InvalidOperationException. The same holds for every method
            // here that reads .Value.
            var sessionId = await GetSessionId();
            return _changeCoverageConnector.GetSuccessData(sessionId.Value);
        }

        public async Task<ConvertToPolicyAndPurchaseResponse> PurchasePolicy()
        {
            var sessionId = await GetSessionId();
            // The conversion is recorded as coming from MEMBER_PORTAL and attributed to the
            // current user name.
            return _changeCoverageConnector.ConvertToPolicyAndPurchase(new ConvertToPolicyAndPurchaseRequest
            {
                SessionId = sessionId.Value,
                ConversionSource = PolicyConversionSource.MEMBER_PORTAL,
                ConvertedBy = _securedStorage.GetUsername()
            });
        }

        public async Task<ChangeCoverageLoadOrCreateSessionResponse> LoadOrCreateSession()
        {
            var response = new ChangeCoverageLoadOrCreateSessionResponse();
            var sessionId = await GetSessionId();

            // A null or empty id means no session was found, so one is created and FirstEntry is
            // set for the caller.
            if (!sessionId.HasValue || sessionId.Value == Guid.Empty)
            {
                sessionId = CreateSession();
                response.FirstEntry = true;
            }

            // Validation here skips the current-policy check, which ValidateSession performs by
            // passing true.
            response.ValidateResponse = _changeCoverageConnector.ValidateSession(new ChangeCoverageValidateSessionRequest
            {
                SessionId = sessionId.Value,
                ValidateCurrentPolicyId = false
            });

            return response;
        }

        public async Task<ValidateChangeCoverageSessionResponse> ValidateSession()
        {
            var sessionId = await GetSessionId();
            
            return _changeCoverageConnector.ValidateSession(new ChangeCoverageValidateSessionRequest
            {
                SessionId = sessionId.Value,
                ValidateCurrentPolicyId = true
            });
        }

        public async Task<GetChangeCoveragePetInformationResponse> GetPetInformationPageDetails(GetChangeCoveragePetInformationRequest request)
        {
            var sessionId = await GetSessionId();
            // The caller's request object is modified in place: its SessionId is overwritten with
            // the resolved id before forwarding.
            request.SessionId = sessionId.Value;
            return _changeCoverageConnector.GetPetInformationPageDetails(request);
        }

        public async Task<SelectAPolicyCoverageDetailsResponse> GetSelectAPolicyDetails(GetSelectAPolicyCoverageDetailsRequest request)
        {
            var sessionId = await GetSessionId();
            // As above, request.SessionId is overwritten on the caller's object.
            request.SessionId = sessionId.Value;
            return _changeCoverageConnector.GetSelectAPolicyCoverageDetails(request);
        }

        public async Task<List<string>> SavePetInformationDetails(SaveChangeCoveragePetInformationRequest request)
        {
            var sessionId = await GetSessionId();
            // As above, request.SessionId is overwritten on the caller's object.
            request.SessionId = sessionId.Value;
            return _changeCoverageConnector.SavePetInformationDetails(request);
        }

        public async Task SavePetCoverage(PetCoverageData data, int petIndex)
        {
            var sessionId = await GetSessionId();
            // The edit is attributed to the current user name through ModifiedBy, and nothing from
            // the connector is returned.
            _changeCoverageConnector.SavePetCoverage(new SavePetCoverageRequest
            {
                SessionId = sessionId.Value,
                PetIndex = petIndex,
                ModifiedBy = _securedStorage.GetUsername(),
                PetCoverage = data
            });
        }

        public async Task<GetChangeCoverageSummaryDataResponse> GetSummaryData()
        {
            var sessionId = await GetSessionId();
            // The summary is requested with the current user name alongside the session id.
            var request = new GetChangeCoverageSummaryDataRequest
            {
                SessionId = sessionId.Value,
                UserName = _securedStorage.GetUsername()
            };
            
            return _changeCoverageConnector.GetChangeCoverageSummaryData(request);

        }

        public async Task<GetFinalizeDataResponse> GetFinalizeData()
        {
            var sessionId = await GetSessionId();
            return _changeCoverageConnector.GetFinalizeData(sessionId.Value);
        }

        public async Task<GetChangeCoverageSummaryDataResponse> CancelPetChanges(int petIndex)
        {
            var userName = _securedStorage.GetUsername();
            var sessionId = await GetSessionId();            
            
            // The current user name fills both ModifiedBy and Username.
            return _changeCoverageConnector.CancelPetChanges(new CancelPetChangesRequest
            {
                SessionId = sessionId.Value,
                PetIndex = petIndex,
                ModifiedBy = userName,
                Username = userName
            });
        }

        public async Task SetUSeRenewalEndorsement(bool useRenewal)
        {
            var sessionId = await GetSessionId();
            // Both ids are sent: the resolved session id and the policy id that secured storage
            // holds at call time.
            _changeCoverageConnector.SetSessionToUseRenewalPolicy(new SetSessionToUseRenewalPolicyRequest
            {
                SessionId = sessionId.Value,
                PolicyId = _securedStorage.GetCurrentPolicyId(),
                UseRenewal = useRenewal
            });
        }

        /// <summary>
        /// Sessions in the Converted, Unverified or Initiated state are left on the server. Only
        /// other states are deleted.
        /// </summary>
        public async Task CancelSession()
        {
            var sessionId = await GetSessionId();

            // With no session id, nothing is deleted and the cache is kept.
            if (sessionId.HasValue)
            {
                var sessionDataResponse = _changeCoverageConnector.GetSessionData(sessionId.Value);

                if (sessionDataResponse.SessionState != SessionState.Converted &&
                    sessionDataResponse.SessionState != SessionState.Unverified &&
                    sessionDataResponse.SessionState != SessionState.Initiated)
                {
                    _changeCoverageConnector.DeleteSession(sessionId.Value);
                }

                // The cache is cleared whether or not the session was deleted, which also removes
                // the cached session id.
                await _cacheRepository.InvalidateAllItems();
            }

        }

        /// <summary>
        /// Creates a session for the current policy as the current user and caches its id. Later
        /// GetSessionId calls then find it without a server lookup until the 60-minute entry
        /// expires.
        /// </summary>
        private Guid CreateSession()
        {
            var sessionId = _changeCoverageConnector.CreateSession(new CreateChangeCoverageSessionRequest
            {
                CreatedBy = _securedStorage.GetUsername(),
                PolicyId = _securedStorage.GetCurrentPolicyId()
            });

            SetSessionId(sessionId);
            return sessionId;
        }

        private async Task<Guid?> GetSessionId()
        {
            Guid? sessionId = null;

            // Cache first: a hit with a non-empty id avoids the server call entirely.
            sessionId = await _cacheRepository.GetItem<Guid?>("ChangeCoverageSessionId");

            if (!sessionId.HasValue || sessionId.Value == Guid.Empty)
            {
                sessionId = _changeCoverageConnector.GetSessionIdByPolicyId(_securedStorage.GetCurrentPolicyId());
                // The id is cached only when the server returns one.
                if (sessionId.HasValue)
                {
                    SetSessionId(sessionId.Value);
                }
            }

            return sessionId;
        }
        /// <summary>
        /// Declared async void, so callers cannot await the insert, and it may finish after they
        /// return. Every entry expires 60 minutes after it is written, including the empty id
        /// stored by ResetManager.
        /// </summary>
        private async void SetSessionId(Guid sessionId)
        {
            await _cacheRepository.InsertItem("ChangeCoverageSessionId", sessionId, DateTimeOffset.Now.AddMinutes(60));
        }
    }
}
