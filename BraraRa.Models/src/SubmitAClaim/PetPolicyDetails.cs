/*
 * Gives one pet's id, name, coverage flag and optional coverage start, plus its picture as a
 * string.
 */
using System;

namespace BraraRa.Models.SubmitAClaim
{
    public class PetPolicyDetails
    {
        public Guid PetId { get; set; }
        public string PetName { get; set; }
        public bool HasCoverage { get; set; }
        public DateTime? BeginCoverageDate { get; set; }
        public string PetPicString { get; set; }
    }
}
