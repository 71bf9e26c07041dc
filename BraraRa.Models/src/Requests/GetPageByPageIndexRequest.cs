/*
 * Addresses one page by integer position within a given session.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetPageByPageIndexRequest
    {
        public int PageIndex { get; set; }
        public Guid SessionId { get; set; }
    }
}
