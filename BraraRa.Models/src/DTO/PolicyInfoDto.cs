using System;

namespace BraraRa.Models.DTO
{
    /// <summary>
    /// A policy of the signed-in user with its term.
    /// </summary>
    public class PolicyInfoDto
    {
        public Guid PolicyId { get; set; }
        public string PolicyNumber { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
