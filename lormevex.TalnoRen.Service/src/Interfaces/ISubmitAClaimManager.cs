/*
 * Declares the client-side claim submission workflow around one current session: load or create
 * it, add invoice details and upload files. Pages can then be managed before the claim is
 * submitted, cancelled or cleaned up. Most members take no session id, so the implementation keeps
 * the session. UpdateSessionPets and UpdateSessionDiagnoses instead take a session and return one.
 * GetEarliestClaimDate and UpdatePage are synchronous.
 */
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Service.Interfaces
{
  public interface ISubmitAClaimManager
  {
    Task<SubmitAClaimSessionData> LoadOrCreateSession();
    Task<SubmitAClaimSessionData> GetSession();
    Task<List<Vet>> GetVetList(string zipCode);
    Task<ISubmission> GetSubmission();
    Task SaveInvoiceDetails(InvoiceDetails invoiceDetails);
    Task<Document> UploadFile(string fileName, byte[] fileData);
    Task RemovePage(Guid pageId);
    DateTime GetEarliestClaimDate();
    Task CancelClaimSession();
    Task<IList<SubmitAClaimPet>> GetPetDetails(ISubmission submission, Guid? currentPagePetId);
    void UpdatePage(Page page);
    Task<byte[]> GetPageImage(Guid documentId, Guid pageId);
    Task<SubmitAClaimSessionData> GetSessionWithThumbnails();
    Task<CreateClaimsAndCloseSessionResponse> SubmitClaim();
    Task DeleteFile(File fileToDelete);
    Task CleanUpSession();
    Task<Document> GetDocumentByPageId(Guid pageId);
    /// <summary>
    /// Overloads GetPageImage: this form finds the page by its id alone, while the other also takes
    /// the document id.
    /// </summary>
    Task<byte[]> GetPageImage(Guid pageId);
    SubmitAClaimSessionData UpdateSessionPets(ObservableCollection<MyPet> pets, SubmitAClaimSessionData session);

    SubmitAClaimSessionData UpdateSessionDiagnoses(
      ObservableCollection<DiagnosisList> selectedDiagnoses,
      string      details,
      Guid        petId,
      SubmitAClaimSessionData session);
  }
}
