/*
 * Carries a password change: current password, new password typed twice, username and the
 * FromResetPassword flag.
 */
namespace BraraRa.Models.Requests
{
    public class ChangePasswordModel
    {
        public string CurrentPassword { get; set; }
        public bool FromResetPassword { get; set; }
        public string Password { get; set; }
        public string PasswordConfirm { get; set; }
        public string Username { get; set; }
    }
}
