/*
 * Removes one page, identified by Guid, from a session.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class RemovePageRequest
    {
        public Guid SessionId { get; set; }
        public Guid PageId { get; set; }
    }
}
