/*
 * Returns pet parent data, pet pictures, a modality and an int product version for a coverage
 * change summary.
 */
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.Lib;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class GetChangeCoverageSummaryDataResponse
    {
        public PetParentData PetParentData { get; set; }
        public List<PetDetails> PetPictureDetails { get; set; }
        public string Modality { get; set; }

        public int ProductVersion { get; set; }
    }
}
