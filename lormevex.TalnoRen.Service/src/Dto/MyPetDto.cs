/*
 * Holds the data for one pet as the app shows it: identity and image key, coverage figures, claims
 * and messages, dates, policy and pet attributes, and UI state flags. It has no behavior, and
 * every member is an auto-property, so reference-typed members such as the lists start null and
 * the DateTime members start at DateTime.MinValue until assigned.
 */
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Dto
{
    public class MyPetDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Image resource without .svg
        /// Examples: DogDefault, DogFrenchie, CatDefault, etc.
        /// </summary>
        public string ImageResource { get; set; }

        public bool IsNew { get; set; }

        public bool IsUpdating { get; set; }

        public string Status { get; set; }

        public CoverageItemProgress ReimbursementLimit { get; set; }
        public CoverageItemProgress Deductible { get; set; }
        public CoverageItemProgress WellnessRewards { get; set; }

        public CoverageItem AccidentCoverage { get; set; }
        public CoverageItem IllnessCoverage { get; set; }
        public CoverageItem ReimbursementPercentage { get; set; }
        public CoverageItem PrescriptionDrugCoverage { get; set; }

        public List<Claim> Claims { get; set; }

        public List<Message> Messages { get; set; }

        public DateTime MemberSince { get; set; }

        public DateTime PolicyEndDate { get; set; }

        public List<PreExistingCondition> PreExistingConditions { get; set; }

        /// <summary>
        /// Holds CoverageItem entries, the same type as the single coverage properties above.
        /// </summary>
        public List<CoverageItem> StartDateAndWaitPeriods { get; set; }

        public Policy Policy { get; set; }

        public SpayedNeutered SpayedNeutered { get; set; }

        public Sex Sex { get; set; }

        public Species Species { get; set; }

        public int Age { get; set; }

        public bool VetVisitWithinLast12Months { get; set; }

        public bool IsSelected { get; set; }

        public int PetIndex { get; set; }
    }
}
