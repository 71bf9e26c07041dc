/*
 * The single-file form of SubmitAClaimUploadFilesRequest, with one string-keyed object dictionary.
 */
using System.Collections.Generic;

namespace BraraRa.Models.Requests
{
    public class SubmitAClaimUploadSingleFileRequest
    {
        public string SessionID { get; set; }
        public Dictionary<string, object> FileData { get; set; }
    }
}
