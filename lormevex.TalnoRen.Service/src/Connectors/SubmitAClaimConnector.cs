/*
 * Carries the claim-submission flow under the "SubmitAClaim" controller name. This covers
 * creating, loading, updating and deleting a session keyed by a Guid, uploading and removing files
 * and pages, editing invoice details, and creating claims from the session. Each method is a
 * single call to the inherited Post. Most action strings differ from the method name by a "CFR"
 * suffix, so the method name alone does not give the remote action. The void methods discard the
 * ApiResponse that the one-type-argument Post yields.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class SubmitAClaimConnector : ApiConnectionBase, ISubmitAClaimConnector
    {
        protected override string ControllerName => "SubmitAClaim";

        public SubmitAClaimConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }

        /// <summary>
        /// Posts to "GetPolicyDetailsByDateCFR" rather than to an action spelled like the method
        /// name.
        /// </summary>
        public SubmitAClaimPolicyDetailsResponse GetPolicyDetailsByDate(GetPolicyDetailsForDateRequest request)
        {
            return this.Post<SubmitAClaimPolicyDetailsResponse, GetPolicyDetailsForDateRequest>("GetPolicyDetailsByDateCFR", request);
        }

        /// <summary>
        /// ToList copies the deserialized IList into a new List; if Post returns null, ToList
        /// throws ArgumentNullException instead of returning null.
        /// </summary>
        public IList<Clinic> GetHospitalList(ClinicsByPetparentIDandZip request)
        {
            return Post<IList<Clinic>, ClinicsByPetparentIDandZip>("GetHospitalList", request).ToList();
        }

        public IList<Clinic> GetHospitalListByName(ClinicsByPetparentIDandName request)
        {
            return Post<IList<Clinic>, ClinicsByPetparentIDandName>("GetHospitalListByName", request).ToList();
        }

        public ApiResponse UploadFiles(SubmitAClaimUploadFilesRequest requestModel)
        {
            return this.Post<SubmitAClaimUploadFilesRequest>("UploadFilesCFR", requestModel);
        }

        public Document UploadFile(SubmitAClaimUploadSingleFileRequest request)
        {
            return this.Post<Document, SubmitAClaimUploadSingleFileRequest>("UploadFileCFR", request);
        }

        /// <summary>
        /// With no request argument, Post's single type argument is the result type, not the
        /// request type, and ToList turns that IList into the List this method returns.
        /// </summary>
        public List<string> GetValidFileTypes()
        {
            return Post<IList<string>>("GetValidFileTypes").ToList();
        }

        public SubmitAClaimSessionData GetSession(Guid sessionId)
        {
            return Post<SubmitAClaimSessionData, Guid>("GetSessionCFR", sessionId);
        }

        /// <summary>
        /// Posts to "CreateClaimsAndInvoice" with no suffix, while CreateClaimsAndCloseSession
        /// posts to a suffixed action; both send only the session Guid.
        /// </summary>
        public CreatedClaimResponse CreateClaimsAndInvoice(Guid sessionId)
        {
            return Post<CreatedClaimResponse, Guid>("CreateClaimsAndInvoice", sessionId);
        }

        public SubmitAClaimSessionData LoadSessionWithThumbnails(Guid sessionId)
        {
            return Post<SubmitAClaimSessionData, Guid>("LoadSessionWithThumbnailsCFR", sessionId);
        }

        public byte[] LoadPageImage(LoadPageImageRequest request)
        {
            return Post<byte[], LoadPageImageRequest>("LoadPageImageCFR", request);
        }

        /// <summary>
        /// The whole Page is the request body, and only an ApiResponse comes back.
        /// </summary>
        public ApiResponse UpdatePageMetadata(Page page)
        {
            return Post<Page>("UpdatePageMetadataCFR", page);
        }

        public SubmitAClaimSessionData CreateSession(CreateSacSessionRequest request)
        {
            return Post<SubmitAClaimSessionData, CreateSacSessionRequest>("CreateSessionCFR", request);
        }

        public ApiResponse UpdateSession(SubmitAClaimSessionData session)
        {
            return Post<SubmitAClaimSessionData>("UpdateSessionCFR", session);
        }

        public InvoiceDetails GetInvoiceDetails(Guid sessionId)
        {
            return Post<InvoiceDetails, Guid>("GetInvoiceDetailsCFR", sessionId);
        }

        public ApiResponse SaveInvoiceDetails(SaveInvoiceDetailsModel request)
        {
            return Post<SaveInvoiceDetailsModel>("SaveInvoiceDetailsCFR", request);
        }

        public Page GetPageByPageIndex(GetPageByPageIndexRequest request)
        {
            return Post<Page, GetPageByPageIndexRequest>("GetPageByPageIndexCFR", request);
        }

        /// <summary>
        /// Its action "GetPageByPageId" has no suffix, unlike the one used by GetPageByPageIndex.
        /// </summary>
        public Page GetPageByPageId(GetPageByPageIdRequest request)
        {
            return Post<Page, GetPageByPageIdRequest>("GetPageByPageId", request);
        }

        public Document LoadDocumentImages(LoadDocumentRequest request)
        {
            return Post<Document, LoadDocumentRequest>("LoadDocumentImagesCFR", request);
        }

        public ApiResponse DeleteFile(RemoveFileRequest request)
        {
            return Post<RemoveFileRequest>("DeleteFileCFR", request);
        }

        /// <summary>
        /// The ApiResponse from Post is dropped, so the caller learns nothing of the outcome from
        /// the return value.
        /// </summary>
        public void DeleteSession(Guid sessionId)
        {
            Post<Guid>("DeleteSessionCFR", sessionId);
        }

        public CreateClaimsAndCloseSessionResponse CreateClaimsAndCloseSession(Guid sessionId)
        {
            return Post<CreateClaimsAndCloseSessionResponse, Guid>("CreateClaimsAndCloseSessionCFR", sessionId);
        }

        public PagesbyDocumentTypeResponse GetPagesbyDocumentType(GetPagesByDocumentTypeRequest request)
        {
            return Post<PagesbyDocumentTypeResponse, GetPagesByDocumentTypeRequest>("GetPagesbyDocumentTypeCFR", request);
        }

        /// <summary>
        /// The result is read as a nullable Guid, so a null in the response comes back as null.
        /// </summary>
        public Guid? GetSessionIdByUsername(string username)
        {
            return Post<Guid?, string>("GetSessionIdByUsernameCFR", username);
        }

        /// <summary>
        /// Like DeleteSession and MarkSessionAsErrored, this ignores the ApiResponse of the
        /// one-type-argument Post.
        /// </summary>
        public void RemovePage(RemovePageRequest request)
        {
            Post<RemovePageRequest>("RemovePageCFR", request);
        }

        public void MarkSessionAsErrored(Guid sessionId)
        {
            Post<Guid>("MarkSessionAsErroredCFR", sessionId);
        }
    }
}
