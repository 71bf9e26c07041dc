/*
 * Combines a change coverage session state, the policy status reply, and whether a renewal needs
 * setting.
 */
using BraraRa.Models.ChangeCoverage;

namespace BraraRa.Models.Responses
{
    public class ValidateChangeCoverageSessionResponse
    {
        public ChangeCoverage.Enums.SessionState SessionState { get; set; }
        public GetPolicyStatusResponse PolicyStatus { get; set; }
        public bool RenewalNeedsSet { get; set; }
    }
}
