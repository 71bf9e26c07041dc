/*
 * Wraps the email address for a forgotten-information request.
 */
namespace BraraRa.Models.Requests
{
    public class ForgotInfoModel
    {
        public string EmailAddress { get; set; }
    }
}
