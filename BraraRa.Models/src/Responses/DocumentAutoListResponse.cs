/*
 * Wraps a list of DocumentAutoDto items, null unless assigned.
 */
using BraraRa.Models.DTO;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class DocumentAutoListResponse
    {
        public List<DocumentAutoDto> Documents { get; set; }
    }
}
