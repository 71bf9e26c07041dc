// Stand-in for the portal's data store: the data of the portal API and the alert server, seeded from
// portal-data.json at each start and changed by the calls, plus the rates that every premium is computed from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.DTO;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;
using Newtonsoft.Json;

namespace PortalStandIn
{
    public sealed class PortalData
    {
        public AlertStatus Alert { get; set; }
        public VersionPolicy Versions { get; set; }
        public Rates Rates { get; set; }
        /// <summary>While set, the portal API drops each connection unanswered, as an unreachable portal does.</summary>
        public bool ApiUnreachable { get; set; }
        public List<Account> Accounts { get; set; }
        public List<Policy> Policies { get; set; }
        public Dictionary<string, string> States { get; set; }
        public List<Clinic> Clinics { get; set; }
        public List<DiagnosisList> Diagnoses { get; set; }
        public List<BreedAndGroups> DogBreeds { get; set; }
        public List<BreedAndGroups> CatBreeds { get; set; }
        /// <summary>The image shown for a page of an uploaded PDF (no PDF renderer here).</summary>
        public byte[] PdfPageImage { get; set; }

        // Live state of a run.
        public Dictionary<string, SignIn> SignIns { get; } = new Dictionary<string, SignIn>();
        public List<SentEmail> Outbox { get; } = new List<SentEmail>();
        public List<SendQuestionModel> Questions { get; } = new List<SendQuestionModel>();
        public List<ClaimSession> ClaimSessions { get; } = new List<ClaimSession>();
        public List<CoverageSession> CoverageSessions { get; } = new List<CoverageSession>();

        public static PortalData Load(string path) => Json.Read<PortalData>(System.IO.File.ReadAllText(path));

        public Account Account(string username) =>
            Accounts.FirstOrDefault(a => string.Equals(a.Username, username?.Trim(), StringComparison.OrdinalIgnoreCase));

        public IEnumerable<Policy> PoliciesOf(Account account) =>
            Policies.Where(p => p.Usernames.Contains(account.Username, StringComparer.OrdinalIgnoreCase));

        public int NextClaimNumber() =>
            Policies.SelectMany(p => p.Pets).SelectMany(p => p.Claims).Select(c => int.Parse(c.Number.Substring(1))).DefaultIfEmpty(100000).Max() + 1;
    }

    public sealed class AlertStatus
    {
        public bool AppOffline { get; set; }
        public bool IsScheduled { get; set; }
        public string StatusHeadline { get; set; }
        public string ScheduledDownTime { get; set; }
        public bool ShowAlert { get; set; }
        public string AlertMessage { get; set; }
    }

    /// <summary>Major app versions per platform ("Android", "iOS"): below Minimum forces an update.</summary>
    public sealed class VersionPolicy
    {
        public Dictionary<string, int> Minimum { get; set; }
        public Dictionary<string, int> Latest { get; set; }
    }

    public sealed class SignIn
    {
        public string Username;
        public TimeSpan Lifetime;
        public DateTime Expires;
    }

