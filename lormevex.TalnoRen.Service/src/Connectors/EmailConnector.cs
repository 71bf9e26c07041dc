/*
 * Sends a custom email by posting a SendCustomEmailModel to the "SendCustomEmail" action under the
 * "Email" controller name, returning the ApiResponse of the one-type-argument Post overload.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class EmailConnector : ApiConnectionBase, IEmailConnector
  {
    protected override string ControllerName
    {
      get { return "Email"; }
    }

    public EmailConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    public ApiResponse SendCustomEmail(SendCustomEmailModel requestModel)
    {
      return Post<SendCustomEmailModel>("SendCustomEmail", requestModel);
    }
  }
}
