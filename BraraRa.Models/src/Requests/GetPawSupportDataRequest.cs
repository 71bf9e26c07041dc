/*
 * Requests data for a username under one policy id.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetPawSupportDataRequest
    {
        public string UserName { get; set; }
        public Guid PolicyId { get; set; }
    }
}
