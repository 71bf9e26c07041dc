/*
 * Declares the asynchronous steps a client walks through to change coverage. Most calls take no
 * session id, so the current session must be held by the implementation. It loads or creates and
 * validates the session and handles pet information and coverage choices. Then come summary,
 * finalize, purchase and success data. Changes can be cancelled per pet index or for the whole
 * session.
 */
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Service.Interfaces
{
    public interface IChangeCoverageManager
    {
        Task<ChangeCoverageLoadOrCreateSessionResponse> LoadOrCreateSession();
        Task<ValidateChangeCoverageSessionResponse> ValidateSession();
        Task<GetChangeCoveragePetInformationResponse> GetPetInformationPageDetails(GetChangeCoveragePetInformationRequest request);
        Task<List<string>> SavePetInformationDetails(SaveChangeCoveragePetInformationRequest request);
        Task<SelectAPolicyCoverageDetailsResponse> GetSelectAPolicyDetails(GetSelectAPolicyCoverageDetailsRequest request);
        Task SavePetCoverage(PetCoverageData data, int petIndex);
        Task<GetChangeCoverageSummaryDataResponse> GetSummaryData();
        Task<GetFinalizeDataResponse> GetFinalizeData();
        Task<ConvertToPolicyAndPurchaseResponse> PurchasePolicy();
        Task SetNewPolicyId(Guid policyId);
        Task<GetSuccessDataResponse> GetSuccessData();
        Task<GetChangeCoverageSummaryDataResponse> CancelPetChanges(int petIndex);
        Task CancelSession();
        Task SetUSeRenewalEndorsement(bool useRenewal);
    }
}
