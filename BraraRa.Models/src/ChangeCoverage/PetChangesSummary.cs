/*
 * Display text for one pet's changes: a header and a message list, with the pet's name and id.
 */
using System.Collections.Generic;

namespace BraraRa.Models.ChangeCoverage
{
    public class PetChangesSummary
    {
        public string PetHeaderText { get; set; }

        public List<string> PetMessagesList { get; set; }

        public string PetName { get; set; }

        public string PetId { get; set; }
    }
}
