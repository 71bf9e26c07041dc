// Stand-in for the portal API's claim controllers: SubmitAClaim (the submit-a-claim session of a user, its invoice
// details, uploaded files split into pages, pets and diagnoses, until it becomes claims) and Diagnosis.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;
using BraraRa.Models.SubmitAClaim.Enums;

namespace PortalStandIn
{
    public static class ClaimEndpoints
    {
        public static void Register(Routes routes)
        {
            routes.Auth("SubmitAClaim/GetSessionIdByUsernameCFR", call =>
            {
                call.SameUser(call.Body<string>());
                return call.Data.ClaimSessions.FirstOrDefault(s => s.Username == call.User.Username && !s.Session.Submitted)?.Session.Id;
            });
            routes.Auth("SubmitAClaim/CreateSessionCFR", call =>
            {
                var model = call.Body<CreateSacSessionRequest>() ?? new CreateSacSessionRequest();
                call.SameUser(model.CreatedBy);
                var policy = call.Policy(model.PolicyId);
                call.Data.ClaimSessions.RemoveAll(s => s.Username == call.User.Username);
                var session = new ClaimSession
                {
                    PolicyId = policy.Id,
                    Username = call.User.Username,
                    Session = new SubmitAClaimSessionData
                    {
                        Id = Guid.NewGuid(), CreatedBy = call.User.Username, CreatedOn = DateTime.Now, LastTouched = DateTime.Now, Source = model.Source,
                        ContactId = policy.ContactId,
                        // A new claim's clinic search starts in the holder's mailing zip.
                        InvoiceDetails = new InvoiceDetails { HospitalZipCode = policy.PhysicalAddress.Zip }, Documents = new List<Document>(), PetDetails = new List<SacPetDetails>()
                    }
                };
                call.Data.ClaimSessions.Add(session);
                return View(session, false);
            });
            routes.Auth("SubmitAClaim/GetSessionCFR", call => View(Session(call, call.Body<Guid>()), false));
            routes.Auth("SubmitAClaim/LoadSessionWithThumbnailsCFR", call => View(Session(call, call.Body<Guid>()), true));
            routes.Auth("SubmitAClaim/GetPolicyDetailsByDateCFR", PolicyDetailsByDate);
            routes.Auth("SubmitAClaim/GetHospitalList", HospitalList);
            routes.Auth("SubmitAClaim/SaveInvoiceDetailsCFR", call =>
            {
                var model = call.Body<SaveInvoiceDetailsModel>() ?? new SaveInvoiceDetailsModel();
                var session = Session(call, model.sessionId);
                var invoice = model.invoiceDetails ?? new InvoiceDetails();
                if (invoice.InvoiceDate == null || invoice.InvoiceDate.Value.Date > DateTime.Today)
                {
                    throw new Refusal("Please enter an invoice date that is not in the future.");
                }
                if (invoice.InvoiceEndDate != null && invoice.InvoiceEndDate.Value.Date < invoice.InvoiceDate.Value.Date)
                {
                    throw new Refusal("The end date cannot be before the invoice date.");
                }
                if (invoice.TotalInvoiceAmount <= 0 || string.IsNullOrWhiteSpace(invoice.HospitalName))
                {
                    throw new Refusal("Please enter the invoice total and the veterinary hospital.");
                }
                session.Session.InvoiceDetails = invoice;
                return null;
            });
            routes.Auth("SubmitAClaim/UploadFileCFR", UploadFile);
            routes.Auth("SubmitAClaim/LoadPageImageCFR", call =>
            {
                var model = call.Body<LoadPageImageRequest>() ?? new LoadPageImageRequest();
                return Session(call, model.SessionId).Images.TryGetValue(model.PageId, out var image) ? image : throw new Refusal("That page could not be found.");
            });
            routes.Auth("SubmitAClaim/UpdatePageMetadataCFR", call =>
            {
                var page = call.Body<Page>() ?? new Page();
                var stored = call.Data.ClaimSessions.Where(s => s.Username == call.User.Username)
                                 .SelectMany(s => s.Session.Documents).SelectMany(d => d.Pages).FirstOrDefault(p => p.Id == page.Id)
                             ?? throw new Refusal("That page could not be found.");
                stored.DocumentCategory = page.DocumentCategory;
                stored.PetId = page.PetId;
                stored.PetName = page.PetName;
                stored.Legible = page.Legible;
                stored.Reviewed = page.Reviewed;
                stored.Removed = page.Removed;
                return null;
            });
            routes.Auth("SubmitAClaim/RemovePageCFR", call =>
            {
                var model = call.Body<RemovePageRequest>() ?? new RemovePageRequest();
                var page = Session(call, model.SessionId).Session.Documents.SelectMany(d => d.Pages).FirstOrDefault(p => p.Id == model.PageId)
                           ?? throw new Refusal("That page could not be found.");
                page.Removed = true;
                return null;
            });
            routes.Auth("SubmitAClaim/DeleteFileCFR", call =>
            {
                var model = call.Body<RemoveFileRequest>() ?? new RemoveFileRequest();
                var session = Session(call, model.SessionId);
                foreach (var document in session.Session.Documents.Where(d => d.Id == model.FileToRemove?.FileId).ToList())
                {
                    session.Session.Documents.Remove(document);
                    document.Pages.ToList().ForEach(p => session.Images.Remove(p.Id));
                }
                return null;
            });
            routes.Auth("SubmitAClaim/UpdateSessionCFR", UpdateSession);
            routes.Auth("SubmitAClaim/CreateClaimsAndCloseSessionCFR", CreateClaims);
            routes.Auth("SubmitAClaim/DeleteSessionCFR", call =>
            {
                var id = call.Body<Guid>();
                call.Data.ClaimSessions.RemoveAll(s => s.Username == call.User.Username && s.Session.Id == id);
                return null;
            });

            routes.Auth("Diagnosis/GetDiagnosisList", call => Diagnoses(call, call.Body<Guid>(), (d, previous) => d.CommonDiagnosis || previous));
            routes.Auth("Diagnosis/GetAllDiagnoses", call => Diagnoses(call, call.Body<Guid>(), (d, previous) => true));
            routes.Auth("Diagnosis/SearchDiagnosisList", call =>
            {
                var model = call.Body<DiagnosisRequestModel>() ?? new DiagnosisRequestModel();
                var search = model.SearchString?.Trim() ?? "";
                bool Matches(string text) => text != null && text.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0;
                return Diagnoses(call, model.PetId, (d, previous) => search.Length > 0
                    && (Matches(d.DiagnosisName) || (d.DiagnosisFriendlyNames ?? new List<DiagnosisFriendlyName>()).Any(f => Matches(f.FriendlyDescription))));
            });
        }

