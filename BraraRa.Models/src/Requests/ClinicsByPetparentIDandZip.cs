/*
 * Looks up clinics by pet parent id and zip code only.
 */
namespace BraraRa.Models.Requests
{
    public class ClinicsByPetparentIDandZip
    {
        public string PetParentId { get; set; }
        public string ZipCode { get; set; }
    }
}
