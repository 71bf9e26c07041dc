/*
 * Describes one pet entirely as strings, including the date of birth, so callers parse Dob
 * themselves; this class enforces no format.
 */
namespace BraraRa.Models.DTO
{
    public class PawSupportPetDto
    {
        public string Name { get; set; }
        public string PetId { get; set; }
        public string Breed { get; set; }
        public string Species { get; set; }
        public string Sex { get; set; }
        public string Profile { get; set; }
        public string Dob { get; set; }
        public string ReproductiveStatus { get; set; }
    }
}
