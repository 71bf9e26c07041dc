/*
 * Both ids are nullable, so a request may give a session, a policy or neither, along with a
 * username.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetPagesByDocumentTypeRequest
    {
        public Guid? SessionId { get; set; }
        public Guid? PolicyId { get; set; }
        public string UserName { get; set; }
    }
}
