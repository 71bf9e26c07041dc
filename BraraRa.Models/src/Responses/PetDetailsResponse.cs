/*
 * Gathers what is returned for one pet: its summary, hospitals, pre-existing conditions, claims,
 * and many coverage values already formatted as display strings. Most coverage figures are strings
 * rather than numbers, so any arithmetic on them needs parsing first.
 */
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class PetDetailsResponse
    {
        public PetSummaryDto Pet { get; set; }
        public List<AccountDto> HospitalList { get; set; }
        public List<PreExistingConditionDto> PreExistingList { get; set; }
        public string PetParentId { get; set; }
        public List<ClaimSummaryDto> ClaimsList { get; set; }
        /// <summary>
        /// ShowPreExisting is set independently; an empty PreExistingList does not change it here.
        /// </summary>
        public bool ShowPreExisting { get; set; }
        public string PlanType { get; set; }
        public string FixedText { get; set; }

        public string SexDisplayValue { get; set; }

        public string SpayNeuterDisplayValue { get; set; }

        /// <summary>
        /// AgeInYears is a whole number of years, not a display string like the neighbouring
        /// values.
        /// </summary>
        public int AgeInYears { get; set; }
        public string MarketingApprovalText { get; set; }

        public string AnnualMaximumDisplayValue { get; set; }
        //Deductible Value for display purposes
        public string Deductible { get; set; }
        public string CopayDisplayValue { get; set; }
        public string WellnessShortDisplay { get; set; }
        /// <summary>
        /// Both this date and AccWaitingPeriodEndDate are nullable and may be unset.
        /// </summary>
        public DateTime? PetCoverageEndDate { get; set; }
        public string DentalIllnessMaxDisplay { get; set; }
        public string RemainingWellnessDisplay { get; set; }
        public string RemainingDentalDisplay { get; set; }
        public int ProductVersion { get; set; }
        public DateTime? AccWaitingPeriodEndDate { get; set; }
        public string DrugDentalDisplayValue { get; set; }
        public string AccidentCoverageDisplay { get; set; }
        public string IllnessCoverageDisplay { get; set; }

        public List<PetDetails> PetDetails { get; set; }
        public string InsuranceTypeDisplayValue { get; set; }
    }
}
