/*
 * Requests one pet's details by string pet id, username and policy Guid.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetPetDetailsModel
    {
        public string PetId { get; set; }
        public string UserName { get; set; }
        public Guid PolicyId { get; set; }
    }
}
