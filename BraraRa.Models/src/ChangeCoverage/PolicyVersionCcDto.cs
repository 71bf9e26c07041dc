/*
 * Describes one policy version: term dates, endorsement dates and number, cancel and
 * pending-cancel dates, a failed-billing flag, the term and the payment type.
 */
using System;

namespace BraraRa.Models.ChangeCoverage
{
    public class PolicyVersionCcDto
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime EndorsementStartDate { get; set; }

        public DateTime EndorsementEndDate { get; set; }

        public DateTime? CancelDate { get; set; }

        public bool Endorsed { get; set; }

        public Guid PolicyId { get; set; }

        public bool InFailedBilling { get; set; }

        public DateTime? PendingCancelDate { get; set; }

        public int PolicyTerm { get; set; }

        public int EndorsementNumber { get; set; }

        /// <summary>
        /// Nullable int, so an unset payment type stays null.
        /// </summary>
        public int? PaymentType { get; set; }
    }
}
