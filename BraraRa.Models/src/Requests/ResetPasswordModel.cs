/*
 * Declares an internal class with no members.
 */
namespace BraraRa.Models.Requests
{
    class ResetPasswordModel
    {
    }
}
