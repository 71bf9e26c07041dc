/*
 * Declares the server calls behind a change-coverage session, which is identified by a session
 * Guid and tied to a policy. A session is created from a request and read by session id or by
 * policy id. It is updated through pet coverage and pet information saves, then validated, and
 * finally either converted to a policy and purchased or deleted. Finalize and success data are
 * read by session id alone.
 */
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IChangeCoverageConnector
    {
        ChangeCoverageSessionDto GetSession(Guid sessionId);
        ChangeCoverageSessionDto GetSessionByPolicyId(Guid policyId);
        /// <summary>
        /// Returns only the session Guid, whereas GetSessionByPolicyId returns the whole session
        /// DTO for the same policy id.
        /// </summary>
        Guid GetSessionIdByPolicyId(Guid policyId);
        GetChangeCoverageSummaryDataResponse GetChangeCoverageSummaryData(GetChangeCoverageSummaryDataRequest request);
        SelectAPolicyCoverageDetailsResponse GetSelectAPolicyCoverageDetails(GetSelectAPolicyCoverageDetailsRequest request);
        PetParentData ProcessQuote(ProcessQuoteRequest request);
        Guid CreateSession(CreateChangeCoverageSessionRequest request);
        void DeleteSession(Guid sessionId);
        void SavePetCoverage(SavePetCoverageRequest request);
        GetChangeCoveragePetInformationResponse GetPetInformationPageDetails(GetChangeCoveragePetInformationRequest request);
        /// <summary>
        /// Returns a list of strings instead of a response object or status.
        /// </summary>
        List<string> SavePetInformationDetails(SaveChangeCoveragePetInformationRequest request);
        GetChangeCoverageSummaryDataResponse CancelPetChanges(CancelPetChangesRequest request);
        GetFinalizeDataResponse GetFinalizeData(Guid sessionId);
        GetSuccessDataResponse GetSuccessData(Guid sessionId);
        ConvertToPolicyAndPurchaseResponse ConvertToPolicyAndPurchase(ConvertToPolicyAndPurchaseRequest request);
        SessionDataResponse GetSessionData(Guid sessionId);
        GetPolicyStatusResponse GetPolicyStatus(Guid policyId);
        void SetSessionToUseRenewalPolicy(SetSessionToUseRenewalPolicyRequest request);
        ValidateChangeCoverageSessionResponse ValidateSession(ChangeCoverageValidateSessionRequest request);
    }
}
