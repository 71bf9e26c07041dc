/*
 * Requests the claims for one pet, with the pet id given as a string.
 */
namespace BraraRa.Models.Requests
{
    public class GetListOfClaimsModel
    {
        public string PetId { get; set; }
    }
}
