/*
 * Identifies the policy whose billing is requested, by Guid only.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class BillingModel
    {
        public Guid PolicyId { get; set; }
    }
}