        private static ClaimSession Session(Call call, Guid sessionId) =>
            call.Data.ClaimSessions.FirstOrDefault(s => s.Session.Id == sessionId && s.Username == call.User.Username) ?? throw Refusal.NotSignedIn();

        /// <summary>A copy of the session with its state worked out from what it holds, page images only if asked.</summary>
        private static SubmitAClaimSessionData View(ClaimSession stored, bool withImages)
        {
            var session = Json.Copy(stored.Session);
            session.InvoiceDetails ??= new InvoiceDetails();
            var pages = session.Documents.SelectMany(d => d.Pages).ToList();
            foreach (var page in pages)
            {
                page.Image = withImages ? stored.Images[page.Id] : null;
            }
            foreach (var pet in session.PetDetails)
            {
                pet.SelectDiagnosisCrmIds ??= new List<string>();
                pet.SelectDiagnosisFriendlyNames ??= new List<string>();
            }
            session.SessionState = StateOf(stored.Session);
            session.Valid = true;
            session.TotalPageCount = pages.Count(p => !p.Removed);
            session.InvoiceCount = session.Documents.Count(d => d.Pages.Any(p => !p.Removed && p.DocumentCategory == DocumentCategory.Invoice));
            session.ClaimCount = session.PetDetails.Count(p => p.IsSelected);
            return session;
        }

