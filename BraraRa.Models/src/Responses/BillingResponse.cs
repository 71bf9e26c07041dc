/*
 * Gathers billing details for one policy into a single reply: reimbursement choice, previous and
 * next scheduled payments, billed amounts, masked card and bank data, and option lists for form
 * inputs. It holds properties only, so every reference property stays null until something sets
 * it.
 */
using BraraRa.Models.DTO;
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class BillingResponse
    {
        public int? ReimbursementMethod { get; set; }
        /// <summary>
        /// Keys are nullable ints to match ReimbursementMethod, but a Dictionary throws on a null
        /// key, so a null method can't be looked up or stored here.
        /// </summary>
        public Dictionary<int?, string> ReimbursementMethodDescriptions { get; set; }

        public BillingScheduleDto PreviousPayment { get; set; }

        public BillingScheduleDto NextPayment { get; set; }

        /// <summary>
        /// These are three separate totals; nothing here keeps BilledAmount equal to the sum of the
        /// wellness and insurance amounts.
        /// </summary>
        public decimal BilledAmount { get; set; }
        public decimal WellnessBilledAmount { get; set; }
        public decimal InsuranceBilledAmount { get; set; }
        public string PaymentModalityDescription { get; set; }
        public string ContactNumber { get; set; }
        public bool PolicyCanceled { get; set; }
        public DateTime? CanceledDate { get; set; }
        public string PolicyNumber { get; set; }
        /// <summary>
        /// Only masked card and account values appear; the full numbers are not part of this type.
        /// </summary>
        public string CreditCardNumberMasked { get; set; }
        public int? CreditCardExpirationMonth { get; set; }
        public int? CreditCardExpirationYear { get; set; }
        public string EftBankAccountNumberMasked { get; set; }
        public string EftRoutingNumberMasked { get; set; }
        public string CreditCardType { get; set; }
        public int PaymentTypeValue { get; set; }
        public string ReimbursementTypeDisplayText { get; set; }
        /// <summary>
        /// Option lists are string key/value pairs, except reimbursement methods, whose values are
        /// ints.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> CreditCardExpirationMonthOptions { get; set; }
        public IEnumerable<KeyValuePair<string, string>> CreditCardExpirationYearOptions { get; set; }
        public IEnumerable<KeyValuePair<string, string>> ReimbursementEftAccountTypeOptions { get; set; }
        public IEnumerable<KeyValuePair<string, int>> ReimbursementMethodOptions { get; set; }
        public string EmailAddress { get; set; }

        public string RatingZipCode { get; set; }
    }
}
