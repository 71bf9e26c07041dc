/*
 * Validates a RegisterModel by posting it to the "Validate" action under the
 * "RegistrationValidation" controller name and returns the ValidationResponse; the constructor
 * only forwards the serializer to the base class.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class RegistrationValidationConnector : ApiConnectionBase, IRegistrationValidationConnector
  {
    public ValidationResponse Validate(RegisterModel registerModel)
    {
      return this.Post<ValidationResponse, RegisterModel>("Validate", registerModel);
    }

    protected override string ControllerName => "RegistrationValidation";

    public RegistrationValidationConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }
  }
}
