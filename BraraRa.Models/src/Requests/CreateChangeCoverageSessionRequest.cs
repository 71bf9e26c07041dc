/*
 * Starts a coverage-change session for a policy and records who created it.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class CreateChangeCoverageSessionRequest
    {
        public Guid PolicyId { get; set; }
        public string CreatedBy { get; set; }
    }
}
