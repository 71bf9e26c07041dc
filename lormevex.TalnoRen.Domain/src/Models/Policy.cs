/*
 * Holds a policy's costs and limit lists, keeping a currency-formatted string for insurance cost
 * and wellness rewards in step with each assignment.
 */
using System.Collections.Generic;

namespace lormevex.TalnoRen.Domain.Models
{
    public class Policy
    {
        #region Properties
        /// <summary>
        /// Public fields: writing them directly leaves the currency strings stale.
        /// </summary>
        public double _insuranceCost;
        public double _wellnessRewards;

        public double MonthlyTotal { get; set; }

        public double InsuranceCost
        {
            get { return _insuranceCost; }
            set
            {
                _insuranceCost = value;
                // Formats with the current culture's currency pattern, so 12.5 reads "$12.50"
                // under en-US.
                InsuranceCostInCurrency = _insuranceCost.ToString("C");
            }
        }

        /// <summary>
        /// Writable on its own; the next InsuranceCost assignment overwrites it.
        /// </summary>
        public string InsuranceCostInCurrency { get; set; }

        public string WellnessRewardsInCurrency { get; set; }

        public double WellnessRewards
        {
            get { return _wellnessRewards; }
            set
            {
                _wellnessRewards = value;
                WellnessRewardsInCurrency = _wellnessRewards.ToString("C");
            }
        }

        public IList<int> ReimbursementLimits { get; set; }

        public IList<int> DeductibleLimits { get; set; }

        public IList<int> ReimbursementPercentageLimits { get; set; }

        public IList<int> WellnessRewardsLimits { get; set; }

        public double PrescriptionDrugCoverageEstimate { get; set; }

        #endregion Properties
    }
}
