/*
 * Talks to the portal's ChangeCoverage controller, whose calls revolve around a server-side
 * session identified by a Guid. CreateSession and GetSessionIdByPolicyId return that id, and calls
 * such as GetSession, GetFinalizeData, GetSuccessData, GetSessionData and DeleteSession take it
 * back. Every call posts through the inherited Post as a JSON body to ChangeCoverage/<endpoint>,
 * and the endpoint string does not always equal the method's name. Methods with results use the
 * typed overload. The void methods use the untyped overload and discard the returned envelope,
 * relying on the exception thrown when Success is false.
 */
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class ChangeCoverageConnector : ApiConnectionBase, IChangeCoverageConnector
    {
        protected override string ControllerName
        {
            get { return "ChangeCoverage"; }
        }

        public ChangeCoverageConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }

        public ChangeCoverageSessionDto GetSession(Guid sessionId)
        {
            return Post<ChangeCoverageSessionDto, Guid>("GetSession", sessionId);
        }

        /// <summary>
        /// Returns nothing; because the untyped overload does not map ExceptionEnum codes, only
        /// HTTP failures and Success=false surface as exceptions.
        /// </summary>
        public void SavePetCoverage(SavePetCoverageRequest request)
        {
            Post<SavePetCoverageRequest>("SavePetCoverage", request);
        }

        public ChangeCoverageSessionDto GetSessionByPolicyId(Guid policyId)
        {
            // Posts the policy Guid to the GetSessionByPolicyNumber endpoint; the endpoint string,
            // not the method name, has to match the server route.
            return Post<ChangeCoverageSessionDto, Guid>("GetSessionByPolicyNumber", policyId);
        }

        public Guid GetSessionIdByPolicyId(Guid policyId)
        {
            return Post<Guid, Guid>("GetSessionIdByPolicyId", policyId);
        }
        /// <summary>
        /// Targets the GetChangePolicySummaryData endpoint rather than one named after the method.
        /// </summary>
        public GetChangeCoverageSummaryDataResponse GetChangeCoverageSummaryData(GetChangeCoverageSummaryDataRequest request)
        {
            return Post<GetChangeCoverageSummaryDataResponse, GetChangeCoverageSummaryDataRequest>("GetChangePolicySummaryData", request);
        }

        public SelectAPolicyCoverageDetailsResponse GetSelectAPolicyCoverageDetails(GetSelectAPolicyCoverageDetailsRequest request)
        {
            return Post<SelectAPolicyCoverageDetailsResponse, GetSelectAPolicyCoverageDetailsRequest>("GetSelectAPolicyCoverageDetails", request);
        }

        public PetParentData ProcessQuote(ProcessQuoteRequest request)
        {
            return Post<PetParentData, ProcessQuoteRequest>("ProcessQuote", request);
        }

        public Guid CreateSession(CreateChangeCoverageSessionRequest request)
        {
            return Post<Guid, CreateChangeCoverageSessionRequest>("CreateSession", request);
        }

        public void DeleteSession(Guid sessionId)
        {
            // Two arguments are passed, so this binds to the untyped Post with TPostData as Guid,
            // not to the parameterless Post<TReturn>(method); the session id goes out as the body.
            Post<Guid>("DeleteSession", sessionId);
        }

        public GetChangeCoveragePetInformationResponse GetPetInformationPageDetails(GetChangeCoveragePetInformationRequest request)
        {
            return Post<GetChangeCoveragePetInformationResponse, GetChangeCoveragePetInformationRequest>("GetPetInformationPageDetails", request);
        }

        /// <summary>
        /// The list is whatever the server puts in Data; a failed save throws instead of returning
        /// a list.
        /// </summary>
        public List<string> SavePetInformationDetails(SaveChangeCoveragePetInformationRequest request)
        {
            return Post<List<string>, SaveChangeCoveragePetInformationRequest>("SavePetInformationDetails", request);
        }

        /// <summary>
        /// Returns the same summary response type as GetChangeCoverageSummaryData.
        /// </summary>
        public GetChangeCoverageSummaryDataResponse CancelPetChanges(CancelPetChangesRequest request)
        {
            return Post<GetChangeCoverageSummaryDataResponse, CancelPetChangesRequest>("CancelPetChanges", request);
        }

        public GetFinalizeDataResponse GetFinalizeData(Guid sessionId)
        {
            return Post<GetFinalizeDataResponse, Guid>("GetFinalizeData", sessionId);
        }

        public GetSuccessDataResponse GetSuccessData(Guid sessionId)
        {
            return Post<GetSuccessDataResponse, Guid>("GetSuccessData", sessionId);
        }

        public ConvertToPolicyAndPurchaseResponse ConvertToPolicyAndPurchase(ConvertToPolicyAndPurchaseRequest request)
        {
            return Post<ConvertToPolicyAndPurchaseResponse, ConvertToPolicyAndPurchaseRequest>("ConvertToPolicyAndPurchase", request);
        }

        public SessionDataResponse GetSessionData(Guid sessionId)
        {
            return Post<SessionDataResponse, Guid>("GetSessionData", sessionId);
        }
        
        /// <summary>
        /// Get the policy status for display on the Change Coverage screens
        /// </summary>
        public GetPolicyStatusResponse GetPolicyStatus(Guid policyId)
        {
            return Post<GetPolicyStatusResponse, Guid>("GetPolicyStatus", policyId);
        }

        /// <summary>
        /// Like SavePetCoverage, this discards the envelope, so success is signalled only by
        /// returning without an exception.
        /// </summary>
        public void SetSessionToUseRenewalPolicy(SetSessionToUseRenewalPolicyRequest request)
        {
            Post<SetSessionToUseRenewalPolicyRequest>("SetSessionToUseRenewalPolicy", request);
        }
        
        public ValidateChangeCoverageSessionResponse ValidateSession(ChangeCoverageValidateSessionRequest request)
        {
            return Post<ValidateChangeCoverageSessionResponse, ChangeCoverageValidateSessionRequest>("ValidateSession", request);
        }
    }
}
