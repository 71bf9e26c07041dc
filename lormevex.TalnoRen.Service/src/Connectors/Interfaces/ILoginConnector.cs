/*
 * Declares sign-in: a LoginModel goes in and a ClientLoginResponse from the authentication models
 * comes out.
 */
using BraraRa.Models.Lib.Authentication;
using BraraRa.Models.Requests;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface ILoginConnector
    {
        ClientLoginResponse RequestSignIn(LoginModel request);
    }
}
