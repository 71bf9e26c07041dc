// Stand-in for the portal API's policy controllers: Home, Policy, PetDetails, ViewClaims, ClaimDetails, MyDocs,
// SubmitDocuments, Address, Billing and ContactUs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using BraraRa.Models.Lib.Exceptions;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace PortalStandIn
{
    /// <summary>
    /// Registers authenticated routes that read a request body (a missing model becomes an empty
    /// one), find the caller's policy or pet through the Call helpers, and then either build
    /// response DTOs from PortalData or change the policy in place. Summary, Claims and Pictures
    /// shape pets and claims for several routes. Address edits are checked by AddressProblems and
    /// written by ApplyAddress. ChangeAddress applies an edit at once when Rates.Totals gives the
    /// same billed amount for the new zip; otherwise it returns the old and new totals, and
    /// ConfirmAddressChange applies the edit and adds a PolicyVersion when the billed amount moves.
    /// Billing saves return false when a card or bank check fails, while uploads throw a Refusal
    /// from ReadFile.
    /// </summary>
    public static class PolicyEndpoints
    {
        private static readonly string[] FileTypes = { ".jpg", ".jpeg", ".png", ".pdf" };

        public static void Register(Routes routes)
        {
            routes.Auth("Home/GetHomeInfo", call =>
            {
                var model = call.Body<HomeModel>() ?? new HomeModel();
                call.SameUser(model.UserName);
                var policy = call.Policy(model.PolicyId);
                return new HomeResponse
                {
                    LatestPolicy = new PolicyInfoDto { PolicyId = policy.Id, PolicyNumber = policy.Number, StartDate = policy.StartDate, EndDate = policy.EndDate },
                    CanceledPolicy = policy.Canceled,
                    ActivePets = policy.Pets.Where(p => p.Active).Select(p => Summary(call.Data, policy, p)).ToList(),
                    InActivePets = policy.Pets.Where(p => !p.Active).Select(p => Summary(call.Data, policy, p)).ToList(),
                    PetDetails = Pictures(policy.Pets.Where(p => p.Picture != null))
                };
            });
            routes.Auth("Policy/CheckShouldHideWellness", call => call.Policy(call.Body<Guid>()).HideWellness);
            routes.Auth("PetDetails/GetPetDetails", PetDetails);
            routes.Auth("PetDetails/GetPetPictures", call =>
            {
                call.SameUser(call.Body<string>());
                return Pictures(call.Data.PoliciesOf(call.User).SelectMany(p => p.Pets));
            });
            routes.Auth("ViewClaims/GetPets", call =>
            {
                var policy = call.Policy((call.Body<GetPetsModel>() ?? new GetPetsModel()).PolicyId);
                return policy.Pets.Select(p => Summary(call.Data, policy, p)).ToList();
            });
            routes.Auth("ViewClaims/GetListOfClaims", call =>
            {
                var (_, pet) = call.Pet(call.Body<GetListOfClaimsModel>()?.PetId);
                return Claims(pet);
            });
            routes.Auth("ClaimDetails/GetClaimDetails", call =>
            {
                var model = call.Body<GetClaimDetailsModel>() ?? new GetClaimDetailsModel();
                call.SameUser(model.UserName);
                var (pet, claim) = call.Data.PoliciesOf(call.User).SelectMany(p => p.Pets).SelectMany(p => p.Claims.Select(c => (Pet: p, Claim: c)))
                    .FirstOrDefault(x => string.Equals(x.Claim.Id, model.ClaimId, StringComparison.OrdinalIgnoreCase));
                if (claim == null)
                {
                    throw Refusal.NotSignedIn();
                }
                var messages = claim.Messages.OrderByDescending(m => m.Date)
                    .Select(m => new PetParentMessageDto { Subject = m.Subject, MessageText = m.Text, ActualEnd = m.Date }).ToList();
                return new ClaimDetailsResponse
                {
                    ClaimDetails = Claims(pet).First(c => c.ClaimId == claim.Id),
                    NewestMessage = messages.FirstOrDefault(),
                    OldMessages = messages.Skip(1).ToList(),
                    ShowOldMessages = messages.Count > 1,
                    ShowEob = claim.Status == "Complete"
                };
            });

            routes.Auth("MyDocs/GetDocumentList", call => new DocumentListResponse
            {
                Documents = call.Policy(call.Body<Guid>()).Documents.Select(d => new DocumentManualDto { DocumentName = d.Name, DocumentFile = d.Key }).ToList()
            });
            routes.Auth("MyDocs/GetFileBytes", call =>
            {
                var model = call.Body<GetFileBytesModel>() ?? new GetFileBytesModel();
                var document = call.Policy(model.PolicyId).Documents.FirstOrDefault(d => d.Key == model.FileDoc) ?? throw new Refusal("That document could not be found.");
                return new DownloadDocResponse { FileName = document.FileName, FileBytes = document.Bytes };
            });
            routes.Auth("SubmitDocuments/UploadFiles", call =>
            {
                var model = call.Body<UploadFilesModel>() ?? new UploadFilesModel();
                var policy = call.Policy(model.PolicyId);
                var files = (model.FileDataList ?? new List<Dictionary<string, object>>()).Select(f => ReadFile(call.Data, f)).ToList();
                if (files.Count == 0)
                {
                    throw new Refusal("Please add a file to send.");
                }
                policy.Documents.AddRange(files.Select(f => new PolicyDocument { Name = f.Name, FileName = f.Name, Key = Guid.NewGuid().ToString("N"), Bytes = f.Bytes }));
                return null;
            });

            routes.Auth("Address/GetAddressPetParentDto", call => Address(call.Policy(call.Body<Guid>())));
            routes.Auth("Address/GetStatesList", call =>
            {
                call.Policy(call.Body<Guid>());
                return call.Data.States;
            });
            routes.Auth("Address/ChangeAddress", ChangeAddress);
            routes.Auth("Address/ConfirmAddressChange", call =>
            {
                var model = call.Body<ChangeAddressModel>() ?? new ChangeAddressModel();
                var policy = call.Policy(model.PolicyId);
                var errors = AddressProblems(call.Data, model);
                if (errors.Count > 0)
                {
                    throw new Refusal(errors.Last());
                }
                var zip = model.RatingZip ?? model.Zip;
                var changed = call.Data.Rates.Totals(policy, zip).Billed != call.Data.Rates.Totals(policy).Billed;
                ApplyAddress(policy, model, zip);
                if (changed)
                {
                    AddVersion(call.Data, policy, DateTime.Today, "Rating zip changed to " + zip, call.User.Username);
                }
                return true;
            });

            routes.Auth("Billing/GetBillingPageInfo", call => BillingInfo(call.Data, call.Policy((call.Body<BillingModel>() ?? new BillingModel()).PolicyId)));
            routes.Auth("Billing/SaveCreditCardInformation", call =>
            {
                var model = call.Body<CreditCardModel>() ?? new CreditCardModel();
                var billing = call.Policy(model.PolicyId).Billing;
                var number = Digits(model.CreditCardNumber);
                var today = DateTime.Today;
                if (!Luhn(number) || model.CreditCardExpirationMonth < 1 || model.CreditCardExpirationMonth > 12
                    || model.CreditCardExpirationYear * 12 + model.CreditCardExpirationMonth < today.Year * 12 + today.Month
                    || !Regex.IsMatch(model.CreditCardSecurityCode ?? "", @"^\d{3,4}$"))
                {
                    return false;
                }
                billing.PaymentType = Wire.PaymentCard;
                billing.CardNumber = number;
                billing.CardMonth = model.CreditCardExpirationMonth;
                billing.CardYear = model.CreditCardExpirationYear;
                return true;
            });
            routes.Auth("Billing/SaveEftInformation", call =>
            {
                var model = call.Body<EFTModel>() ?? new EFTModel();
                var billing = call.Policy(model.PolicyId).Billing;
                if (!BankValid(model.EftBankRoutingNumber, model.EftBankAccountNumber))
                {
                    return false;
                }
                billing.PaymentType = Wire.PaymentBank;
                billing.RoutingNumber = Digits(model.EftBankRoutingNumber);
                billing.AccountNumber = Digits(model.EftBankAccountNumber);
                return true;
            });
            routes.Auth("Billing/SaveReimbursementInformation", call =>
            {
                var model = call.Body<ReimbursementModel>() ?? new ReimbursementModel();
                var billing = call.Policy(model.PolicyId).Billing;
                if (model.ReimbursementMethod != Wire.ReimbursementMail)
                {
                    if (!BankValid(model.EftBankRoutingNumber, model.EftBankAccountNumber))
                    {
                        return false;
                    }
                    billing.ReimbursementRouting = Digits(model.EftBankRoutingNumber);
                    billing.ReimbursementAccount = Digits(model.EftBankAccountNumber);
                    billing.ReimbursementAccountType = model.EftBankAccountType ?? "Checking";
                }
                billing.ReimbursementMethod = model.ReimbursementMethod;
                return true;
            });

            routes.Auth("ContactUs/SendQuestion", call =>
            {
                var model = call.Body<SendQuestionModel>() ?? new SendQuestionModel();
                call.Policy(model.PolicyId);
                if (string.IsNullOrWhiteSpace(model.Message))
                {
                    throw new Refusal("Please write your question.");
                }
                call.Data.Questions.Add(model);
                return null;
            });
        }

        public static DateTime Noon(DateTime day) => DateTime.SpecifyKind(day.Date.AddHours(12), DateTimeKind.Unspecified);

        public static PetSummaryDto Summary(PortalData data, Policy policy, Pet pet)
        {
            var left = data.Rates.Remaining(pet, policy);
            var waiting = data.Rates.WaitingDays;
            return new PetSummaryDto
            {
                PetId = pet.Id, Name = pet.Name, Species = pet.Species, Sex = pet.Sex, Lormevex_dateofbirth = pet.BirthDate,
                Lormevex_petbreedidname = pet.Breed, PetOriginalStartDate = pet.StartDate, IsActive = pet.Active,
                CoverageRemaining = left.Max, PriorDedRemainder = left.Deductible, lormevex_coverageremainingdental = left.Dental,
                lormevex_accwaitingperiodenddate = pet.StartDate.AddDays(waiting["Accident"]),
                lormevex_waitingperiodenddate = pet.StartDate.AddDays(waiting["Illness"]),
                lormevex_orthowaitingperiodenddate = pet.StartDate.AddDays(waiting["Ortho"])
            };
        }

        public static List<PetDetails> Pictures(IEnumerable<Pet> pets) =>
            pets.Select(p => new PetDetails { petId = p.Id, PetName = p.Name, petImageBase64 = p.Picture }).ToList();

        private static List<ClaimSummaryDto> Claims(Pet pet) =>
            pet.Claims.OrderByDescending(c => c.From).Select(c => new ClaimSummaryDto
            {
                ClaimId = c.Id, ClaimNumber = c.Number, PetId = pet.Id, ClaimPortalStatus = c.Status, Diagnosis = c.Diagnosis,
                DateOfServiceFrom = c.From, DateOfServiceTo = c.To ?? c.From, ClaimAmount = c.Amount, HospitalName = c.Hospital, MessagesCount = c.Messages.Count
            }).ToList();

        private static object PetDetails(Call call)
        {
            var model = call.Body<GetPetDetailsModel>() ?? new GetPetDetailsModel();
            call.SameUser(model.UserName);
            var policy = call.Policy(model.PolicyId);
            var pet = policy.Pets.FirstOrDefault(p => string.Equals(p.Id, model.PetId, StringComparison.OrdinalIgnoreCase)) ?? throw Refusal.NotSignedIn();
            var rates = call.Data.Rates;
            var priced = rates.Price(pet, policy);
            var left = rates.Remaining(pet, policy);
            var accidentOnly = priced.InsuranceType == 2;
            return new PetDetailsResponse
            {
                Pet = Summary(call.Data, policy, pet),
                PreExistingList = pet.PreExisting,
                ShowPreExisting = pet.PreExisting.Count > 0,
                ClaimsList = Claims(pet),
                PetParentId = policy.ContactId,
                PlanType = accidentOnly ? "Accident Only" : "Accident & Illness",
                InsuranceTypeDisplayValue = accidentOnly ? "Accident Only" : "Full Coverage",
                AccidentCoverageDisplay = "Yes",
                IllnessCoverageDisplay = accidentOnly ? "No" : "Yes",
                SexDisplayValue = pet.Sex == 2 ? "Female" : "Male",
                SpayNeuterDisplayValue = pet.SpayNeuter ? "Yes" : "No",
                FixedText = pet.SpayNeuter ? (pet.Sex == 2 ? "Spayed" : "Neutered") : null,
                AgeInYears = Rates.Age(pet.BirthDate, DateTime.Today),
                AnnualMaximumDisplayValue = pet.Coverage.AnnualMax,
                Deductible = pet.Coverage.Deductible,
                CopayDisplayValue = pet.Coverage.Reimbursement,
                DrugDentalDisplayValue = pet.Coverage.RxOption ? "Included" : "Opted Out",
                WellnessShortDisplay = policy.HideWellness ? "None" : priced.WellnessShortDisplay,
                RemainingWellnessDisplay = Rates.Money(left.Wellness),
                DentalIllnessMaxDisplay = Rates.Money(rates.DentalIllnessMax),
                RemainingDentalDisplay = Rates.Money(left.Dental),
                AccWaitingPeriodEndDate = pet.StartDate.AddDays(rates.WaitingDays["Accident"]),
                PetCoverageEndDate = pet.Active ? policy.EndDate : pet.EndDate,
                PetDetails = Pictures(new[] { pet })
            };
        }

        /// <summary>A sent file: FILE_NAME and base64 FILE_BYTES, a JPG, PNG or PDF within the size limit.</summary>
        public static (string Name, byte[] Bytes) ReadFile(PortalData data, Dictionary<string, object> file)
        {
            var name = file != null && file.TryGetValue("FILE_NAME", out var n) ? Convert.ToString(n) : null;
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(file != null && file.TryGetValue("FILE_BYTES", out var b) ? Convert.ToString(b) : "");
            }
            catch (FormatException)
            {
                throw new Refusal("The file could not be read.");
            }
            if (string.IsNullOrWhiteSpace(name) || !FileTypes.Contains(Path.GetExtension(name).ToLowerInvariant()))
            {
                throw new Refusal("Only JPG, PNG and PDF files can be sent.", ExceptionEnums.InValidFileTypeException);
            }
            if (bytes.Length == 0 || bytes.Length > data.Rates.MaxUploadBytes)
            {
                throw new Refusal($"Files must hold data and be at most {data.Rates.MaxUploadBytes / 1048576} MB.", ExceptionEnums.FileSizeLimitException);
            }
            return (name, bytes);
        }

        public static void AddVersion(PortalData data, Policy policy, DateTime effective, string reason, string by) =>
            policy.Versions.Add(new PolicyVersion
            {
                Number = policy.Versions.Count + 2, Effective = Noon(effective), Reason = reason, By = by, BilledAmount = data.Rates.Totals(policy).Billed
            });

        private static AddressPetParentDto Address(Policy policy) => new AddressPetParentDto
        {
            PhysicalAddress = policy.PhysicalAddress,
            BillingAddress = policy.BillingAddressSame ? policy.PhysicalAddress : policy.BillingAddress,
            BillingAddressSame = policy.BillingAddressSame,
            RatingZipCode = policy.RatingZip,
            CanEndorsePolicy = !policy.Canceled && policy.Billing.PaymentType != Wire.PaymentPayroll
        };

        /// <summary>
        /// A change of the rating zip that changes the premium waits for ConfirmAddressChange; any other change is
        /// applied at once.
        /// </summary>
        private static object ChangeAddress(Call call)
        {
            var model = call.Body<ChangeAddressModel>() ?? new ChangeAddressModel();
            var policy = call.Policy(model.PolicyId);
            var errors = AddressProblems(call.Data, model);
            if (errors.Count > 0)
            {
                return new ChangeAddressResponse { ValidationErrors = errors };
            }
            var zip = model.RatingZip ?? model.Zip;
            var rates = call.Data.Rates;
            var prior = rates.Totals(policy);
            var next = rates.Totals(policy, zip);
            if (next.Billed == prior.Billed)
            {
                ApplyAddress(policy, model, zip);
                return new ChangeAddressResponse { PetParent = Address(policy), Modality = policy.Modality, ValidationErrors = new List<string>() };
            }
            var share = Rates.ProrationFactor(policy, DateTime.Today);
            return new ChangeAddressResponse
            {
                NeedsConfirmation = true,
                PetParent = Address(policy),
                PriorInsuranceTotal = prior.Insurance - prior.Discount,
                InsuranceTotal = next.Insurance - next.Discount,
                InsuranceFirstBill = Math.Round((next.Insurance - next.Discount - prior.Insurance + prior.Discount) * share, 2),
                PriorWellnessTotal = prior.Wellness,
                WellnessTotal = next.Wellness,
                Modality = policy.Modality,
                ValidationErrors = new List<string>()
            };
        }

        private static List<string> AddressProblems(PortalData data, ChangeAddressModel model)
        {
            var errors = new List<string>();
            void Check(string street, string city, string state, string zip, string which)
            {
                if (string.IsNullOrWhiteSpace(street) || string.IsNullOrWhiteSpace(city))
                {
                    errors.Add($"Please enter the {which} street and city.");
                }
                if (state == null || !data.States.ContainsKey(state))
                {
                    errors.Add($"Please choose the {which} state.");
                }
                if (!Regex.IsMatch(zip ?? "", @"^\d{5}(-\d{4})?$"))
                {
                    errors.Add($"Please enter a 5-digit {which} zip code.");
                }
            }
            Check(model.Street, model.City, model.State, model.Zip, "mailing");
            if (!model.BillingAddressSame)
            {
                Check(model.BillingStreet, model.BillingCity, model.BillingState, model.BillingZip, "billing");
            }
            return errors;
        }

        private static void ApplyAddress(Policy policy, ChangeAddressModel model, string ratingZip)
        {
            policy.PhysicalAddress = new AddressDto { Street = model.Street, Suite = model.Suite, City = model.City, State = model.State, Zip = model.Zip };
            policy.BillingAddressSame = model.BillingAddressSame;
            policy.BillingAddress = model.BillingAddressSame
                ? policy.PhysicalAddress
                : new AddressDto { Street = model.BillingStreet, Suite = model.BillingSuite, City = model.BillingCity, State = model.BillingState, Zip = model.BillingZip };
            policy.RatingZip = ratingZip;
        }

        private static BillingResponse BillingInfo(PortalData data, Policy policy)
        {
            var billing = policy.Billing;
            var totals = data.Rates.Totals(policy);
            var (start, end) = Rates.BillingPeriod(policy, DateTime.Today);
            BillingScheduleDto Bill(DateTime day) => new BillingScheduleDto
            {
                BillDate = Noon(day), BillAmount = totals.Billed, InsuranceAmount = totals.Insurance - totals.Discount, TotalAmount = totals.Billed
            };
            var card = billing.CardNumber ?? "";
            var methods = new Dictionary<string, int> { ["Check by mail"] = Wire.ReimbursementMail, ["Direct deposit"] = Wire.ReimbursementDirectDeposit };
            return new BillingResponse
            {
                PolicyNumber = policy.Number,
                PolicyCanceled = policy.Canceled,
                EmailAddress = policy.HolderEmail,
                ContactNumber = policy.Phone,
                RatingZipCode = policy.RatingZip,
                PaymentModalityDescription = policy.Modality,
                BilledAmount = totals.Billed,
                InsuranceBilledAmount = totals.Insurance - totals.Discount,
                WellnessBilledAmount = totals.Wellness,
                PreviousPayment = Bill(start),
                NextPayment = policy.Canceled ? null : Bill(end),
                PaymentTypeValue = billing.PaymentType,
                CreditCardNumberMasked = Mask(billing.CardNumber),
                CreditCardExpirationMonth = billing.CardNumber == null ? (int?)null : billing.CardMonth,
                CreditCardExpirationYear = billing.CardNumber == null ? (int?)null : billing.CardYear,
                CreditCardType = card.StartsWith("4") ? "Visa" : card.StartsWith("5") ? "MasterCard" : card.StartsWith("3") ? "American Express" : card.StartsWith("6") ? "Discover" : null,
                EftRoutingNumberMasked = Mask(billing.PaymentType == Wire.PaymentBank ? billing.RoutingNumber : billing.ReimbursementRouting),
                EftBankAccountNumberMasked = Mask(billing.PaymentType == Wire.PaymentBank ? billing.AccountNumber : billing.ReimbursementAccount),
                ReimbursementMethod = billing.ReimbursementMethod,
                ReimbursementTypeDisplayText = billing.ReimbursementMethod == Wire.ReimbursementMail ? "Check by mail" : "Direct deposit",
                ReimbursementMethodDescriptions = methods.ToDictionary(m => (int?)m.Value, m => m.Key),
                ReimbursementMethodOptions = methods.ToList(),
                ReimbursementEftAccountTypeOptions = new[] { "Checking", "Savings" }.Select(t => new KeyValuePair<string, string>(t, t)).ToList(),
                CreditCardExpirationMonthOptions = Enumerable.Range(1, 12).Select(m => new KeyValuePair<string, string>(m.ToString("00"), m.ToString())).ToList(),
                CreditCardExpirationYearOptions = Enumerable.Range(DateTime.Today.Year, 10).Select(y => new KeyValuePair<string, string>(y.ToString(), y.ToString())).ToList()
            };
        }

        private static string Digits(string text) => new string((text ?? "").Where(char.IsDigit).ToArray());

        private static string Mask(string number) =>
            string.IsNullOrEmpty(number) || number.Length < 4 ? null : new string('*', number.Length - 4) + number.Substring(number.Length - 4);

        private static bool Luhn(string number)
        {
            if (number.Length < 13 || number.Length > 19)
            {
                return false;
            }
            var sum = number.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d);
            return sum % 10 == 0;
        }

        /// <summary>A 9-digit ABA routing number (its check digit holds) and a 4 to 17 digit account number.</summary>
        private static bool BankValid(string routing, string account)
        {
            var r = Digits(routing);
            if (r.Length != 9 || r != routing?.Trim() || !Regex.IsMatch(account?.Trim() ?? "", @"^\d{4,17}$"))
            {
                return false;
            }
            var d = r.Select(c => c - '0').ToArray();
            return (3 * (d[0] + d[3] + d[6]) + 7 * (d[1] + d[4] + d[7]) + d[2] + d[5] + d[8]) % 10 == 0;
        }
    }
}
