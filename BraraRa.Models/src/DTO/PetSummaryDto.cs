/*
 * Summarizes one pet with identifiers, nullable dates and coded fields, remaining coverage and
 * deductible amounts, and an active flag.
 */
using System;

namespace BraraRa.Models.DTO
{
    public class PetSummaryDto
    {
        public string PetId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Species and Sex are nullable int codes; this class does not define what the values stand
        /// for.
        /// </summary>
        public int? Species { get; set; }

        public DateTime? Lormevex_dateofbirth { get; set; }

        public int? Sex { get; set; }

        public string Lormevex_petbreedidname { get; set; }

        public DateTime? PetOriginalStartDate { get; set; }

        /// <summary>
        /// The decimal amounts are non-nullable, so an unset amount reads as zero rather than
        /// missing, unlike the nullable dates.
        /// </summary>
        public Decimal CoverageRemaining { get; set; }

        public Decimal DedRewards { get; set; }

        public Decimal lormevex_coverageremainingdental { get; set; }

        public Decimal PriorDedRemainder { get; set; }

        public DateTime? lormevex_accwaitingperiodenddate { get; set; }

        public DateTime? lormevex_waitingperiodenddate { get; set; }

        public DateTime? lormevex_orthowaitingperiodenddate { get; set; }

        public bool IsActive { get; set; }
    }
}
