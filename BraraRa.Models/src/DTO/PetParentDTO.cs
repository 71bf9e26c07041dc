/*
 * Declares an empty class with no members, so its instances carry no data.
 */
namespace BraraRa.Models.DTO
{
    public class PetParentDto
    {
    }

}
