/*
 * Converts pet, claim, message and coverage data from service models into the app's display
 * models, as extension methods. A pet is built in two steps: MapPetSummaryDtoToMyPet creates the
 * MyPet with identity, sex, breed and active flag. MapPetDetailsResponseToMyPet then fills that
 * same instance with coverage display strings, remaining-coverage ratios, a description and its
 * open claims. Claims go through MapClaimSummaryDtoToClaim and pre-existing conditions through
 * MapPreExistingConditions. Dates read from the service pass through ConvertToZalrivioDateTime,
 * and ratios come from CalculateRemainingPercentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.DTO;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;

namespace lormevex.TalnoRen.Domain.Helpers
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Any species text other than "dog" (in any case) becomes Cat, and any sex other than
        /// "Male" becomes Female. Amounts come from NewPetCoverage when the pet is new or its
        /// coverage or wellness changed, else from CurrentPetCoverage, formatted as currency in the
        /// current culture, e.g. 25 gives "$25.00" under en-US. WellnessStatus is "NEW" when
        /// wellness was added, "UPDATED" when it was only changed, otherwise empty; InsuranceStatus
        /// uses the new-pet and insurance-changed flags the same way.
        /// </summary>
        public static MyPet MapChangeCoveragePetSummaryToMyPet(this PetData data) =>
            new MyPet
            {
                Species = data.Species.Equals("dog", StringComparison.CurrentCultureIgnoreCase) ? Species.Dog : Species.Cat,
                Age = data.Age,
                IsNew = data.IsNewPet,
                Id = data.PetId,
                Sex = data.Sex.Equals("Male", StringComparison.CurrentCultureIgnoreCase) ? Sex.Male : Sex.Female,
                Name = data.Name,
                PetIndex = data.PetIndex,
                Policy = new Policy
                {
                    WellnessRewardsInCurrency = data.IsNewPet || data.ChangedCoverage || data.WellnessAdded || data.WellnessChanged ? data.NewPetCoverage.WellnessAmount.ToString("C") : data.CurrentPetCoverage.WellnessAmount.ToString("C"),
                    InsuranceCostInCurrency = data.IsNewPet || data.ChangedCoverage || data.WellnessAdded || data.WellnessChanged ? data.NewPetCoverage.InsuranceAmount.ToString("C") : data.CurrentPetCoverage.InsuranceAmount.ToString("C")
                },
                WellnessStatus = data.WellnessAdded ? "NEW" : data.WellnessChanged ? "UPDATED" : "",
                InsuranceStatus = data.IsNewPet ? "NEW" : data.InsuranceChanged ? "UPDATED" : ""
            };

        /// <summary>
        /// Species and Sex arrive as enum numbers and are cast directly, so 1 gives Cat and 2 gives
        /// Dog; a null species falls back to Dog and a null sex to Male. A missing original start
        /// date becomes DateTime.MinValue, while missing waiting-period end dates stay null.
        /// </summary>
        public static MyPet MapPetSummaryDtoToMyPet(this PetSummaryDto data) =>
            new MyPet
            {
                Id = data.PetId,
                Name = data.Name,
                Species = (Species)(data.Species ?? (int)Species.Dog),
                Sex = (Sex)(data.Sex ?? (int)Sex.Male),
                MemberSince = data.PetOriginalStartDate == null ? DateTime.MinValue : data.PetOriginalStartDate.Value.ConvertToZalrivioDateTime(),
                IsActive = data.IsActive,
                AccidentPeriodEndDate = data.lormevex_accwaitingperiodenddate?.ConvertToZalrivioDateTime(),
                IllnessWaitingPeriodEndDate = data.lormevex_waitingperiodenddate?.ConvertToZalrivioDateTime(),
                OrthopedicWaitingPeriodEndDate = data.lormevex_orthowaitingperiodenddate?.ConvertToZalrivioDateTime(),
                Breed = data.Lormevex_petbreedidname
            };

        /// <summary>
        /// Fills in and returns the same MyPet it is given, not a copy. Sex, Breed, IsActive and
        /// Name should already be set, as MapPetSummaryDtoToMyPet does, because the description,
        /// policy end date and claims read them.
        /// </summary>
        public static MyPet MapPetDetailsResponseToMyPet(this PetDetailsResponse data, MyPet pet)
        {
            // PreExistingList must not be null, since the mapper enumerates it.
            pet.PreExistingConditions = MapPreExistingConditions(data.PreExistingList);
            pet.RemainingWellnessDisplay = data.RemainingWellnessDisplay;
            pet.Wellness = data.WellnessShortDisplay;
            pet.Deductible = data.Deductible;
            pet.DentalIllnessMaxDisplay = data.DentalIllnessMaxDisplay;
            pet.RemainingDentalDisplay = data.RemainingDentalDisplay;
            pet.ProductVersion = data.ProductVersion;
            pet.AccidentCoverageDisplay = data.AccidentCoverageDisplay;
            pet.IllnessCoverageDisplay = data.IllnessCoverageDisplay;
            pet.ReimbursementPercentageDisplayValue = data.CopayDisplayValue;
            pet.AnnualMaximumDisplayValue = data.AnnualMaximumDisplayValue;
            pet.DrugDentalDisplayValue = data.DrugDentalDisplayValue;
            pet.SpayNeuterDisplayValue = data.SpayNeuterDisplayValue;
            pet.FixedText = data.FixedText;
            pet.CoverageRemaining = data.Pet.CoverageRemaining;
            pet.PriorDedRemainder = data.Pet.PriorDedRemainder;

            // Each ratio is remaining divided by total as a fraction, not a percentage: 250
            // remaining of a 1,000 total gives 0.25. See CalculateRemainingPercentage for
            // unparsable or zero totals.
            pet.AnnualReimbursementPercentageRemaining = CalculateRemainingPercentage(pet.CoverageRemaining, pet.AnnualMaximumDisplayValue);
            pet.DeductiblePercentageRemaining = CalculateRemainingPercentage(pet.PriorDedRemainder, pet.Deductible);
            pet.DentalIllnessPercentageRemaining = CalculateRemainingPercentage(pet.RemainingDentalDisplay, pet.DentalIllnessMaxDisplay);

            // Wellness counts as present only when its short display is non-blank and is neither
            // "None" nor "No", ignoring case.
            pet.PetHasWellness = !string.IsNullOrWhiteSpace(pet.Wellness) && !pet.Wellness.Equals("None", StringComparison.CurrentCultureIgnoreCase) && !pet.Wellness.Equals("No", StringComparison.CurrentCultureIgnoreCase);

            // Without wellness, WellnessPercentageRemaining keeps whatever value the pet already
            // had.
            if (pet.PetHasWellness)
            {
                pet.WellnessPercentageRemaining = CalculateRemainingPercentage(pet.RemainingWellnessDisplay, pet.Wellness);
            }

            // An end date is set only for inactive pets; active pets keep whatever PolicyEndDate
            // they already had.
            if (!pet.IsActive)
            {
                pet.PolicyEndDate = data.PetCoverageEndDate?.ConvertToZalrivioDateTime();
            }

            // Sex is written by its enum name: Male with breed "B" and fixed text "F" gives "Male,
            // B, F", and blank fixed text drops the last part, giving "Male, B".
            pet.Description = pet.Sex + ", " + pet.Breed + (string.IsNullOrWhiteSpace(data.FixedText) ? "" : ", " + data.FixedText);
            pet.InsuranceTypeDisplayValue = data.InsuranceTypeDisplayValue;
            // A pet is accident-only when its illness coverage display reads "no", ignoring case.
            pet.AccidentOnly = string.Equals(data.IllnessCoverageDisplay, "no", StringComparison.CurrentCultureIgnoreCase);
            
            var claims = new List<Claim>();
            // Completed claims are left out, and each open claim is stamped with this pet's name
            // and image. ClaimsList must not be null.
            foreach (var claim in data.ClaimsList.Where(a => !string.Equals(a.ClaimPortalStatus, "complete", StringComparison.OrdinalIgnoreCase)).ToList())
            {
                var iClaim = claim.MapClaimSummaryDtoToClaim();
                iClaim.PetName = pet.Name;
                iClaim.PetImageSource = pet.ImageResource;

                claims.Add(iClaim);
            }

            // The pet's claims are replaced, not appended to.
            pet.Claims = claims;

            return pet;
        }

        /// <summary>
        /// ClaimId must be GUID text, since new Guid throws FormatException otherwise.
        /// ClaimPortalStatus must be non-null because it is lowered and searched. "complete" is
        /// matched ignoring case for both Active and IsCompleted, while "Pending" and "Hold" are
        /// case-sensitive substrings. Any status containing "Pending" is titled "Pending Info";
        /// other statuses are shown as they are.
        /// </summary>
        public static Claim MapClaimSummaryDtoToClaim(this ClaimSummaryDto data)
        {
            var claim = new Claim
            {
                Number = data.ClaimNumber,
                PetId = data.PetId,
                ServiceDate = data.DateOfServiceTo == null ? DateTime.MinValue : data.DateOfServiceTo.Value.ConvertToZalrivioDateTime(),
                StartOfService = data.DateOfServiceFrom == null ? DateTime.MinValue : data.DateOfServiceFrom.Value.ConvertToZalrivioDateTime(),
                Id = new Guid(data.ClaimId),
                Active = !string.Equals(data.ClaimPortalStatus, "complete", StringComparison.InvariantCultureIgnoreCase),
                IsCompleted = data.ClaimPortalStatus.ToLower().Equals("complete"),
                IsPending = data.ClaimPortalStatus.Contains("Pending"),
                IsHold = data.ClaimPortalStatus.Contains("Hold"),
                ProviderName = data.HospitalName,
                ClaimDiagnosis = data.Diagnosis,
                MessageCount = data.MessagesCount,
                HasMessages = data.MessagesCount != 0,
                ReviewStatus = new ClaimReview
                {
                    Title = data.ClaimPortalStatus.Contains("Pending") ? "Pending Info" : data.ClaimPortalStatus
                }
            };

            // Exactly one date is shown. A single-day visit, or one with both dates missing since
            // both are then MinValue, shows only the service date; a range shows only the start
            // date.
            if (claim.ServiceDate == claim.StartOfService)
            {
                claim.IsStartDateVisible = false;
                claim.IsServiceDateVisible = true;
            }
            else
            {
                claim.IsStartDateVisible = true;
                claim.IsServiceDateVisible = false;
            }

            return claim;
        }

        /// <summary>
        /// A null response yields ShowEOB false and no messages. The newest message comes first and
        /// is marked unread, followed by the old messages marked read, in their given order.
        /// </summary>
        public static ClaimDetails MapClaimDetailResponseToClaimDetail(this ClaimDetailsResponse data)
        {
            const string carriageReturn = "\r";
            const string lineFeed = "\n";

            var messages = new List<Message>();

            if (data != null)
            {
                if (data.NewestMessage is object)
                {
                    // Leading carriage returns and line feeds are stripped, and a body that is
                    // then blank is dropped. For example "\r\nHi" becomes "Hi", while "\r\n\r\n"
                    // is dropped.
                    var newMessage = new Message
                    {
                        Body = data.NewestMessage.MessageText?.TrimStart(carriageReturn[0], lineFeed[0]),
                        Date = data.NewestMessage.ActualEnd?.ConvertToZalrivioDateTime(),
                        Subject = data.NewestMessage.Subject,
                        ReadState = false
                    };

                    if (!string.IsNullOrWhiteSpace(newMessage.Body))
                    {
                        messages.Add(newMessage);
                    }
                }

                // OldMessages must not be null whenever a response is given.
                foreach (PetParentMessageDto item in data.OldMessages)
                {
                    var msg = new Message
                    {
                        Body = item.MessageText?.TrimStart(carriageReturn[0], lineFeed[0]),
                        Date = item.ActualEnd?.ConvertToZalrivioDateTime(),
                        Subject = item.Subject,
                        ReadState = true
                    };

                    if (!string.IsNullOrWhiteSpace(msg.Body))
                    {
                        messages.Add(msg);
                    }
                }
            }

            return new ClaimDetails
            {
                ShowEOB = data?.ShowEob ?? false,
                Messages = messages
            };
        }

        /// <summary>
        /// The list must not be null; entries keep their order, and a missing first-noted date
        /// stays null.
        /// </summary>
        public static List<PreExistingCondition> MapPreExistingConditions(this List<PreExistingConditionDto> data)
        {
            var dataList = new List<PreExistingCondition>();
            foreach (var item in data)
            {
                var x = new PreExistingCondition
                {
                    Condition = item.Description,
                    FirstNoted = item.FirstNoted?.ConvertToZalrivioDateTime(),
                    Status = item.StatusCodeDisplayValue
                };
                dataList.Add(x);
            }
            return dataList;
        }

        /// <summary>
        /// Messages are copied into a new list, so adding to or removing from the result's list
        /// leaves PetMessagesList untouched; PetMessagesList must not be null.
        /// </summary>
        public static ChangeCoveragePetSummary MapPetSummaryToChangeCoveragePetSummary(this PetChangesSummary data)
        {
            var result = new ChangeCoveragePetSummary();
            result.HeaderText = data.PetHeaderText;
            result.Messages = new List<string>();
            foreach (var item in data.PetMessagesList)
            {
                result.Messages.Add(item);
            }
            return result;
        }
    }
}
