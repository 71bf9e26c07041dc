/*
 * Holds a username and password for sign-in, with no validation.
 */
namespace BraraRa.Models.Requests
{
    public class AuthenticateModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
