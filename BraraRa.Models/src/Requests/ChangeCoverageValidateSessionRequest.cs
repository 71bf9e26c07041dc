/*
 * Names a session to validate and whether its current policy id is checked as well.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class ChangeCoverageValidateSessionRequest
    {
        public Guid SessionId { get; set; }
        public bool ValidateCurrentPolicyId { get; set; }
    }
}