        private static SessionState StateOf(SubmitAClaimSessionData session)
        {
            var invoice = session.InvoiceDetails;
            var pages = session.Documents.SelectMany(d => d.Pages).Where(p => !p.Removed).ToList();
            var pets = session.PetDetails.Where(p => p.IsSelected).ToList();
            if (session.Submitted)
            {
                return SessionState.Submitted;
            }
            if (invoice?.InvoiceDate == null || invoice.TotalInvoiceAmount <= 0)
            {
                return SessionState.NeedsInvoiceDetails;
            }
            if (pages.Count == 0)
            {
                return SessionState.NoDocumentsUploaded;
            }
            if (pages.Any(p => !p.Reviewed))
            {
                return SessionState.ReviewDocuments;
            }
            if (pages.All(p => p.DocumentCategory != DocumentCategory.Invoice))
            {
                return SessionState.InvoiceMissing;
            }
            if (pets.Count == 0)
            {
                return SessionState.SelectPets;
            }
            return pets.Any(p => (p.SelectDiagnosisCrmIds?.Count ?? 0) == 0 && string.IsNullOrWhiteSpace(p.AdditionalDiagnosisDetails))
                ? SessionState.AddDiagnosis
                : SessionState.ReadyToSubmit;
        }

        /// <summary>
        /// Claims may go back to the start of the previous term within 60 days of a renewal, else to the current term's
        /// start; a pet is covered on a day from its start until its coverage ended.
        /// </summary>
        private static object PolicyDetailsByDate(Call call)
        {
            var model = call.Body<GetPolicyDetailsForDateRequest>() ?? new GetPolicyDetailsForDateRequest();
            var policy = call.Policy(model.PolicyId);
            var day = model.Date.Date;
            var termStart = policy.StartDate.Date;
            var earliest = (DateTime.Today - termStart).TotalDays <= 60 ? termStart.AddYears(-1) : termStart;
            var firstPetStart = policy.Pets.Select(p => p.StartDate.Date).DefaultIfEmpty(termStart).Min();
            return new SubmitAClaimPolicyDetailsResponse
            {
                EarliestClaimDate = PolicyEndpoints.Noon(earliest > firstPetStart ? earliest : firstPetStart),
                PetPolicyDetails = policy.Pets.Where(p => p.Active || p.EndDate?.Date >= day).Select(p => new PetPolicyDetails
                {
                    PetId = Guid.Parse(p.Id), PetName = p.Name, BeginCoverageDate = p.StartDate, PetPicString = p.Picture,
                    HasCoverage = p.StartDate.Date <= day && (p.Active || p.EndDate?.Date >= day)
                }).ToList()
            };
        }

        /// <summary>Clinics in the zip's area (first three digits) and every clinic the pet parent's claims name, nearest
        /// first.</summary>
        private static object HospitalList(Call call)
        {
            var model = call.Body<BraraRa.Models.Requests.ClinicsByPetparentIDandZip>() ?? new BraraRa.Models.Requests.ClinicsByPetparentIDandZip();
            var policy = call.Data.PoliciesOf(call.User).FirstOrDefault(p => p.ContactId == model.PetParentId) ?? throw Refusal.NotSignedIn();
            var zip = (model.ZipCode ?? "").Trim();
            var visited = new HashSet<string>(policy.Pets.SelectMany(p => p.Claims).Select(c => c.Hospital), StringComparer.OrdinalIgnoreCase);
            int.TryParse(zip, out var zipNumber);
            return call.Data.Clinics
                .Where(c => visited.Contains(c.Name) || (zip.Length >= 3 && c.PostalCode.StartsWith(zip.Substring(0, 3))))
                .Select(c =>
                {
                    var clinic = Json.Copy(c);
                    clinic.Distance = int.TryParse(c.PostalCode, out var postal) && zipNumber > 0 ? Math.Abs(postal - zipNumber) : 0;
                    return clinic;
                })
                .OrderBy(c => c.Distance).ToList();
        }

