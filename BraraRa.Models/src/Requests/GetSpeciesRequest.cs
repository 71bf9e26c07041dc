/*
 * Requests a pet's species, with both ids passed as strings rather than Guids.
 */
namespace BraraRa.Models.Requests
{
    public class GetSpeciesRequest
    {
        public string PetId { get; set; }
        public string PolicyId { get; set; }
    }
}
