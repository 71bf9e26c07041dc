/*
 * Declares no members, so an instance carries no data.
 */
namespace BraraRa.Models.Responses
{
    public class ValidatePolicyResponse
    {
    }
}
