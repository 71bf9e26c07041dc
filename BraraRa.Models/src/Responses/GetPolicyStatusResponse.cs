/*
 * Reports whether a policy is valid, its state, its renewal date, and whether wellness is hidden.
 */
using BraraRa.Models.ChangeCoverage;
using System;

namespace BraraRa.Models.Responses
{
    public class GetPolicyStatusResponse
    {
        public bool Valid { get; set; }
        public ChangeCoverage.Enums.PolicyState PolicyState { get; set; }
        public DateTime RenewalDate { get; set; }
        public bool HideWellness { get; set; }
    }
}
