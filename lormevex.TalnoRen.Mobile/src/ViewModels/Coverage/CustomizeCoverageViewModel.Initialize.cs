/*
 * Fills the coverage screen for one pet from a single policy-details request. It fixes PetIndex,
 * then stops early when the service reports that the coverage cannot be adjusted. Otherwise it
 * turns the four option dictionaries into picker lists and copies the pet's pending and current
 * selections and amounts into the view model. The selections are written straight to fields, the
 * four row builders then run, and the prescription drug option is assigned last, through its
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain.Models;
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.Requests;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    public partial class CustomizeCoverageViewModel
    {
        /// <summary>
        /// Loads the plan options offered for the pet at petIndex (or the current PetIndex when
        /// null), with its pending and current coverage and their prices, and rebuilds the grids.
        /// Returns false when the pet's coverage cannot be adjusted here.
        /// </summary>
        public async Task<bool> InitializeViewModel(int? petIndex = null)
        {
            if (petIndex.HasValue)
            {
                // When petIndex is null, PetIndex keeps its earlier value, so calling again with
                // no argument reloads the same pet.
                PetIndex = petIndex.Value;
            }

            // One response carries the option lists, the pet list and the policy data that
            // everything below reads.
            var details = await ChangeCoverageManager.GetSelectAPolicyDetails(new GetSelectAPolicyCoverageDetailsRequest
            {
                PetIndex = PetIndex,
                RunRules = true
            });

            // Returning here comes before any other assignment, so a false result leaves
            // everything but PetIndex as it was loaded before.
            if (details.CantAdjustCoverage)
            {
                return false;
            }

            // First throws InvalidOperationException if the response holds no pet with this
            // PetIndex.
            var pet = details.PetParentData.Pets.First(a => a.PetIndex == PetIndex);
            var policy = details.PetParentData.PolicyData;
            // A pet with no current coverage is compared against an empty PetCoverageData. A pet
            // with no new coverage gets pending values equal to its current ones, so an unchanged
            // pet shows the same deductible in both.
            var current = pet.CurrentPetCoverage ?? new PetCoverageData();
            var pending = pet.NewPetCoverage ?? current;

            AnnualMaximumValidValues = ToValidValues(details.AnnualMaxOptions);
            DeductibleValidValues = ToValidValues(details.DeductibleOptions);
            ReimbursementPercentageValidValues = ToValidValues(details.CopayOptions);
            WellnessValidValues = ToValidValues(details.WellnessPlanOptions);

            // The pending selections and their *Original counterparts are set on the fields
            // directly, keeping the current coverage beside the pending one.
            _annualMaximum = pending.AnnualMax;
            _deductible = pending.Deductible;
            _reimbursementPercentage = pending.Reimbursement;
            _wellness = pending.Wellness;
            _annualMaximumOriginal = current.AnnualMax;
            _deductibleOriginal = current.Deductible;
            _reimbursementPercentageOriginal = current.Reimbursement;
            _wellnessOriginal = current.Wellness;

            IsNewPet = pet.IsNewPet;
            PetName = pet.Name;
            PetDescription = pet.Breed;
            // Any species other than dog, compared case-insensitively under the current culture,
            // gets the feline image, and so does a null species.
            PetImageResource = string.Equals(pet.Species, "dog", StringComparison.CurrentCultureIgnoreCase)
                ? ImageSource.FromFile("caninedefault")
                : ImageSource.FromFile("felinedefault");
            Modality = policy.Modality;
            ModalityShort = policy.ModalityShort;
            InsuranceChanged = pet.InsuranceChanged;
            InsuranceTotal = pending.InsuranceAmount;
            CurrentInsuranceTotal = current.InsuranceAmount;
            WellnessRewardsTotal = pending.WellnessAmount;
            CurrentWellnessRewardsTotal = current.WellnessAmount;
            PrescriptionDrugCoverageTotal = pending.RxPremium;
            TotalCost = pending.TotalAmount;
            CurrentTotalCost = current.TotalAmount;
            WellnessFirstBill = policy.WellnessFirstBill;
            // The back-pay note shows only for a positive first bill; zero or a negative amount
            // hides it.
            WellnessBackPayPresent = policy.WellnessFirstBill > 0;

            // These run only after the valid-value lists and the selections above are in place.
            GetReimbursementLimitData();
            getDeductibleLimitsRowData();
            GetReimbursementPercentageLimits();
            GetWellnessRewardsRowData();

            // Set last: a change here saves the pending selection above and loads again.
            PrescriptionDrugCoverage = pending.RxOption;
            return true;
        }

        /// <summary>
        /// The service sends each option list as display text to value.
        /// </summary>
        static List<ValidValue<string>> ToValidValues(IDictionary<string, string> options)
        {
            // A null option list gives an empty list rather than throwing, so its picker simply
            // has no choices.
            return (options ?? new Dictionary<string, string>())
                .Select(a => new ValidValue<string> { DisplayText = a.Key, Value = a.Value })
                .ToList();
        }
    }
}
