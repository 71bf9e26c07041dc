/*
 * Posts a LoginModel to the "RequestSignIn" action under the "Login" controller name and returns
 * the ClientLoginResponse from the inherited Post; the constructor only passes the serializer to
 * the base class.
 */
using BraraRa.Models.Lib.Authentication;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class LoginConnector : ApiConnectionBase, ILoginConnector
  {
    protected override string ControllerName => "Login";

    public LoginConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    public ClientLoginResponse RequestSignIn(LoginModel request)
    {
      return this.Post<ClientLoginResponse, LoginModel>("RequestSignIn", request);
    }
  }
}
