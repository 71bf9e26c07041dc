/*
 * Carries an email, a username and an integer month offset for a user lookup.
 */
namespace BraraRa.Models.Requests
{
    public class CheckUserExistenceModel
    {
        public string Email { get; set; }
        public string Username { get; set; }
        public int MonthOffset { get; set; }
    }
}
