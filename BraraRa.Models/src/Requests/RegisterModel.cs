/*
 * Sign-up details, with the password entered twice as Password and ConfirmPassword, held as plain
 * values.
 */
namespace BraraRa.Models.Requests
{
    public class RegisterModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
