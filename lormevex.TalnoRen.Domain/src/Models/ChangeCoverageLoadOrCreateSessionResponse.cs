/*
 * Pairs a first-entry flag with the session validation response it wraps, with no logic linking
 * the two.
 */
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Domain.Models
{
    public class ChangeCoverageLoadOrCreateSessionResponse
    {
        public bool FirstEntry { get; set; }
        public ValidateChangeCoverageSessionResponse ValidateResponse { get; set; }
    }
}