    public sealed class Account
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public bool IsActive { get; set; }
        public bool MustReset { get; set; }
        public string ActivationCode { get; set; }
        public int FailedAttempts { get; set; }
        public DateTime? LockedUntil { get; set; }
    }

    public sealed class Person
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Username { get; set; }
    }

    public sealed class Policy
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public string ContactId { get; set; }
        public string HolderEmail { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public Person SecondInsured { get; set; }
        public List<string> Usernames { get; set; } = new List<string>();
        /// <summary>Start of the current (yearly) term.</summary>
        public DateTime StartDate { get; set; }
        public bool Canceled { get; set; }
        /// <summary>"month" or "year".</summary>
        public string Modality { get; set; }
        public bool HideWellness { get; set; }
        public AddressDto PhysicalAddress { get; set; }
        public AddressDto BillingAddress { get; set; }
        public bool BillingAddressSame { get; set; }
        public string RatingZip { get; set; }
        public Billing Billing { get; set; }
        public List<Pet> Pets { get; set; } = new List<Pet>();
        public List<PolicyDocument> Documents { get; set; } = new List<PolicyDocument>();
        /// <summary>Purchased policy versions (changed coverage, new pets, rating-zip changes).</summary>
        public List<PolicyVersion> Versions { get; set; } = new List<PolicyVersion>();

        [JsonIgnore] public DateTime EndDate => StartDate.AddYears(1).AddDays(-1);
        [JsonIgnore] public DateTime RenewalDate => StartDate.AddYears(1);
        [JsonIgnore] public IEnumerable<Pet> ActivePets => Pets.Where(p => p.Active);
    }

    public sealed class Billing
    {
        /// <summary>PaymentTypes: 1 card, 2 bank (EFT), 3 payroll.</summary>
        public int PaymentType { get; set; }
        public string CardNumber { get; set; }
        public int CardMonth { get; set; }
        public int CardYear { get; set; }
        public string RoutingNumber { get; set; }
        public string AccountNumber { get; set; }
        /// <summary>ReimbursementMethodOptions: 1 check by mail, 3 direct deposit.</summary>
        public int ReimbursementMethod { get; set; }
        public string ReimbursementRouting { get; set; }
        public string ReimbursementAccount { get; set; }
        public string ReimbursementAccountType { get; set; }
    }

    public sealed class Pet
    {
        /// <summary>Lower-case GUID text, as the app compares it with Guid.ToString().</summary>
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>1 cat, 2 dog.</summary>
        public int Species { get; set; }
        /// <summary>1 male, 2 female.</summary>
        public int Sex { get; set; }
        public string Breed { get; set; }
        public DateTime? BirthDate { get; set; }
        public DateTime StartDate { get; set; }
        public bool Active { get; set; }
        public DateTime? EndDate { get; set; }
        public bool SpayNeuter { get; set; }
        public string Picture { get; set; }
        public PetCoverageData Coverage { get; set; }
        public List<PreExistingConditionDto> PreExisting { get; set; } = new List<PreExistingConditionDto>();
        public List<Claim> Claims { get; set; } = new List<Claim>();

        [JsonIgnore] public string SpeciesName => Species == 1 ? "Cat" : "Dog";
    }

    public sealed class Claim
    {
        public string Id { get; set; }
        public string Number { get; set; }
        /// <summary>Received, In Review, Pending Info, On Hold or Complete.</summary>
        public string Status { get; set; }
        public string Diagnosis { get; set; }
        public DateTime From { get; set; }
        public DateTime? To { get; set; }
        public decimal Amount { get; set; }
        public string Hospital { get; set; }
        /// <summary>The claims team's messages about the claim.</summary>
        public List<ClaimMessage> Messages { get; set; } = new List<ClaimMessage>();
        /// <summary>Illness (default), Dental or Wellness: which allowance pays it.</summary>
        public string Kind { get; set; }
    }

    public sealed class ClaimMessage
    {
        public string Subject { get; set; }
        public string Text { get; set; }
        public DateTime Date { get; set; }
    }

    public sealed class PolicyDocument
    {
        public string Name { get; set; }
        public string Key { get; set; }
        public string FileName { get; set; }
        public byte[] Bytes { get; set; }
    }

    public sealed class PolicyVersion
    {
        public int Number { get; set; }
        public DateTime Effective { get; set; }
        public string Reason { get; set; }
        public string By { get; set; }
        public decimal BilledAmount { get; set; }
    }

    public sealed class SentEmail
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Template { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string NewPassword { get; set; }
        public string UrlLink { get; set; }
    }

    /// <summary>A submit-a-claim session of one user, with the page images kept beside the session data.</summary>
    public sealed class ClaimSession
    {
        public Guid PolicyId;
        public string Username;
        public SubmitAClaimSessionData Session;
        public Dictionary<Guid, byte[]> Images = new Dictionary<Guid, byte[]>();
    }

    /// <summary>A change-coverage session of one policy: its pets with current and new coverage.</summary>
    public sealed class CoverageSession
    {
        public Guid Id;
        public Guid PolicyId;
        public string CreatedBy;
        public List<SessionPet> Pets = new List<SessionPet>();
        public bool? UseRenewal;
        public bool Converted;
        public DateTime Created;
    }

    public sealed class SessionPet : PetData
    {
        public DateTime? DateOfBirth { get; set; }
        public string BreedId { get; set; }
    }

    public sealed class WellnessPlan
    {
        public decimal Monthly { get; set; }
        public decimal Allowance { get; set; }
    }

    /// <summary>
    /// The rating table: premium = base(species) x (1 + AgeStep x age) x factors(annual max, deductible,
    /// reimbursement, rating zip) (+ Rx), wellness by plan; monthly figures, twelve times for a yearly policy.
    /// </summary>
    public sealed class Rates
    {
        private static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");

        public Dictionary<string, decimal> BaseMonthly { get; set; }
        public decimal AgeStep { get; set; }
        public Dictionary<string, decimal> AnnualMax { get; set; }
        public Dictionary<string, decimal> Deductible { get; set; }
        public Dictionary<string, decimal> Reimbursement { get; set; }
        public decimal RxMonthly { get; set; }
        public decimal AccidentOnlyFactor { get; set; }
        public Dictionary<string, WellnessPlan> Wellness { get; set; }
        /// <summary>By the first three digits of the rating zip; others 1.</summary>
        public Dictionary<string, decimal> ZipFactor { get; set; }
        public decimal MultiPetDiscount { get; set; }
        public decimal InstallmentFee { get; set; }
        public decimal DentalIllnessMax { get; set; }
        public Dictionary<string, int> WaitingDays { get; set; }
        public int MaxNewPetAge { get; set; }
        public int RenewalChoiceDays { get; set; }
        public int RenewalWarningDays { get; set; }
        public int MaxFailedAttempts { get; set; }
        public int LockoutMinutes { get; set; }
        public int MaxUploadBytes { get; set; }
        public PetCoverageData DefaultCoverage { get; set; }

        public static decimal Amount(string text) =>
            decimal.TryParse(text?.Replace("%", ""), NumberStyles.Currency, Us, out var value) ? value : 0m;

        public static string Money(decimal amount) =>
            amount == decimal.Truncate(amount) ? amount.ToString("$#,0", Us) : amount.ToString("$#,0.00", Us);

        public static int Age(DateTime? birthDate, DateTime on)
        {
            if (birthDate == null)
            {
                return 0;
            }
            var age = on.Year - birthDate.Value.Year;
            return birthDate.Value.Date > on.Date.AddYears(-age) ? age - 1 : age;
        }

        public decimal Zip(string zip) =>
            zip != null && zip.Length >= 3 && ZipFactor.TryGetValue(zip.Substring(0, 3), out var factor) ? factor : 1m;

        public static decimal Periods(string modality) => modality == "year" ? 12m : 1m;

        /// <summary>A copy of the coverage with its amounts for one billing period filled in.</summary>
        public PetCoverageData Price(PetCoverageData coverage, string species, int age, string zip, string modality, bool hideWellness)
        {
            var insurance = BaseMonthly[species] * (1 + AgeStep * age) * AnnualMax[coverage.AnnualMax] * Deductible[coverage.Deductible]
                            * Reimbursement[coverage.Reimbursement] * Zip(zip);
            if (coverage.InsuranceType == 2)
            {
                insurance *= AccidentOnlyFactor;
            }
            var rx = coverage.RxOption ? RxMonthly : 0m;
            var plan = Wellness[coverage.Wellness ?? "None"];
            var periods = Periods(modality);
            var priced = new PetCoverageData
            {
                AnnualMax = coverage.AnnualMax,
                Deductible = coverage.Deductible,
                Reimbursement = coverage.Reimbursement,
                Wellness = coverage.Wellness ?? "None",
                RxOption = coverage.RxOption,
                InsuranceType = coverage.InsuranceType == 0 ? 1 : coverage.InsuranceType,
                RxPremium = Math.Round(rx * periods, 2),
                InsuranceAmount = Math.Round((insurance + rx) * periods, 2),
                WellnessAmount = Math.Round(plan.Monthly * periods, 2),
                RxOptionDisplayValue = coverage.RxOption ? "Yes" : "No - Opted Out",
                WellnessShortDisplay = plan.Allowance > 0 ? Money(plan.Allowance) : "None",
                HideWellness = hideWellness
            };
            priced.TotalAmount = priced.InsuranceAmount + priced.WellnessAmount;
            return priced;
        }

        public PetCoverageData Price(Pet pet, Policy policy, string zip = null) =>
            Price(pet.Coverage, pet.SpeciesName, Age(pet.BirthDate, DateTime.Today), zip ?? policy.RatingZip, policy.Modality, policy.HideWellness);

        /// <summary>Billed figures of a period for the given pet amounts: discount for two or more pets, fee monthly.</summary>
        public (decimal Insurance, decimal Wellness, decimal Discount, decimal Fee, decimal Billed) Totals(IEnumerable<PetCoverageData> pets, string modality)
        {
            var list = pets.ToList();
            var insurance = list.Sum(p => p.InsuranceAmount);
            var wellness = list.Sum(p => p.WellnessAmount);
            var discount = list.Count > 1 ? Math.Round(insurance * MultiPetDiscount, 2) : 0m;
            var fee = list.Count > 0 && modality == "month" ? InstallmentFee : 0m;
            return (insurance, wellness, discount, fee, insurance - discount + wellness + fee);
        }

        public (decimal Insurance, decimal Wellness, decimal Discount, decimal Fee, decimal Billed) Totals(Policy policy, string zip = null) =>
            Totals(policy.ActivePets.Select(p => Price(p, policy, zip)), policy.Modality);

        /// <summary>The share of the current billing period left after the given day.</summary>
        public static decimal ProrationFactor(Policy policy, DateTime from)
        {
            var (start, end) = BillingPeriod(policy, from);
            return Math.Round((decimal)(end - from.Date).TotalDays / (decimal)(end - start).TotalDays, 4);
        }

        /// <summary>The billing period that holds the day: a month from the term's start day, or the term.</summary>
        public static (DateTime Start, DateTime End) BillingPeriod(Policy policy, DateTime day)
        {
            if (policy.Modality != "month")
            {
                return (policy.StartDate.Date, policy.RenewalDate.Date);
            }
            var start = policy.StartDate.Date;
            while (start.AddMonths(1) <= day.Date)
            {
                start = start.AddMonths(1);
            }
            return (start, start.AddMonths(1));
        }

        /// <summary>What the pet has left this term: complete claims pay after the deductible, at the
        /// reimbursement share, up to the annual maximum (dental up to its own limit); wellness claims from the plan.</summary>
        public (decimal Max, decimal Deductible, decimal Dental, decimal Wellness) Remaining(Pet pet, Policy policy)
        {
            decimal max = Amount(pet.Coverage.AnnualMax), deductible = Amount(pet.Coverage.Deductible), dental = DentalIllnessMax;
            var wellness = Wellness[pet.Coverage.Wellness ?? "None"].Allowance;
            var share = Amount(pet.Coverage.Reimbursement) / 100m;
            foreach (var claim in pet.Claims.Where(c => c.Status == "Complete" && c.From >= policy.StartDate.Date).OrderBy(c => c.From))
            {
                if (claim.Kind == "Wellness")
                {
                    wellness -= Math.Min(wellness, claim.Amount);
                    continue;
                }
                var fromDeductible = Math.Min(deductible, claim.Amount);
                deductible -= fromDeductible;
                var paid = Math.Min(max, Math.Round((claim.Amount - fromDeductible) * share, 2));
                if (claim.Kind == "Dental")
                {
                    paid = Math.Min(paid, dental);
                    dental -= paid;
                }
                max -= paid;
            }
            return (max, deductible, dental, wellness);
        }
    }

    /// <summary>
    /// Reads dates of the data file: "today", "today-200" or "today+3" (days from the start day, at noon, so
    /// calendar dates stay put in any time zone), or an ISO date; other dates as Newtonsoft reads them.
    /// </summary>
    public sealed class SeedDateConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(DateTime) || objectType == typeof(DateTime?);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.Value)
            {
                case null:
                    return objectType == typeof(DateTime) ? DateTime.MinValue : (object)null;
                case DateTime date:
                    return date;
                case DateTimeOffset offset:
                    return offset.LocalDateTime;
                case string text when text.StartsWith("today", StringComparison.Ordinal):
                    var days = text.Length > 5 ? int.Parse(text.Substring(5), CultureInfo.InvariantCulture) : 0;
                    return DateTime.SpecifyKind(DateTime.Today.AddDays(days).AddHours(12), DateTimeKind.Unspecified);
                case string text:
                    return DateTime.Parse(text, CultureInfo.InvariantCulture);
                default:
                    throw new JsonSerializationException("Not a date: " + reader.Value);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }
}
