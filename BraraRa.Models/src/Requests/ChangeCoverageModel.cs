/*
 * Identifies a user and a policy for a coverage change request.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class ChangeCoverageModel
    {
        public string UserName { get; set; }
        public Guid PolicyId { get; set; }
    }
}
