/*
 * Declares the server calls behind a claim-submission session identified by a Guid. A session is
 * created, found by username, loaded with or without thumbnails and updated. It ends by being
 * turned into claims, deleted, or marked as errored. Documents, pages and invoice details belong
 * to the session. Uploads come in a multi-file and a single-file form, and page images come back
 * as raw bytes.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface ISubmitAClaimConnector
    {
        SubmitAClaimPolicyDetailsResponse GetPolicyDetailsByDate(GetPolicyDetailsForDateRequest request);
        IList<Clinic> GetHospitalList(ClinicsByPetparentIDandZip request);
        IList<Clinic> GetHospitalListByName(ClinicsByPetparentIDandName request);
        ApiResponse UploadFiles(SubmitAClaimUploadFilesRequest requestModel);
        Document UploadFile(SubmitAClaimUploadSingleFileRequest request);
        List<string> GetValidFileTypes();
        SubmitAClaimSessionData GetSession(Guid sessionId);
        CreatedClaimResponse CreateClaimsAndInvoice(Guid sessionId);
        SubmitAClaimSessionData LoadSessionWithThumbnails(Guid sessionId);
        byte[] LoadPageImage(LoadPageImageRequest request);
        ApiResponse UpdatePageMetadata(Page page);
        SubmitAClaimSessionData CreateSession(CreateSacSessionRequest request);
        ApiResponse UpdateSession(SubmitAClaimSessionData session);
        InvoiceDetails GetInvoiceDetails(Guid sessionId);
        ApiResponse SaveInvoiceDetails(SaveInvoiceDetailsModel request);
        /// <summary>
        /// Pages can be fetched either by index or by id, each through its own request type.
        /// </summary>
        Page GetPageByPageIndex(GetPageByPageIndexRequest request);
        Page GetPageByPageId(GetPageByPageIdRequest request);
        Document LoadDocumentImages(LoadDocumentRequest request);
        ApiResponse DeleteFile(RemoveFileRequest request);
        void DeleteSession(Guid sessionId);
        CreateClaimsAndCloseSessionResponse CreateClaimsAndCloseSession(Guid sessionId);
        PagesbyDocumentTypeResponse GetPagesbyDocumentType(GetPagesByDocumentTypeRequest request);
        /// <summary>
        /// The nullable return lets the result carry no session id for a username.
        /// </summary>
        Guid? GetSessionIdByUsername(string username);
        void RemovePage(RemovePageRequest request);
        void MarkSessionAsErrored(Guid sessionId);
    }
}
