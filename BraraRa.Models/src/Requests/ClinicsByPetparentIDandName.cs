/*
 * Searches clinics by pet parent id, a text search string and a zip code.
 */
namespace BraraRa.Models.Requests
{
    public class ClinicsByPetparentIDandName
    {
        public string PetParentId { get; set; }
        public string SearchString { get; set; }
        public string ZipCode { get; set; }
    }
}
