/*
 * Wraps a nested PetCoverageDto that holds one plan's display values; the outer class has no
 * members of its own, so code refers to the type as PetCoverageDTO.PetCoverageDto.
 */
namespace BraraRa.Models.DTO
{
    public class PetCoverageDTO
    {
        public class PetCoverageDto
        {
            public string PlanName { get; set; }
            public string PlanRating { get; set; }
            public bool IsMostPopularPlan { get; set; }
            public string AnnualMaximum { get; set; }
            public string Deductible { get; set; }
            public string Reimbursement { get; set; }
            public string Wellness { get; set; }
            public string Total { get; set; }
            public bool IsSelected { get; set; }
            /// <summary>
            /// RxOption is a bool here, while MostPopularValueDto stores RxOption as a string.
            /// </summary>
            public bool RxOption { get; set; }
        }

    }
}
