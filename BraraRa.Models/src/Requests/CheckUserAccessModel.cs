/*
 * Checks a username's access, with an optional policy id that may be null.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class CheckUserAccessModel
    {
        public Guid? PolicyId { get; set; }
        public string Username { get; set; }
    }
}
