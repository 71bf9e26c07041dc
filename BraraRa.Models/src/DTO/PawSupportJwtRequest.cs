/*
 * Carries a username, a password and an owner identifier in one request object.
 */
using System;

namespace BraraRa.Models.DTO
{
    public class PawSupportJwtRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public Guid OwnerId { get; set; }
    }
}
