/*
 * Returns a sign-in result together with the count of failed attempts.
 */
namespace BraraRa.Models.Lib.Authentication
{
    public class ClientLoginResponse
    {
        public int FailedAttempts { get; set; }
        public SignInResponse Response { get; set; }
    }
}
