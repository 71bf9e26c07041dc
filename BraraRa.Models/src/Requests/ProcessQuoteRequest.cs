/*
 * Sends pet parent data for a session to be quoted, along with who modified it.
 */
using System;
using BraraRa.Models.ChangeCoverage;

namespace BraraRa.Models.Requests
{
    public class ProcessQuoteRequest
    {
        public PetParentData PetParent { get; set; }
        public string ModifiedBy { get; set; }
        public Guid SessionId { get; set; }
    }
}
