/*
 * Pairs an email with a username to apply, with no checks.
 */
namespace BraraRa.Models.Requests
{
    public class ApplyUsernameModel
    {
        public string Email { get; set; }
        public string Username { get; set; }
    }
}
