// Stand-in for the portal API's ChangeCoverage controller: a change session per policy (new pets, changed
// coverage, the renewal choice) that ends in a purchased policy version priced from the rating table.
using System;
using System.Collections.Generic;
using System.Linq;
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.ChangeCoverage.Enums;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace PortalStandIn
{
    public static class CoverageEndpoints
    {
        public static void Register(Routes routes)
        {
            routes.Auth("ChangeCoverage/GetSessionIdByPolicyId", call =>
            {
                var policy = call.Policy(call.Body<Guid>());
                return call.Data.CoverageSessions.FirstOrDefault(s => s.PolicyId == policy.Id && !s.Converted)?.Id ?? Guid.Empty;
            });
            routes.Auth("ChangeCoverage/CreateSession", call =>
            {
                var model = call.Body<CreateChangeCoverageSessionRequest>() ?? new CreateChangeCoverageSessionRequest();
                call.SameUser(model.CreatedBy);
                var policy = call.Policy(model.PolicyId);
                call.Data.CoverageSessions.RemoveAll(s => s.PolicyId == policy.Id);
                var session = new CoverageSession { Id = Guid.NewGuid(), PolicyId = policy.Id, CreatedBy = call.User.Username, Created = DateTime.Now };
                foreach (var pet in policy.ActivePets)
                {
                    session.Pets.Add(new SessionPet
                    {
                        PetIndex = session.Pets.Count, PetId = pet.Id, Name = pet.Name, Species = pet.SpeciesName, Sex = pet.Sex == 2 ? "Female" : "Male",
                        Breed = pet.Breed, BreedId = BreedId(call.Data, pet.SpeciesName, pet.Breed), DateOfBirth = pet.BirthDate,
                        Age = Rates.Age(pet.BirthDate, DateTime.Today), SpayNeuter = pet.SpayNeuter,
                        CurrentPetCoverage = Json.Copy(pet.Coverage), NewPetCoverage = Json.Copy(pet.Coverage)
                    });
                }
                call.Data.CoverageSessions.Add(session);
                return session.Id;
            });
            routes.Auth("ChangeCoverage/ValidateSession", call =>
            {
                var model = call.Body<ChangeCoverageValidateSessionRequest>() ?? new ChangeCoverageValidateSessionRequest();
                var session = call.Data.CoverageSessions.FirstOrDefault(s => s.Id == model.SessionId);
                if (session == null)
                {
                    return new ValidateChangeCoverageSessionResponse { SessionState = SessionState.NotFound, PolicyStatus = new GetPolicyStatusResponse() };
                }
                var policy = call.Policy(session.PolicyId);
                return new ValidateChangeCoverageSessionResponse
                {
                    SessionState = session.Converted ? SessionState.Converted : SessionState.Valid,
                    PolicyStatus = Status(call.Data, policy),
                    RenewalNeedsSet = !session.Converted && session.UseRenewal == null && (policy.RenewalDate.Date - DateTime.Today).TotalDays <= call.Data.Rates.RenewalChoiceDays
                };
            });
            routes.Auth("ChangeCoverage/GetPolicyStatus", call => Status(call.Data, call.Policy(call.Body<Guid>())));
            routes.Auth("ChangeCoverage/SetSessionToUseRenewalPolicy", call =>
            {
                var model = call.Body<SetSessionToUseRenewalPolicyRequest>() ?? new SetSessionToUseRenewalPolicyRequest();
                var (session, _) = Session(call, model.SessionId);
                if (session.PolicyId != model.PolicyId)
                {
                    throw new Refusal("This change belongs to another policy.");
                }
                session.UseRenewal = model.UseRenewal;
                return null;
            });
            routes.Auth("ChangeCoverage/GetPetInformationPageDetails", PetInformation);
            routes.Auth("ChangeCoverage/SavePetInformationDetails", SavePetInformation);
            routes.Auth("ChangeCoverage/GetSelectAPolicyCoverageDetails", call =>
            {
                var model = call.Body<GetSelectAPolicyCoverageDetailsRequest>() ?? new GetSelectAPolicyCoverageDetailsRequest();
                var (session, policy) = Session(call, model.SessionId);
                var pet = Pet(session, model.PetIndex);
                var rates = call.Data.Rates;
                var fixedPlan = !pet.IsNewPet && pet.CurrentPetCoverage.InsuranceType == 2;
                return new SelectAPolicyCoverageDetailsResponse
                {
                    PetParentData = ParentData(call.Data, session, policy),
                    AnnualMaxOptions = rates.AnnualMax.Keys.ToDictionary(k => k, k => k),
                    DeductibleOptions = rates.Deductible.Keys.ToDictionary(k => k, k => k),
                    CopayOptions = rates.Reimbursement.Keys.ToDictionary(k => k, k => k),
                    WellnessPlanOptions = rates.Wellness.Where(w => w.Key == "None" || !policy.HideWellness)
                        .ToDictionary(w => w.Key == "None" ? "None" : $"{w.Key} ({Rates.Money(w.Value.Allowance)} a year)", w => w.Key),
                    CantAdjustCoverage = fixedPlan,
                    AccidentOnlyReason = fixedPlan ? "Accident-only plans cannot be changed here." : null,
                    ValidationMessages = new List<string>()
                };
            });
            routes.Auth("ChangeCoverage/SavePetCoverage", SavePetCoverage);
            routes.Auth("ChangeCoverage/GetChangePolicySummaryData", call =>
            {
                var model = call.Body<GetChangeCoverageSummaryDataRequest>() ?? new GetChangeCoverageSummaryDataRequest();
                call.SameUser(model.UserName);
                var (session, policy) = Session(call, model.SessionId);
                return Summary(call.Data, session, policy);
            });
            routes.Auth("ChangeCoverage/CancelPetChanges", call =>
            {
                var model = call.Body<CancelPetChangesRequest>() ?? new CancelPetChangesRequest();
                var (session, policy) = Session(call, model.SessionId);
                var pet = Pet(session, model.PetIndex);
                if (pet.IsNewPet)
                {
                    session.Pets.Remove(pet);
                    session.Pets.ForEach(p => p.PetIndex = session.Pets.IndexOf(p));
                }
                else
                {
                    pet.NewPetCoverage = Json.Copy(pet.CurrentPetCoverage);
                    SetFlags(pet);
                }
                return Summary(call.Data, session, policy);
            });
            routes.Auth("ChangeCoverage/GetFinalizeData", call =>
            {
                var (session, policy) = Session(call, call.Body<Guid>());
                return new GetFinalizeDataResponse { PetParentData = ParentData(call.Data, session, policy), PetChangesSummaries = Changes(call.Data, session, policy) };
            });
            routes.Auth("ChangeCoverage/ConvertToPolicyAndPurchase", Purchase);
            routes.Auth("ChangeCoverage/GetSuccessData", call =>
            {
                var (session, policy) = Session(call, call.Body<Guid>());
                return new GetSuccessDataResponse { PetParentData = ParentData(call.Data, session, policy), PetChangesSummaries = Changes(call.Data, session, policy) };
            });
            routes.Auth("ChangeCoverage/GetSessionData", call =>
            {
                var session = call.Data.CoverageSessions.FirstOrDefault(s => s.Id == call.Body<Guid>());
                return new SessionDataResponse
                {
                    SessionState = session == null ? SessionState.NotFound : session.Converted ? SessionState.Converted : SessionState.Valid
                };
            });
            routes.Auth("ChangeCoverage/DeleteSession", call =>
            {
                var id = call.Body<Guid>();
                var owned = call.Data.PoliciesOf(call.User).Select(p => p.Id).ToList();
                call.Data.CoverageSessions.RemoveAll(s => s.Id == id && owned.Contains(s.PolicyId));
                return null;
            });
        }

        private static (CoverageSession Session, Policy Policy) Session(Call call, Guid sessionId)
        {
            var session = call.Data.CoverageSessions.FirstOrDefault(s => s.Id == sessionId) ?? throw new Refusal("Your change has ended. Please start again.");
            return (session, call.Policy(session.PolicyId));
        }

        private static SessionPet Pet(CoverageSession session, int petIndex) =>
            session.Pets.FirstOrDefault(p => p.PetIndex == petIndex) ?? throw new Refusal("That pet is not part of this change.");

        private static DateTime Endorsement(CoverageSession session, Policy policy) =>
            session.UseRenewal == true ? policy.RenewalDate.Date : session.Created.Date;

        /// <summary>Canceled and payroll-deduct policies can't be changed, nor one ending within the warning days (too
        /// close to its renewal).</summary>
        private static GetPolicyStatusResponse Status(PortalData data, Policy policy)
        {
            var state = policy.Canceled ? PolicyState.PolicyCanceled
                : policy.Billing.PaymentType == Wire.PaymentPayroll ? PolicyState.PayrollDeductPolicy
                : (policy.EndDate.Date - DateTime.Today).TotalDays <= data.Rates.RenewalWarningDays ? PolicyState.TooCloseToRenewal
                : (PolicyState)Wire.PolicyStateNone;
            return new GetPolicyStatusResponse
            {
                Valid = state == (PolicyState)Wire.PolicyStateNone, PolicyState = state,
                RenewalDate = PolicyEndpoints.Noon(policy.RenewalDate), HideWellness = policy.HideWellness
            };
        }

        private static string BreedId(PortalData data, string species, string breed) =>
            (species == "Cat" ? data.CatBreeds : data.DogBreeds).SelectMany(g => g.children).FirstOrDefault(b => b.name == breed)?.id.ToString();

        /// <summary>0 "select"; 1 under six months; 2 six to twelve months; n+2 for n years.</summary>
        private static int AgeOption(DateTime? birthDate, int maxAge)
        {
            if (birthDate == null || birthDate.Value.Year < 1900)
            {
                return 0;
            }
            var months = (DateTime.Today.Year - birthDate.Value.Year) * 12 + DateTime.Today.Month - birthDate.Value.Month - (DateTime.Today.Day < birthDate.Value.Day ? 1 : 0);
            return months < 6 ? 1 : months < 12 ? 2 : Math.Min(months / 12, maxAge) + 2;
        }

        /// <summary>The pet at PetIndex; AddPet gives the blank new pet of the session, adding one if there is none.</summary>
        private static object PetInformation(Call call)
        {
            var model = call.Body<GetChangeCoveragePetInformationRequest>() ?? new GetChangeCoveragePetInformationRequest();
            var (session, policy) = Session(call, model.SessionId);
            var maxAge = call.Data.Rates.MaxNewPetAge;
            SessionPet pet;
            if (model.AddPet)
            {
                pet = session.Pets.FirstOrDefault(p => p.IsNewPet && p.Name == null);
                if (pet == null)
                {
                    pet = new SessionPet { IsNewPet = true, PetIndex = session.Pets.Count, CurrentPetCoverage = new PetCoverageData { InsuranceType = 1 } };
                    session.Pets.Add(pet);
                }
            }
            else
            {
                pet = Pet(session, model.PetIndex);
            }
            var ages = new Dictionary<string, int> { ["Select an age"] = 0, ["Under 6 months"] = 1, ["6 to 12 months"] = 2 };
            for (var year = 1; year <= maxAge; year++)
            {
                ages[year == 1 ? "1 year" : year + " years"] = year + 2;
            }
            return new GetChangeCoveragePetInformationResponse
            {
                PetIndex = pet.PetIndex, PetName = pet.Name, Species = pet.Species, Gender = pet.Sex, Breed = pet.BreedId,
                SpayNeuter = pet.Name == null ? null : pet.SpayNeuter ? "Yes" : "No", DateOfBirth = pet.DateOfBirth, Age = AgeOption(pet.DateOfBirth, maxAge),
                PolicyType = 1, ValidationMessages = new List<string>(), AgeOptions = ages, RenewalDate = PolicyEndpoints.Noon(policy.RenewalDate),
                SpeciesValidValues = new Dictionary<string, string> { ["Dog"] = "Dog", ["Cat"] = "Cat" },
                GenderValidValues = new Dictionary<string, string> { ["Male"] = "Male", ["Female"] = "Female" },
                SpayNeuterValidValues = new Dictionary<string, string> { ["Yes"] = "Yes", ["No"] = "No" },
                DogBreeds = call.Data.DogBreeds, CatBreeds = call.Data.CatBreeds
            };
        }

        private static object SavePetInformation(Call call)
        {
            var model = call.Body<SaveChangeCoveragePetInformationRequest>() ?? new SaveChangeCoveragePetInformationRequest();
            var (session, policy) = Session(call, model.SessionId);
            var pet = Pet(session, model.PetIndex);
            var rates = call.Data.Rates;
            var errors = new List<string>();
            var species = new[] { "Dog", "Cat" }.FirstOrDefault(s => s.Equals(model.Species?.Trim(), StringComparison.OrdinalIgnoreCase));
            var breed = species == null ? null
                : (species == "Cat" ? call.Data.CatBreeds : call.Data.DogBreeds).SelectMany(g => g.children).FirstOrDefault(b => b.id.ToString() == model.Breed?.Trim());
            var age = Rates.Age(model.DateOfBirth, DateTime.Today);
            if (string.IsNullOrWhiteSpace(model.PetName) || model.PetName.Trim().Length > 30)
            {
                errors.Add("Please enter your pet's name (up to 30 characters).");
            }
            if (species == null)
            {
                errors.Add("Please choose dog or cat.");
            }
            if (model.Gender != "Male" && model.Gender != "Female")
            {
                errors.Add("Please choose your pet's gender.");
            }
            if (model.SpayNeuter != "Yes" && model.SpayNeuter != "No")
            {
                errors.Add("Please tell us if your pet is spayed or neutered.");
            }
            if (breed == null)
            {
                errors.Add("Please choose your pet's breed.");
            }
            if (model.DateOfBirth.Year < 1900 || model.DateOfBirth.Date > DateTime.Today)
            {
                errors.Add("Please enter your pet's date of birth.");
            }
            else if (pet.IsNewPet && age > rates.MaxNewPetAge)
            {
                errors.Add($"New pets can be at most {rates.MaxNewPetAge} years old.");
            }
            if (errors.Count > 0)
            {
                return errors;
            }
            pet.Name = model.PetName.Trim();
            pet.Species = species;
            pet.Sex = model.Gender;
            pet.SpayNeuter = model.SpayNeuter == "Yes";
            pet.BreedId = breed.id.ToString();
            pet.Breed = breed.name;
            pet.DateOfBirth = PolicyEndpoints.Noon(model.DateOfBirth);
            pet.Age = age;
            if (pet.IsNewPet)
            {
                var start = Endorsement(session, policy);
                pet.NewPetCoverage ??= Json.Copy(rates.DefaultCoverage);
                pet.AccStartDate = PolicyEndpoints.Noon(start.AddDays(rates.WaitingDays["Accident"]));
                pet.IllnessStartDate = PolicyEndpoints.Noon(start.AddDays(rates.WaitingDays["Illness"]));
                pet.OrthoStartDate = PolicyEndpoints.Noon(start.AddDays(rates.WaitingDays["Ortho"]));
            }
            return errors;
        }

        private static object SavePetCoverage(Call call)
        {
            var model = call.Body<SavePetCoverageRequest>() ?? new SavePetCoverageRequest();
            var (session, policy) = Session(call, model.SessionId);
            var pet = Pet(session, model.PetIndex);
            var rates = call.Data.Rates;
            var chosen = model.PetCoverage ?? new PetCoverageData();
            var wellness = chosen.Wellness ?? "None";
            if (!pet.IsNewPet && pet.CurrentPetCoverage.InsuranceType == 2)
            {
                throw new Refusal("Accident-only plans cannot be changed here.");
            }
            if (chosen.AnnualMax == null || !rates.AnnualMax.ContainsKey(chosen.AnnualMax) || chosen.Deductible == null || !rates.Deductible.ContainsKey(chosen.Deductible)
                || chosen.Reimbursement == null || !rates.Reimbursement.ContainsKey(chosen.Reimbursement) || !rates.Wellness.ContainsKey(wellness)
                || (policy.HideWellness && wellness != "None"))
            {
                throw new Refusal("That coverage is not offered.");
            }
            pet.NewPetCoverage = new PetCoverageData
            {
                AnnualMax = chosen.AnnualMax, Deductible = chosen.Deductible, Reimbursement = chosen.Reimbursement, Wellness = wellness,
                RxOption = chosen.RxOption, InsuranceType = pet.IsNewPet ? 1 : pet.CurrentPetCoverage.InsuranceType
            };
            SetFlags(pet);
            return null;
        }

        private static void SetFlags(SessionPet pet)
        {
            if (pet.IsNewPet)
            {
                return;
            }
            var current = pet.CurrentPetCoverage;
            var next = pet.NewPetCoverage;
            pet.InsuranceChanged = current.AnnualMax != next.AnnualMax || current.Deductible != next.Deductible
                                   || current.Reimbursement != next.Reimbursement || current.RxOption != next.RxOption;
            pet.WellnessAdded = (current.Wellness ?? "None") == "None" && next.Wellness != "None";
            pet.WellnessChanged = !pet.WellnessAdded && (current.Wellness ?? "None") != next.Wellness;
            pet.ChangedCoverage = pet.InsuranceChanged || pet.WellnessAdded || pet.WellnessChanged;
        }

        /// <summary>The session's pets (new pets once their details are saved) with both coverages priced, and the
        /// policy's figures: totals with the changes, and the first bill, the change's share of the current period.</summary>
        private static PetParentData ParentData(PortalData data, CoverageSession session, Policy policy)
        {
            var rates = data.Rates;
            PetCoverageData Price(PetCoverageData coverage, SessionPet pet) => coverage?.AnnualMax == null
                ? coverage
                : rates.Price(coverage, pet.Species, pet.Age, policy.RatingZip, policy.Modality, policy.HideWellness);
            var pets = session.Pets.Where(p => p.Name != null).Select(p =>
            {
                var copy = Json.Copy<PetData>(p);
                copy.CurrentPetCoverage = Price(p.CurrentPetCoverage, p);
                copy.NewPetCoverage = Price(p.NewPetCoverage, p);
                return copy;
            }).ToList();
            var before = rates.Totals(pets.Where(p => !p.IsNewPet).Select(p => p.CurrentPetCoverage), policy.Modality);
            var after = rates.Totals(pets.Select(p => p.IsNewPet || p.ChangedCoverage ? p.NewPetCoverage : p.CurrentPetCoverage), policy.Modality);
            var endorsement = Endorsement(session, policy);
            var share = session.UseRenewal == true ? 1m : Rates.ProrationFactor(policy, endorsement);
            var insuranceFirstBill = Math.Round((after.Insurance - after.Discount - before.Insurance + before.Discount) * share, 2);
            var wellnessFirstBill = Math.Round((after.Wellness - before.Wellness) * share, 2);
            return new PetParentData
            {
                Pets = pets,
                PolicyData = new PolicyData
                {
                    PolicyId = policy.Id, StartDate = PolicyEndpoints.Noon(policy.StartDate), EndorsementDate = PolicyEndpoints.Noon(endorsement),
                    RenewalEndorsement = session.UseRenewal == true, State = policy.PhysicalAddress?.State,
                    Modality = policy.Modality == "month" ? "monthly" : "annually", ModalityShort = policy.Modality,
                    PaymentMethod = policy.Billing.PaymentType == Wire.PaymentCard ? PaymentMethod.Credit : PaymentMethod.Ach,
                    TotalUndiscountedInsurancePremium = after.Insurance, TotalPreventativeAmount = after.Wellness, TotalDiscounts = after.Discount,
                    InstallmentFee = after.Fee, TotalTaxesAndFees = after.Fee, TotalBilledAmount = after.Billed, BilledAmountPlusFees = after.Billed,
                    InsuranceFirstBill = insuranceFirstBill, WellnessFirstBill = wellnessFirstBill, TotalFirstBill = insuranceFirstBill + wellnessFirstBill
                }
            };
        }

        private static GetChangeCoverageSummaryDataResponse Summary(PortalData data, CoverageSession session, Policy policy) => new GetChangeCoverageSummaryDataResponse
        {
            Modality = policy.Modality,
            PetParentData = ParentData(data, session, policy),
            PetPictureDetails = PolicyEndpoints.Pictures(policy.Pets.Where(p => p.Picture != null))
        };

        private static List<PetChangesSummary> Changes(PortalData data, CoverageSession session, Policy policy)
        {
            var period = policy.Modality;
            return ParentData(data, session, policy).Pets.Where(p => p.IsNewPet || p.ChangedCoverage).Select(p =>
            {
                var current = p.CurrentPetCoverage;
                var next = p.NewPetCoverage;
                var lines = new List<string>();
                void Line(string what, string from, string to)
                {
                    if (p.IsNewPet || from != to)
                    {
                        lines.Add(p.IsNewPet ? $"{what}: {to}" : $"{what}: {from} to {to}");
                    }
                }
                Line("Annual maximum", current.AnnualMax, next.AnnualMax);
                Line("Deductible", current.Deductible, next.Deductible);
                Line("Reimbursement", current.Reimbursement, next.Reimbursement);
                Line("Prescription drugs", current.RxOptionDisplayValue, next.RxOptionDisplayValue);
                Line("Wellness", current.Wellness, next.Wellness);
                Line("Premium per " + period, Rates.Money(current.TotalAmount), Rates.Money(next.TotalAmount));
                return new PetChangesSummary
                {
                    PetName = p.Name, PetId = p.PetId, PetMessagesList = lines,
                    PetHeaderText = p.IsNewPet ? $"{p.Name} is added" : $"{p.Name}'s coverage changes"
                };
            }).ToList();
        }

        /// <summary>
        /// Applies the session to the policy (new pets join it, changed coverage replaces the old) as a new policy
        /// version. A session begun on an earlier day restarts first; a card past its expiry can't pay the first bill.
        /// </summary>
        private static object Purchase(Call call)
        {
            var model = call.Body<ConvertToPolicyAndPurchaseRequest>() ?? new ConvertToPolicyAndPurchaseRequest();
            call.SameUser(model.ConvertedBy);
            var (session, policy) = Session(call, model.SessionId);
            if (session.Converted)
            {
                throw new Refusal("This change has already been purchased.");
            }
            var changed = session.Pets.Where(p => (p.IsNewPet && p.Name != null) || p.ChangedCoverage).ToList();
            if (changed.Count == 0)
            {
                throw new Refusal("There are no changes to purchase.");
            }
            if (session.UseRenewal != true && session.Created.Date < DateTime.Today)
            {
                session.Created = DateTime.Now;
                return new ConvertToPolicyAndPurchaseResponse { Errored = true, EndorsementInPast = true, PolicyFirstBillsAuthorized = true, PolicyId = policy.Id };
            }
            var billing = policy.Billing;
            var today = DateTime.Today;
            var authorized = billing.PaymentType == Wire.PaymentCard
                ? billing.CardNumber != null && billing.CardYear * 12 + billing.CardMonth >= today.Year * 12 + today.Month
                : billing.PaymentType == Wire.PaymentBank && billing.AccountNumber != null;
            if (!authorized)
            {
                return new ConvertToPolicyAndPurchaseResponse { Errored = true, PolicyFirstBillsAuthorized = false, PolicyId = policy.Id };
            }

            var parentData = ParentData(call.Data, session, policy);
            var endorsement = Endorsement(session, policy);
            foreach (var sessionPet in changed)
            {
                var coverage = new PetCoverageData
                {
                    AnnualMax = sessionPet.NewPetCoverage.AnnualMax, Deductible = sessionPet.NewPetCoverage.Deductible, Reimbursement = sessionPet.NewPetCoverage.Reimbursement,
                    Wellness = sessionPet.NewPetCoverage.Wellness, RxOption = sessionPet.NewPetCoverage.RxOption, InsuranceType = sessionPet.NewPetCoverage.InsuranceType
                };
                var pet = policy.Pets.FirstOrDefault(p => p.Id == sessionPet.PetId);
                if (pet == null)
                {
                    pet = new Pet { Id = Guid.NewGuid().ToString(), StartDate = PolicyEndpoints.Noon(endorsement), Active = true };
                    policy.Pets.Add(pet);
                    sessionPet.PetId = pet.Id;
                }
                pet.Name = sessionPet.Name;
                pet.Species = sessionPet.Species == "Cat" ? 1 : 2;
                pet.Sex = sessionPet.Sex == "Female" ? 2 : 1;
                pet.Breed = sessionPet.Breed;
                pet.BirthDate = sessionPet.DateOfBirth;
                pet.SpayNeuter = sessionPet.SpayNeuter;
                pet.Coverage = coverage;
            }
            PolicyEndpoints.AddVersion(call.Data, policy, endorsement, string.Join("; ", changed.Select(p => p.IsNewPet ? p.Name + " added" : p.Name + " coverage changed")), call.User.Username);
            session.Converted = true;
            var credit = parentData.PolicyData.TotalFirstBill < 0;
            return new ConvertToPolicyAndPurchaseResponse
            {
                Errored = false, PolicyConverted = true, PolicyFirstBillsAuthorized = true, PolicyId = policy.Id, PetParentData = parentData,
                ValidationMessages = new List<string>(),
                PurchaseResponse = new PurchaseEndorsementResponse
                {
                    PurchaseSuccess = true, CreditDelayed = credit,
                    CreditDelayedDate = credit ? PolicyEndpoints.Noon(Rates.BillingPeriod(policy, today).End) : (DateTime?)null
                }
            };
        }
    }
}
