/*
 * Pairs the current username with the requested new username.
 */
namespace BraraRa.Models.Requests
{
    public class ChangeUsernameModel
    {
        public string Username { get; set; }
        public string NewUsername { get; set; }
    }
}
