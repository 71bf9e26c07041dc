/*
 * Holds policy-level totals and billing details: premium, discount, tax and first-bill amounts,
 * the installment fee, the payment method, dates and the state.
 */
using System;

namespace BraraRa.Models.ChangeCoverage
{
    public class PolicyData
    {
        /// <summary>
        /// Nullable, so a missing product version stays null rather than becoming 0.
        /// </summary>
        public int? ProductVersion { get; set; }

        public string Modality { get; set; }

        public string ModalityShort { get; set; }

        public decimal TotalPreventativeAmount { get; set; }

        public decimal TotalUndiscountedInsurancePremium { get; set; }

        public decimal TotalDiscounts { get; set; }

        public decimal TotalBilledAmount { get; set; }

        /// <summary>
        /// A nullable Guid, unlike the non-null PolicyId in PolicyVersionCcDto.
        /// </summary>
        public Guid? PolicyId { get; set; }

        public decimal InsuranceFirstBill { get; set; }

        public decimal WellnessFirstBill { get; set; }

        public decimal TotalFirstBill { get; set; }

        public decimal InstallmentFee { get; set; }

        public decimal BilledAmountPlusFees { get; set; }

        public DateTime EndorsementDate { get; set; }

        /// <summary>
        /// Enums.PaymentMethod allows only Credit or Ach.
        /// </summary>
        public Enums.PaymentMethod PaymentMethod { get; set; }

        public bool RenewalEndorsement { get; set; }

        public DateTime StartDate { get; set; }

        public decimal TotalTaxesAndFees { get; set; }

        public string State { get; set; }
    }
}
