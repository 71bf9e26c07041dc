/*
 * Posts a SendQuestionModel to the "SendQuestion" action under the "ContactUs" controller name and
 * returns the ApiResponse from the one-type-argument Post overload; the serializer goes straight
 * to the base class.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class ContactUsConnector : ApiConnectionBase, IContactUsConnector
  {
    public ContactUsConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    public ApiResponse SendQuestion(SendQuestionModel requestModel)
    {
      return Post<SendQuestionModel>("SendQuestion", requestModel);
    }

    protected override string ControllerName
    {
      get { return "ContactUs"; }
    }
  }
}
