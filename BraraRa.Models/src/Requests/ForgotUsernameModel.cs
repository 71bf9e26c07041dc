/*
 * Has the same single-email shape as ForgotInfoModel, named for username recovery.
 */
namespace BraraRa.Models.Requests
{
    public class ForgotUsernameModel
    {
        public string EmailAddress { get; set; }
    }
}
