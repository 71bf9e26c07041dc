/*
 * View-model for one pet that gathers identity, coverage, claim, policy and display values for
 * binding. Most members are auto-properties that raise no PropertyChanged, so a view sees their
 * changes only when it rebinds; only IsSelected, IsDeductiblePercentageRemainingVisible and
 * DeductiblePercentageRemaining notify. Status is computed from IsNew and IsUpdating on each read,
 * and DeductiblePercentageRemaining drives the deductible visibility flag.
 */
using BraraRa.Models.DTO;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Resources;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Domain.Models
{
    public class MyPet : ViewModelBase
    {
        #region Constructors

        public MyPet()
        {

        }

        #endregion Constructors

        #region Properties

        public string Id { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public string Description { get; set; }

        public ImageSource ImageResource { get; set; }

        public bool IsNew { get; set; }

        public bool IsUpdating { get; set; }

        /// <summary>
        /// IsNew wins over IsUpdating: both true gives "New", only IsUpdating gives "Updated",
        /// neither gives an empty string; no notification follows changes to either flag.
        /// </summary>
        public string Status
        {
            get
            {
                string status = "";

                if (IsNew)
                {
                    status = "New";
                }
                else if (IsUpdating)
                {
                    status = "Updated";
                }

                return status;
            }
        }

        public string WellnessStatus { get; set; }

        public string InsuranceStatus { get; set; }

        #region Policy Dashboard Progress

        /// <summary>
        /// Null until assigned, like every reference-typed property here.
        /// </summary>
        public CoverageItemProgress ReimbursementLimitProgress { get; set; }

        public CoverageItemProgress DeductibleProgress { get; set; }

        public CoverageItemProgress WellnessRewardsProgress { get; set; }

        #endregion Policy Dashboard Progress

        #region Coverage Details

        public CoverageItem AccidentCoverage { get; set; }

        public CoverageItem IllnessCoverage { get; set; }

        public CoverageItem ReimbursementPercentage { get; set; }

        public CoverageItem PrescriptionDrugCoverage { get; set; }

        public List<Claim> Claims { get; set; }

        public DateTime MemberSince { get; set; }

        /// <summary>
        /// Nullable, unlike MemberSince and PolicyStartDate, so an absent end date reads as null
        /// rather than DateTime.MinValue.
        /// </summary>
        public DateTime? PolicyEndDate { get; set; }

        public List<PreExistingCondition> PreExistingConditions { get; set; }

        public List<CoverageItem> StartDateAndWaitPeriods { get; set; }
        #endregion Coverage Details

        public int PetIndex { get; set; }

        public string SpayNeuterDisplayValue { get; set; }

        public Sex Sex { get; set; }

        public Species Species { get; set; }

        public Policy Policy { get; set; }

        public int Age { get; set; }
        public string Breed { get; set; }

        public bool VetVisitWithinLast12Months { get; set; }

        /// <summary>
        /// A public field: writing it directly skips Set, so no PropertyChanged is raised.
        /// </summary>
        public bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set raises PropertyChanged only when the new value differs, so selecting an
                // already selected pet sends nothing.
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// Kept whole beside the flattened properties; nothing here keeps the two in step.
        /// </summary>
        public PetSummaryDto PetSummaryDto { get; set; }

        public PetDetailsResponse PetDetailsResponse { get; set; }

        /// <summary>
        /// These period and renewal ends are nullable; PolicyStartDate is not, so an unset start
        /// reads as DateTime.MinValue.
        /// </summary>
        public DateTime? AccidentPeriodEndDate { get; set; }

        public DateTime? IllnessWaitingPeriodEndDate { get; set; }

        public DateTime? OrthopedicWaitingPeriodEndDate { get; set; }

        public DateTime PolicyStartDate { get; set; }

        public DateTime? PolicyRenewalDate { get; set; }

        public string _remainingWellnessDisplay;
        /// <summary>
        /// Plain wrapper over a public field, with no notification on either path.
        /// </summary>
        public string RemainingWellnessDisplay
        {
            get { return _remainingWellnessDisplay; }
            set { _remainingWellnessDisplay = value; }
        }
        public bool IsWellnessVisible { get; set; }

        public bool _isDeductiblePercentageRemainingVisible;
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsDeductiblePercentageRemainingVisible
        {
            get { return _isDeductiblePercentageRemainingVisible; }
            set
            {
                _isDeductiblePercentageRemainingVisible = value;
                RaisePropertyChanged(nameof(IsDeductiblePercentageRemainingVisible));
            }
        }


        public string Wellness { get; set; }
        public string Deductible { get; set; }
        public string DentalIllnessMaxDisplay { get; set; }


        public string RemainingDentalDisplay { get; set; }
        public int ProductVersion { get; set; }
       
        public string AccidentCoverageDisplay { get; set; }
        public decimal CoverageRemaining { get; set; }
        public string IllnessCoverageDisplay { get; set; }
        public string ReimbursementPercentageDisplayValue { get; set; }
        public string AnnualMaximumDisplayValue { get; set; }
        public string DrugDentalDisplayValue { get; set; }
        public string FixedText { get; set; }
        public decimal PriorDedRemainder { get; set; }
        public decimal _deductiblePercentageRemaining;
        /// <summary>
        /// Setting this also drives the visibility flag, so the two stay consistent only when
        /// writes go through the property rather than the public field.
        /// </summary>
        public decimal DeductiblePercentageRemaining
        {
            get { return _deductiblePercentageRemaining; }
            set
            {
                _deductiblePercentageRemaining = value;

                // Decimal equality ignores scale, so 0 and 0.00 both hide; any other value,
                // including 0.01 or a negative one, shows.
                if (_deductiblePercentageRemaining == 0.00M)
                {
                    IsDeductiblePercentageRemainingVisible = false;
                }
                else
                {
                    IsDeductiblePercentageRemainingVisible = true;
                }
                // Raised after the visibility change, so listeners see the flag updated before the
                // percentage.
                RaisePropertyChanged(nameof(DeductiblePercentageRemaining));
            }
        }
        /// <summary>
        /// These percentage values carry no visibility logic of their own, unlike
        /// DeductiblePercentageRemaining.
        /// </summary>
        public decimal WellnessPercentageRemaining { get; set; }
        public decimal AnnualReimbursementPercentageRemaining { get; set; }
        public decimal DentalIllnessPercentageRemaining { get; set; }
        /// <summary>
        /// Independent flags; nothing here reconciles PetHasWellness, HideWellness and
        /// ShowWellnessPanel or ties them to IsWellnessVisible.
        /// </summary>
        public bool PetHasWellness { get; set; }
        public bool AccidentOnly { get; set; }
        public bool HideWellness { get; set; }
        public bool ShowWellnessPanel { get; set; }

        public string InsuranceTypeDisplayValue { get; set; }

        #endregion Properties
    }
}
