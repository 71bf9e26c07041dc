/*
 * Addresses one page by its Guid within a given session.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetPageByPageIdRequest
    {
        public Guid PageId { get; set; }
        public Guid SessionId { get; set; }
    }
}
