/*
 * Opens a session for a policy, recording the creator and a SessionSource value.
 */
using System;
using BraraRa.Models.SubmitAClaim.Enums;

namespace BraraRa.Models.Requests
{
    public class CreateSacSessionRequest
    {
        public string CreatedBy { get; set; }
        public SessionSource Source { get; set; }
        public Guid PolicyId { get; set; }
    }
}
