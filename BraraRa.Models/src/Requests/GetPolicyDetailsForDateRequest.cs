/*
 * Requests a policy's details as of a given date.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetPolicyDetailsForDateRequest
    {
        public DateTime Date { get; set; }
        public Guid PolicyId { get; set; }
    }
}
