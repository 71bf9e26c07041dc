/*
 * Names a session, a pet by index and the users involved; nothing checks the index range.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class CancelPetChangesRequest
    {
        public Guid SessionId { get; set; }
        public int PetIndex { get; set; }
        public string Username { get; set; }
        public string ModifiedBy { get; set; }
    }
}
