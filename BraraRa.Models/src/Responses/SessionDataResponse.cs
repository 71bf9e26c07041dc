/*
 * Reports a session state taken from ChangeCoverage.Enums, not SubmitAClaim.Enums.
 */
using BraraRa.Models.ChangeCoverage;

namespace BraraRa.Models.Responses
{
    public class SessionDataResponse
    {
        public ChangeCoverage.Enums.SessionState SessionState { get; set; }
    }
}
