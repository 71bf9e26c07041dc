/*
 * Requests summary data for one session on behalf of a username.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetChangeCoverageSummaryDataRequest
    {
        public Guid SessionId { get; set; }
        public string UserName { get; set; }
    }
}
