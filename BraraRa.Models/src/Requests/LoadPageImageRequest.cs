/*
 * Has the same four members as LoadDocumentRequest: page, session and document Guids plus an
 * ImageType.
 */
using System;
using BraraRa.Models.SubmitAClaim.Enums;

namespace BraraRa.Models.Requests
{
    public class LoadPageImageRequest
    {
        public Guid PageId { get; set; }
        public Guid SessionId { get; set; }
        public Guid DocumentId { get; set; }
        public ImageType ImageType { get; set; }        
    }
}
