/*
 * Flags whether a pet was added or coverage changed, with text lines describing the changes.
 */
using System.Collections.Generic;

namespace BraraRa.Models.ChangeCoverage
{
    public class EndorsementChanges
    {
        public bool PetAdded { get; set; }

        public bool CoverageChanged { get; set; }
		
        public List<string> EndorsementChangesText { get; set; }
    }
}
