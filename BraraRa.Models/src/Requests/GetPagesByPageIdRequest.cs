/*
 * Requests several pages from one session by a list of page Guids.
 */
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Requests
{
    public class GetPagesByPageIdRequest
    {
        public List<Guid> PageIds { get; set; }
        public Guid SessionId { get; set; }
    }
}
