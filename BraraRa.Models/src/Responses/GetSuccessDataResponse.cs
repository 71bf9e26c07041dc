/*
 * Holds pet parent data and per-pet change summaries, like GetFinalizeDataResponse without its
 * endorsement flag.
 */
using System.Collections.Generic;
using BraraRa.Models.ChangeCoverage;

namespace BraraRa.Models.Responses
{
    public class GetSuccessDataResponse
    {
        public PetParentData PetParentData { get; set; }
        public List<PetChangesSummary> PetChangesSummaries { get; set; }
    }

    
}
