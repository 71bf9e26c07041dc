/*
 * Posts an EmailAddressValidationModel to the "Validate" action under the "EmailAddressValidation"
 * controller name and returns the ValidationResponse; the constructor only forwards the serializer
 * to the base class.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class EmailAddressValidationConnector : ApiConnectionBase, IEmailAddressValidationConnector
  {
    public ValidationResponse Validate(EmailAddressValidationModel emailAddress)
    {
      return this.Post<ValidationResponse, EmailAddressValidationModel>("Validate", emailAddress);
    }

    protected override string ControllerName => "EmailAddressValidation";

    public EmailAddressValidationConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }
  }
}
