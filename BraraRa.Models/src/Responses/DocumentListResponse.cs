/*
 * Wraps a list of DocumentManualDto items, null unless assigned.
 */
using BraraRa.Models.DTO;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class DocumentListResponse
    {
        public List<DocumentManualDto> Documents { get; set; }
    }
}
