/*
 * Reports a purchase outcome with an error message, plus a delayed-credit flag and an optional
 * date for that credit.
 */
using System;

namespace BraraRa.Models.Lib
{
    public class PurchaseEndorsementResponse
    {
        public bool PurchaseSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public bool CreditDelayed { get; set; }
        public DateTime? CreditDelayedDate { get; set; }
    }
}
