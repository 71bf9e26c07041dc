/*
 * Holds one pet's coverage choices and prices. Deductible, annual max and reimbursement are
 * strings, while the wellness, discount, insurance, Rx and total amounts are decimals. Display
 * strings and flags sit alongside them.
 */
namespace BraraRa.Models.ChangeCoverage
{
    public class PetCoverageData
    {
        public string Deductible { get; set; }

        public string AnnualMax { get; set; }

        public string Reimbursement { get; set; }

        public string Wellness { get; set; }

        public decimal WellnessAmount { get; set; }
		
        public decimal DiscountAmount { get; set; }

        public decimal InsuranceAmount { get; set; }

        public bool RxOption { get; set; }

        public int InsuranceType { get; set; }

        public decimal TotalAmount { get; set; }

        public string RxOptionDisplayValue { get; set; }

        public string WellnessShortDisplay { get; set; }

        public decimal RxPremium { get; set; }

        public bool HideWellness { get; set; }
    }
}
