/*
 * Carries the name and sign-in credentials for a new account, as plain values.
 */
namespace BraraRa.Models.Requests
{
    public class CreateAccountModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
