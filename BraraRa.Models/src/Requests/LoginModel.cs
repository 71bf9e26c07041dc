/*
 * Sign-in credentials and whether the sign-in should be remembered.
 */
namespace BraraRa.Models.Requests
{
    public class LoginModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }
}
