/*
 * Returns pet parent data, per-pet change summaries, and whether the endorsement date increased.
 */
using System.Collections.Generic;
using BraraRa.Models.ChangeCoverage;

namespace BraraRa.Models.Responses
{
    public class GetFinalizeDataResponse
    {
        public PetParentData PetParentData { get; set; }
        public List<PetChangesSummary> PetChangesSummaries { get; set; }
        public bool EndorsementDateIncreased { get; set; }
    }
}
