/*
 * Returns a sign-in result with the failed attempt count and a RestSharp HttpCookie.
 */
using BraraRa.Models.Lib.Authentication;
using RestSharp;

namespace BraraRa.Models.Responses
{
    public class LoginResponse
    { 
        public int FailedAttempts { get; set; }
        public SignInResponse Response { get; set; }
        public HttpCookie Cookie { get; set; }
    }
}
