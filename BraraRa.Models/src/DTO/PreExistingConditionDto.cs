/*
 * One pre-existing condition: a description, nullable first-noted and expiry dates, and a nullable
 * status code with its display text.
 */
using System;

namespace BraraRa.Models.DTO
{
    public class PreExistingConditionDto
    {
        public DateTime? FirstNoted { get; set; }
        public string Description { get; set; }
        public int? StatusCode { get; set; }
        public DateTime? ExpiresOn { get; set; }
        public string StatusCodeDisplayValue { get; set; }
    }
}
