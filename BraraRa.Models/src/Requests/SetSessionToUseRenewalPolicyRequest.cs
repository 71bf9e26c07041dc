/*
 * Turns use of a renewal policy on or off for a session and a policy.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class SetSessionToUseRenewalPolicyRequest
    {
        public Guid SessionId { get; set; }
        public Guid PolicyId { get; set; }
        public bool UseRenewal { get; set; }
    }
}
