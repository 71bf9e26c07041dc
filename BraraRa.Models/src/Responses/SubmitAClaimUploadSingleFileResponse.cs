/*
 * Wraps one Document, as returned after a single file upload.
 */
using BraraRa.Models.SubmitAClaim;

namespace BraraRa.Models.Responses
{
    public class SubmitAClaimUploadSingleFileResponse
    {
        public Document Document { get; set; }
    }
}
