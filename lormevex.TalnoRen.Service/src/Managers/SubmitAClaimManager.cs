/*
 * Drives a claim-submission session for the signed-in user. Server work goes through the claim
 * connector, and short-lived copies are kept in the cache repository. Most public methods first
 * resolve the session id through GetSessionId, which reads the cache and falls back to a lookup by
 * the stored username; many then load session data through GetSession, which caches it under one
 * key for thirty seconds. LoadOrCreateSession makes sure an open session exists, while SubmitClaim
 * and CancelClaimSession end it and clear cached state. Invoice, pet and diagnosis edits are
 * written back to the connector as they are made.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;
using BraraRa.Models.SubmitAClaim.Enums;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using DiagnosisList = BraraRa.Models.Responses.DiagnosisList;
using Constants = lormevex.TalnoRen.Domain.Models.Constants;

namespace lormevex.TalnoRen.Service.Managers
{
    public class SubmitAClaimManager : ISubmitAClaimManager
    {
        /// <summary>
        /// Holds the session id, session data, vet lists and policy details between calls. Every
        /// read of it in this class falls through to the connector when the item is missing.
        /// </summary>
        private readonly ICacheRepository _cacheRepository;
        private readonly ISubmitAClaimConnector _submitAClaimConnector;
        private readonly ISecuredStorage _securedStorage;

        public SubmitAClaimManager(ICacheRepository cacheRepository,
            ISubmitAClaimConnector submitAClaimConnector,
            ISecuredStorage securedStorage)
        {
            _cacheRepository = cacheRepository;
            _submitAClaimConnector = submitAClaimConnector;
            _securedStorage = securedStorage;
        }

        /// <summary>
        /// Returns the user's open session. A new one is created when no id resolves, the id is
        /// Guid.Empty, no session data comes back, or the state is Unknown or Submitted, so a
        /// submitted session is never reused.
        /// </summary>
        public async Task<SubmitAClaimSessionData> LoadOrCreateSession()
        {
            Guid? existingSessionId = await GetSessionId();
            SubmitAClaimSessionData existingSession = null;
            if(existingSessionId.HasValue && existingSessionId != System.Guid.Empty)
            {
                existingSession = await GetSession(existingSessionId.Value);
            }
            
            if (existingSession == null || existingSession.SessionState == SessionState.Unknown || existingSession.SessionState == SessionState.Submitted)
            {
                existingSession = await CreateSession();
            }


            return existingSession;
        }

        /// <summary>
        /// Resolves the id, then loads through the thirty-second cache. Reading .Value on a null id
        /// throws InvalidOperationException, and the same holds wherever this class reads
        /// sessionId.Value.
        /// </summary>
        public async Task<SubmitAClaimSessionData> GetSession()
        {
            Guid? sessionId = await GetSessionId();
            return await GetSession(sessionId.Value);
        }

        /// <summary>
        /// Always goes to the connector for the load that includes thumbnails, and the result is
        /// not cached.
        /// </summary>
        public async Task<SubmitAClaimSessionData> GetSessionWithThumbnails()
        {
            Guid? sessionId = await GetSessionId();
            return _submitAClaimConnector.LoadSessionWithThumbnails(sessionId.Value);
        }

        /// <summary>
        /// Vet lists are cached per zip code for LongCacheSeconds under Constants.SacVetList
        /// followed by the zip, so two zips never share an entry. On a miss, the clinic search uses
        /// the session's contact id and each clinic is mapped to a Vet.
        /// </summary>
        public async Task<List<Vet>> GetVetList(string zipCode)
        {
            var vetList =
                await _cacheRepository.GetItem<List<Vet>>(Constants.SacVetList + zipCode);
            if (vetList == null)
            {
                Guid? sessionId = await GetSessionId();
                var session = await GetSession(sessionId.Value);
                var request = new ClinicsByPetparentIDandZip
                {
                    PetParentId = session.ContactId,
                    ZipCode = zipCode
                };
                vetList =
                    _submitAClaimConnector.GetHospitalList(request).Select(a => a.MapClinicToVet()).ToList();
                await _cacheRepository.InsertItem(Constants.SacVetList + zipCode, vetList,
                    DateTimeOffset.Now.AddSeconds(Constants.LongCacheSeconds));
            }
            return vetList;
        }

        /// <summary>
        /// Builds on the thumbnail-bearing load, so each call makes a fresh connector request.
        /// </summary>
        public async Task<ISubmission> GetSubmission()
        {
            var session = await GetSessionWithThumbnails();
            return session.MapSessionToSubmission();
        }

        /// <summary>
        /// Saves invoice details. When a date change could move a pet out of coverage, it also
        /// re-checks reviewed pages against the new invoice date.
        /// </summary>
        public async Task SaveInvoiceDetails(InvoiceDetails invoiceDetails)
        {
            Guid? sessionId = await GetSessionId();
            var existingSession = await GetSession(sessionId.Value);
            List<Document> documentsNeedingReviewedPagesAdjusted = new List<Document>();

            // True when either date changed, comparing full values including the time of day, or
            // when an end date was added or removed. Every branch needs existing details, so
            // documentsNeedingReviewedPagesAdjusted stays empty on a first save.
            if ((existingSession.InvoiceDetails?.InvoiceDate != null && invoiceDetails.InvoiceDate != null &&
                 (existingSession.InvoiceDetails.InvoiceDate.Value != invoiceDetails.InvoiceDate.Value)) ||
                (existingSession.InvoiceDetails != null && invoiceDetails.InvoiceEndDate != null &&
                 (existingSession.InvoiceDetails.InvoiceEndDate == null)) ||
                (existingSession.InvoiceDetails != null && invoiceDetails.InvoiceEndDate == null &&
                 (existingSession.InvoiceDetails.InvoiceEndDate != null)) ||
                (existingSession.InvoiceDetails != null && existingSession.InvoiceDetails.InvoiceEndDate != null &&
                 invoiceDetails.InvoiceEndDate != null &&
                 (existingSession.InvoiceDetails.InvoiceEndDate.Value != invoiceDetails.InvoiceEndDate.Value)))
            {
                // Only documents with at least one reviewed page are collected; unreviewed pages
                // are not re-sent by this method.
                if (existingSession.Documents.Count(a => a.Pages.Count(b => b.Reviewed) > 0) > 0)
                {
                    documentsNeedingReviewedPagesAdjusted = existingSession.Documents
                        .Where(a => a.Pages.Count(b => b.Reviewed) > 0).ToList();
                }
            }

            // Sends a new InvoiceDetails that holds only the hospital, both dates and the amount,
            // tied to the resolved session id.
            SaveInvoiceDetailsModel saveInvoiceDetailsModel = new SaveInvoiceDetailsModel()
            {
                invoiceDetails = new InvoiceDetails()
                {
                    HospitalId = invoiceDetails.HospitalId,
                    HospitalName = invoiceDetails.HospitalName,
                    HospitalZipCode = invoiceDetails.HospitalZipCode,
                    InvoiceDate = invoiceDetails.InvoiceDate,
                    InvoiceEndDate = invoiceDetails.InvoiceEndDate,
                    TotalInvoiceAmount = invoiceDetails.TotalInvoiceAmount,
                },
                sessionId = sessionId.Value,
            };

            // Sends the save when there are no earlier details, or when the hospital, the day of
            // either date, the presence of an end date or the amount differs. Because && binds
            // tighter than ||, each date check stands as its own alternative.
            if (existingSession.InvoiceDetails == null || (existingSession.InvoiceDetails.HospitalId !=
                                                           saveInvoiceDetailsModel.invoiceDetails.HospitalId ||
                                                           (existingSession.InvoiceDetails.InvoiceDate != null &&
                                                            saveInvoiceDetailsModel.
                                                                invoiceDetails.InvoiceDate != null) &&
                                                           (existingSession.InvoiceDetails.InvoiceDate.Value.Date !=
                                                            saveInvoiceDetailsModel.invoiceDetails.InvoiceDate.Value
                                                                .Date) ||
                                                           (existingSession.InvoiceDetails.InvoiceEndDate == null) !=
                                                           (saveInvoiceDetailsModel.invoiceDetails.InvoiceEndDate == null) ||
                                                           (existingSession.InvoiceDetails.InvoiceEndDate != null &&
                                                            saveInvoiceDetailsModel.
                                                                invoiceDetails.InvoiceEndDate != null) &&
                                                           (existingSession.InvoiceDetails.InvoiceEndDate.Value.Date !=
                                                            saveInvoiceDetailsModel.invoiceDetails.InvoiceEndDate.Value
                                                                .Date) ||
                                                           existingSession.InvoiceDetails.TotalInvoiceAmount !=
                                                           saveInvoiceDetailsModel.invoiceDetails.TotalInvoiceAmount))
            {
                _submitAClaimConnector.SaveInvoiceDetails(saveInvoiceDetailsModel);
            }
            
            if (documentsNeedingReviewedPagesAdjusted.Count > 0)
            {
                // Puts the new invoice date on the session so GetPetDetails looks up policy
                // details for that day instead of the old one. The end date is not copied.
                // InvoiceDetails is non-null here because documents were only collected when
                // existing details were present.
                existingSession.InvoiceDetails.InvoiceDate = invoiceDetails.InvoiceDate;
                var currentSubmission = existingSession.MapSessionToSubmission();
                var petsBySubmission = await GetPetDetails(currentSubmission, null);
                foreach (var doc in documentsNeedingReviewedPagesAdjusted)
                {
                    foreach (var page in doc.Pages.Where(a => a.Reviewed).ToList())
                    {
                        // Only medical-record pages tagged with a pet are checked. A page whose
                        // pet is missing from the policy list keeps its tag.
                        if (page.DocumentCategory == DocumentCategory.MedicalRecords && page.PetId.HasValue)
                        {
                            var pet = petsBySubmission.FirstOrDefault(a => a.PetId == page.PetId.Value);
                            if (pet != null)
                            {
                                // Clears the pet when its coverage began after the invoice day.
                                // For example, coverage starting on the 10th with an invoice on
                                // the 5th unassigns the page, while coverage starting the same day
                                // keeps it.
                                if (invoiceDetails.InvoiceDate != null &&
                                    pet.BeginCoverageDate != null &&
                                    pet.BeginCoverageDate.Value.Date > invoiceDetails.InvoiceDate.Value.Date)
                                {
                                    page.PetId = null;
                                }
                            }
                        }

                        // Every reviewed page in the collected documents is written back, whether
                        // or not its pet was cleared.
                        UpdatePage(page);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the file as a base64 string in a dictionary under the FILE_NAME and FILE_BYTES
        /// keys. Base64 makes the payload about a third larger, so 3 MB of bytes becomes 4 MB of
        /// text.
        /// </summary>
        public async Task<Document> UploadFile(string fileName, byte[] fileData)
        {
            Guid? sessionId = await GetSessionId();
            var request = new SubmitAClaimUploadSingleFileRequest
            {
                SessionID = sessionId.ToString()
            };

            Dictionary<string, object> fileDataObj = new Dictionary<string, object>();
            fileDataObj.Add("FILE_NAME", fileName);
            var base64EncodedBytes = Convert.ToBase64String(fileData);
            fileDataObj.Add("FILE_BYTES", base64EncodedBytes);
            request.FileData = fileDataObj;
            return _submitAClaimConnector.UploadFile(request);
        }

        public async Task RemovePage(Guid pageId)
        {
            Guid? sessionId = await GetSessionId();
            var request = new RemovePageRequest
            {
                SessionId = sessionId.Value,
                PageId = pageId
            };
            _submitAClaimConnector.RemovePage(request);
        }

        /// <summary>
        /// Asks the connector for today's policy details on every call, without the cache that
        /// GetPetDetails uses, and returns the earliest claim day with the time stripped.
        /// </summary>
        public DateTime GetEarliestClaimDate()
        {
            return _submitAClaimConnector.GetPolicyDetailsByDate(new GetPolicyDetailsForDateRequest
            {
                Date = DateTime.Now.Date,
                PolicyId = _securedStorage.GetCurrentPolicyId()
            }).EarliestClaimDate.Date;
        }

        /// <summary>
        /// Deletes the server session, then clears every cached item, not only the claim keys, so
        /// no cached session id or data refers to the deleted session.
        /// </summary>
        public async Task CancelClaimSession()
        {
            Guid? sessionOd = await GetSessionId();
            _submitAClaimConnector.DeleteSession(sessionOd.Value);
            await _cacheRepository.InvalidateAllItems();
        }

        /// <summary>
        /// Policy details are cached per calendar day for MediumCacheSeconds, keyed with month, day
        /// and year digits. The day is the invoice date, or today when the submission has none.
        /// Each pet policy detail is mapped together with the submission and the current-page pet
        /// id.
        /// </summary>
        public async Task<IList<SubmitAClaimPet>> GetPetDetails(ISubmission submission, Guid? currentPagePetId)
        {
            var searchDate = submission.InvoiceDetails.InvoiceDate ?? DateTime.Today;
            var petDetailsResponse =
                await _cacheRepository.GetItem<SubmitAClaimPolicyDetailsResponse>(Constants.SacPolicyDetails +
                                                                                  searchDate
                                                                                      .ToString("MMddyyyy"));
            if (petDetailsResponse == null)
            {
                petDetailsResponse = _submitAClaimConnector.GetPolicyDetailsByDate(
                    new GetPolicyDetailsForDateRequest
                    {
                        Date = searchDate,
                        PolicyId = _securedStorage.GetCurrentPolicyId()
                    });
                await _cacheRepository.InsertItem(Constants.SacPolicyDetails + searchDate.ToString("MMddyyyy"),
                    petDetailsResponse,
                    DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }

            var petDetails = new List<SubmitAClaimPet>();
            foreach (var pet in petDetailsResponse.PetPolicyDetails)
            {
                petDetails.Add(pet.MapPetPolicyDetailToSubmitAClaimPet(submission, currentPagePetId));
            }

            return petDetails;
        }

        /// <summary>
        /// Sends page metadata straight to the connector, with no session lookup.
        /// </summary>
        public void UpdatePage(Page page)
        {
            _submitAClaimConnector.UpdatePageMetadata(page);
        }

        public async Task<byte[]> GetPageImage(Guid documentId, Guid pageId)
        {
            Guid? sessionId = await GetSessionId();
            var request = new LoadPageImageRequest
            {
                SessionId = sessionId.Value,
                DocumentId = documentId,
                PageId = pageId,
                ImageType = ImageType.FullSize
            };

            return _submitAClaimConnector.LoadPageImage(request);
        }

        /// <summary>
        /// Precondition: the page belongs to exactly one document of the session. SingleOrDefault
        /// throws when more than one document holds it.
        /// </summary>
        public async Task<byte[]> GetPageImage(Guid pageId)
        {
            var session = await GetSession();
            var documentId = session.Documents.SingleOrDefault(a => a.Pages.Count(b => b.Id == pageId) > 0).Id;
            var request = new LoadPageImageRequest
            {
                SessionId = session.Id,
                DocumentId = documentId,
                PageId = pageId,
                ImageType = ImageType.FullSize
            };

            return _submitAClaimConnector.LoadPageImage(request);
        }

        /// <summary>
        /// Creates the claims and closes the session on the server. When Success or
        /// SubmittedButNotCreated is set, the claim caches and session caches are dropped and the
        /// session is deleted. Otherwise nothing is cleared, and the response is returned either
        /// way.
        /// </summary>
        public async Task<CreateClaimsAndCloseSessionResponse> SubmitClaim()
        {
            Guid? sessionId = await GetSessionId();
            var createClaimsResponse = _submitAClaimConnector.CreateClaimsAndCloseSession(sessionId.Value);
            if (createClaimsResponse.SubmittedButNotCreated || createClaimsResponse.Success)
            {
                await _cacheRepository.InvalidateItem(Constants.GetClaimSummary);
                await _cacheRepository.InvalidateItem(Constants.GetAllClaimsPetsCache);
                await _cacheRepository.InvalidateItem(Constants.SacSessionId);
                await _cacheRepository.InvalidateItem(Constants.SacSessionData);
                await _cacheRepository.InvalidateItem(Constants.SacVetList);
                _submitAClaimConnector.DeleteSession(sessionId.Value);
            }

            return createClaimsResponse;
        }

        public async Task DeleteFile(File fileToDelete)
        {
            Guid? sessionId = await GetSessionId();
            var request = new RemoveFileRequest
            {
                SessionId = sessionId.Value,
                FileToRemove = fileToDelete
            };

            _submitAClaimConnector.DeleteFile(request);
        }

        /// <summary>
        /// Returns null when no document in the session contains the page; the first match wins.
        /// </summary>
        public async Task<Document> GetDocumentByPageId(Guid pageId)
        {
            var session = await GetSession();
            return session.Documents.FirstOrDefault(a => a.Pages.Count(b => b.Id == pageId) > 0);
        }

        /// <summary>
        /// Drops the cached session data first, so the sweep works on a fresh server copy instead
        /// of one up to thirty seconds old.
        /// </summary>
        public async Task CleanUpSession()
        {
            await _cacheRepository.InvalidateItem(Constants.SacSessionData);
            //Cleanup any damaged documents or unreviewed pages
            var session = await GetSession();
            foreach (var doc in session.Documents)
            {
                // A document with no pages is deleted as a whole file; its page loop below then
                // finds nothing.
                if (doc.Pages.Count == 0)
                {
                    await DeleteFile(new File
                    {
                        FileName = doc.Name,
                        FileId = doc.Id
                    });
                }

                // Pages that are neither removed nor reviewed are removed one at a time, and each
                // call resolves the session id again.
                var pagesToDelete = doc.Pages.Where(a => !a.Removed && !a.Reviewed).ToList();
                foreach (var page in pagesToDelete)
                {
                    await RemovePage(page.Id);
                }
            }
        }
        
        /// <summary>
        /// Brings the session's pet list in line with the chosen pets and saves it. Ids are matched
        /// as strings, pet.Id against the Guid's lowercase hyphenated form, and Guid.Parse throws
        /// on a pet id that is not a Guid. Any species other than Dog is stored as Cat.
        /// </summary>
        public SubmitAClaimSessionData UpdateSessionPets(ObservableCollection<MyPet> pets, SubmitAClaimSessionData session)
        {
            if (session.PetDetails.Count == 0)
            {
                foreach (var pet in pets)
                {
                    var submitAClaimPet = new SacPetDetails()
                    {
                        PetId = Guid.Parse(pet.Id),
                        PetName = pet.Name,
                        Species = pet.Species == Species.Dog ? "Dog" : "Cat",
                        IsSelected = true,
                        Valid = true,
                        SelectDiagnosisCrmIds = new List<string>()
                    };

                    session.PetDetails.Add(submitAClaimPet);
                }
            }
            else
            {
                // Iterates a copy, so pets missing from the selection can be removed from the live
                // list during the loop.
                foreach (var sessionPet in session.PetDetails.ToList())
                {
                    if (pets.FirstOrDefault(p => p.Id == sessionPet.PetId.ToString()) != null)
                        sessionPet.IsSelected = true;
                    else
                    {
                        sessionPet.IsSelected = false;
                        session.PetDetails.Remove(sessionPet);
                    }
                }

                //Add newly selected pets
                foreach (var pet in pets)
                {
                    // Adds only chosen pets that have no entry yet, so existing entries keep their
                    // diagnoses.
                    if (session.PetDetails.FirstOrDefault(p => p.PetId.ToString() == pet.Id) == null)
                    {
                        var submitAClaimPet = new SacPetDetails()
                        {
                            PetId = Guid.Parse(pet.Id),
                            PetName = pet.Name,
                            Species = pet.Species == Species.Dog ? "Dog" : "Cat",
                            IsSelected = true,
                            Valid = true,
                            SelectDiagnosisCrmIds = new List<string>()
                        };

                        session.PetDetails.Add(submitAClaimPet);
                    }
                }
            }

            _submitAClaimConnector.UpdateSession(session);
            return session;
        }

        /// <summary>
        /// Replaces, rather than appends to, the pet's diagnosis ids and names, and stores the
        /// details, with null turned into an empty string.
        /// </summary>
        public SubmitAClaimSessionData UpdateSessionDiagnoses(ObservableCollection<DiagnosisList> selectedDiagnoses,
            string details, Guid petId,
            SubmitAClaimSessionData session)
        {
            if (details == null)
                details = string.Empty;

            var pet = session.PetDetails.FirstOrDefault(p => p.PetId == petId);

            if (pet != null)
            {
                pet.SelectDiagnosisCrmIds = new List<string>();
                pet.SelectDiagnosisFriendlyNames = new List<string>();
                pet.AdditionalDiagnosisDetails = details;

                // Ids and names are added together, so index i of both lists describes the same
                // diagnosis.
                foreach (var dx in selectedDiagnoses)
                {
                    pet.SelectDiagnosisCrmIds.Add(dx.CrmDiagnosisId.ToString());
                    pet.SelectDiagnosisFriendlyNames.Add(dx.DiagnosisName);
                }
            }

            // Looks at the first entry only. If it is the edited pet, that object is moved to the
            // end of the list. The loop then breaks at once, so the list is never enumerated again
            // after it changes.
            foreach (var s in session.PetDetails)
            {
                if (s.PetId != pet.PetId)
                    break;
                session.PetDetails.Remove(s);
                session.PetDetails.Add(pet);
                break;
            }

            _submitAClaimConnector.UpdateSession(session);

            return session;
        }

        /// <summary>
        /// Checks the cache first, then looks the id up by the stored username. The looked-up id is
        /// not written back to the cache here, so each cache miss repeats the lookup.
        /// </summary>
        private async Task<Guid?> GetSessionId()
        {
            Guid? sessionId =
                await _cacheRepository.GetItem<Guid?>(Constants.SacSessionId);
            if (sessionId == null)
                sessionId = _submitAClaimConnector.GetSessionIdByUsername(_securedStorage.GetUsername());
            return sessionId;
        }

        /// <summary>
        /// Session data is cached for thirty seconds under one fixed key, whatever sessionId is
        /// passed, and a cached session is returned even if its id differs. CreateSession and
        /// CleanUpSession therefore invalidate this key before loading.
        /// </summary>
        private async Task<SubmitAClaimSessionData> GetSession(Guid sessionId)
        {
            var session =
                await _cacheRepository.GetItem<SubmitAClaimSessionData>(Constants.SacSessionData);
            if (session == null)
            {
                session = _submitAClaimConnector.GetSession(sessionId);
                await _cacheRepository.InsertItem(Constants.SacSessionData, session,
                    DateTimeOffset.Now.AddSeconds(30));
            }

            return session;
        }

        /// <summary>
        /// Creates a session on the user's current policy, tagged with the mobile-app source. It
        /// caches the new id for LongCacheSeconds and drops cached session data, so GetSession
        /// loads the new session instead of an older cached one.
        /// </summary>
        private async Task<SubmitAClaimSessionData> CreateSession()
        {
            var request = new CreateSacSessionRequest
                {CreatedBy = _securedStorage.GetUsername(), Source = SessionSource.TalnoRenMobileApp, PolicyId = _securedStorage.GetCurrentPolicyId()};
            var createResponse = _submitAClaimConnector.CreateSession(request);
            //Cache the session Id
            await _cacheRepository.InsertItem(Constants.SacSessionId, createResponse.Id,
                DateTimeOffset.Now.AddSeconds(Constants.LongCacheSeconds));
            await _cacheRepository.InvalidateItem(Constants.SacSessionData);
            //Now go use the session Id to get the actual session.
            return await GetSession(createResponse.Id);
        }
    }
}
