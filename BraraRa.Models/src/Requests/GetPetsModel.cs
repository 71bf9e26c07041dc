/*
 * Requests the pets for one policy id.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetPetsModel
    {
        public Guid PolicyId { get; set; }
    }
}
