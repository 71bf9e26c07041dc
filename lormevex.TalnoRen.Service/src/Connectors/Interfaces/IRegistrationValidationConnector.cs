/*
 * Declares validation of a RegisterModel, returning the same ValidationResponse type used for
 * email validation.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IRegistrationValidationConnector
    {
        ValidationResponse Validate(RegisterModel registerModel);
    }
}