        /// <summary>An image is one page; a PDF gives a page per "/Type /Page" it holds, each shown with the stand-in
        /// page image. A page of the policy's own claim form carries its barcode.</summary>
        private static object UploadFile(Call call)
        {
            var model = call.Body<SubmitAClaimUploadSingleFileRequest>() ?? new SubmitAClaimUploadSingleFileRequest();
            var session = Session(call, Guid.TryParse(model.SessionID, out var id) ? id : Guid.Empty);
            var (name, bytes) = PolicyEndpoints.ReadFile(call.Data, model.FileData);
            var isPdf = Path.GetExtension(name).Equals(".pdf", StringComparison.OrdinalIgnoreCase);
            var pageCount = isPdf ? Math.Max(1, Regex.Matches(Encoding.Latin1.GetString(bytes), @"/Type\s*/Page(?![A-Za-z])").Count) : 1;
            var policy = call.Data.Policies.First(p => p.Id == session.PolicyId);
            var claimForm = policy.Documents.Any(d => d.Name.Contains("Claim Form") && d.Bytes.AsSpan().SequenceEqual(bytes));
            var pagesSoFar = session.Session.Documents.Sum(d => d.Pages.Count);
            var document = new Document { Name = name, FileSize = bytes.Length, Pages = new List<Page>() };
            for (var i = 0; i < pageCount; i++)
            {
                var page = new Page
                {
                    Id = Guid.NewGuid(), CreatedOn = DateTime.Now, DocumentCategory = DocumentCategory.Undetermined,
                    OriginalDocPageNumber = i + 1, SessionPageNumber = pagesSoFar + i + 1, Barcode = claimForm ? "CF" + policy.Number : null
                };
                document.Pages.Add(page);
                session.Images[page.Id] = isPdf ? call.Data.PdfPageImage : bytes;
            }
            session.Session.Documents.Add(document);
            session.Session.LastTouched = DateTime.Now;
            return document;
        }

        /// <summary>Takes only the pets from the posted session (it may be a stale copy): pets of the policy, with
        /// their diagnoses.</summary>
        private static object UpdateSession(Call call)
        {
            var posted = call.Body<SubmitAClaimSessionData>() ?? new SubmitAClaimSessionData();
            var session = Session(call, posted.Id);
            var pets = call.Data.Policies.First(p => p.Id == session.PolicyId).Pets;
            var details = new List<SacPetDetails>();
            foreach (var pet in posted.PetDetails ?? new List<SacPetDetails>())
            {
                var known = pets.FirstOrDefault(p => Guid.Parse(p.Id) == pet.PetId) ?? throw new Refusal("That pet is not on this policy.");
                pet.PetName = known.Name;
                pet.Species = known.SpeciesName;
                pet.SelectDiagnosisCrmIds ??= new List<string>();
                pet.SelectDiagnosisFriendlyNames ??= new List<string>();
                details.Add(pet);
            }
            session.Session.PetDetails = details;
            session.Session.LastTouched = DateTime.Now;
            return null;
        }

