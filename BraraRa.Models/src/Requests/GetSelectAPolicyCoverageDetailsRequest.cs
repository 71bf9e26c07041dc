/*
 * Requests coverage details for a pet index in a session, with RunRules as a flag that turns rule
 * evaluation on or off.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetSelectAPolicyCoverageDetailsRequest
    {
        public Guid SessionId { get; set; }
        public int PetIndex { get; set; }
        public bool RunRules { get; set; }
    }
}
