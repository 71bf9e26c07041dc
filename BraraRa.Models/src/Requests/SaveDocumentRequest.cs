/*
 * Saves raw file bytes with their Document metadata into one session.
 */
using System;
using BraraRa.Models.SubmitAClaim;

namespace BraraRa.Models.Requests
{
    public class SaveDocumentRequest
    {
        public Guid SessionId { get; set; }
        public byte[] FileData { get; set; }
        public Document Document { get; set; }
    }
}