        /// <summary>One claim per selected pet, the invoice total split between them; they show in the claim lists.</summary>
        private static object CreateClaims(Call call)
        {
            var session = Session(call, call.Body<Guid>());
            var data = session.Session;
            if (StateOf(data) != SessionState.ReadyToSubmit)
            {
                return new CreateClaimsAndCloseSessionResponse { Success = false, CreatedClaims = new List<CreatedClaimResponse>(), PetPictureDetails = new List<BraraRa.Models.Lib.PetDetails>() };
            }
            var policy = call.Data.Policies.First(p => p.Id == session.PolicyId);
            var invoice = data.InvoiceDetails;
            var selected = data.PetDetails.Where(p => p.IsSelected).ToList();
            var share = Math.Round(invoice.TotalInvoiceAmount / selected.Count, 2);
            var created = new List<CreatedClaimResponse>();
            foreach (var (sacPet, index) in selected.Select((p, i) => (p, i)))
            {
                var pet = policy.Pets.First(p => Guid.Parse(p.Id) == sacPet.PetId);
                var names = sacPet.SelectDiagnosisFriendlyNames.Count > 0
                    ? sacPet.SelectDiagnosisFriendlyNames
                    : call.Data.Diagnoses.Where(d => sacPet.SelectDiagnosisCrmIds.Contains(d.CrmDiagnosisId.ToString())).Select(d => d.DiagnosisName).ToList();
                var claim = new Claim
                {
                    Id = Guid.NewGuid().ToString(), Number = "C" + call.Data.NextClaimNumber(), Status = "Received",
                    Diagnosis = string.Join(", ", names.Append(sacPet.AdditionalDiagnosisDetails).Where(n => !string.IsNullOrWhiteSpace(n))),
                    From = PolicyEndpoints.Noon(invoice.InvoiceDate.Value), To = PolicyEndpoints.Noon(invoice.InvoiceEndDate ?? invoice.InvoiceDate.Value),
                    Amount = index == selected.Count - 1 ? invoice.TotalInvoiceAmount - share * (selected.Count - 1) : share,
                    Hospital = invoice.HospitalName, Kind = "Illness"
                };
                pet.Claims.Add(claim);
                created.Add(new CreatedClaimResponse
                {
                    ClaimId = Guid.Parse(claim.Id), PetId = sacPet.PetId, PetName = pet.Name, InvoiceDate = claim.From, InvoiceEndDate = claim.To,
                    Provider = claim.Hospital, PetPicture = pet.Picture == null ? null : Convert.FromBase64String(pet.Picture)
                });
            }
            data.Submitted = true;
            return new CreateClaimsAndCloseSessionResponse
            {
                Success = true, CreatedClaims = created,
                PetPictureDetails = PolicyEndpoints.Pictures(policy.Pets.Where(p => selected.Any(s => s.PetId == Guid.Parse(p.Id))))
            };
        }

        /// <summary>The catalogue as the pet sees it: its earlier diagnoses (named in its claims) first, then by use.</summary>
        private static DiagnosisData Diagnoses(Call call, Guid petId, Func<DiagnosisList, bool, bool> include)
        {
            var (_, pet) = call.Pet(petId.ToString());
            var claims = call.Data.Policies.SelectMany(p => p.Pets).SelectMany(p => p.Claims).ToList();
            bool Names(Claim claim, DiagnosisList d) => claim.Diagnosis?.IndexOf(d.DiagnosisName, StringComparison.OrdinalIgnoreCase) >= 0;
            var previous = call.Data.Diagnoses.Where(d => pet.Claims.Any(c => Names(c, d))).Select(d => d.CrmDiagnosisId).ToList();
            var list = call.Data.Diagnoses.Where(d => include(d, previous.Contains(d.CrmDiagnosisId))).Select(d =>
            {
                var item = Json.Copy(d);
                item.PreviousDiagnosis = previous.Contains(d.CrmDiagnosisId);
                item.UsageCount = claims.Count(c => Names(c, d));
                item.DiagnosisFriendlyNames ??= new List<DiagnosisFriendlyName>();
                return item;
            });
            return new DiagnosisData
            {
                id = pet.Id, name = pet.Name, PreviousDiagnosisCodes = previous,
                DiagnosisList = list.OrderByDescending(d => d.PreviousDiagnosis).ThenByDescending(d => d.UsageCount).ThenBy(d => d.DiagnosisName).ToList()
            };
        }
    }
}
