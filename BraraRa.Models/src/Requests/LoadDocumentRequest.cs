/*
 * Locates a page within a document and session and names the ImageType to load; it has the same
 * shape as LoadPageImageRequest.
 */
using System;
using BraraRa.Models.SubmitAClaim.Enums;

namespace BraraRa.Models.Requests
{
    public class LoadDocumentRequest
    {
        public Guid PageId { get; set; }
        public Guid SessionId { get; set; }
        public Guid DocumentId { get; set; }
        public ImageType ImageType { get; set; }
    }
}
