/*
 * Carries a session id as a string and a list of loosely typed, string-keyed file dictionaries.
 */
using System.Collections.Generic;

namespace BraraRa.Models.Requests
{
    public class SubmitAClaimUploadFilesRequest
    {
        public string SessionID { get; set; }
        public List<Dictionary<string, object>> FileDataList { get; set; }
    }
}
