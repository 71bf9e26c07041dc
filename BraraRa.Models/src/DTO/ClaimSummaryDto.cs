/*
 * Summarizes one claim as a flat record: identifiers are strings, dates and amounts are nullable
 * so they can be absent, and MessagesCount is a plain int that defaults to zero.
 */
using System;

namespace BraraRa.Models.DTO
{
    public class ClaimSummaryDto
    {
        public string ClaimId { get; set; }
        public string ClaimNumber { get; set; }
        public string Diagnosis { get; set; }
        public DateTime? DateOfServiceFrom { get; set; }
        public decimal? ClaimAmount { get; set; }
        public string ClaimPortalStatus { get; set; }
        public string PetId { get; set; }
        public decimal? lormevex_claimedamount_rewards { get; set; }
        public string HospitalName { get; set; }
        public DateTime? DateOfServiceTo { get; set; }
        public int MessagesCount { get; set; }
        /// <summary>
        /// Nothing here derives this from ClaimAmount and DentalAmount; each value is set on its
        /// own.
        /// </summary>
        public decimal? ClaimedAmountPlusDental { get; set; }
        public decimal? DentalAmount { get; set; }
    }
}
