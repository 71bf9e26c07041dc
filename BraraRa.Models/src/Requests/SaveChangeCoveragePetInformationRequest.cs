/*
 * Saves a pet's profile fields at one index in a session; gender, spay/neuter, species and breed
 * are free strings, while DateOfBirth is non-nullable and always holds a value.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class SaveChangeCoveragePetInformationRequest
    {
        public Guid SessionId { get; set; }
        public int PetIndex { get; set; }
        public string PetName { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string Species { get; set; }
        public string Gender { get; set; }
        public string SpayNeuter { get; set; }
        public string Breed { get; set; }
        public string ModifiedBy { get; set; }
    }
}
