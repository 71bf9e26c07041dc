/*
 * Bundles a pet list with its PolicyData; each session holds two of these.
 */
using System.Collections.Generic;

namespace BraraRa.Models.ChangeCoverage
{
    public class PetParentData
    {
        public List<PetData> Pets { get; set; }

        public PolicyData PolicyData { get; set; }
    }
}
