/*
 * Declares validation of an email address model, yielding a ValidationResponse.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IEmailAddressValidationConnector
    {
        /// <summary>
        /// The explicit public modifier is the default for interface members and changes nothing.
        /// </summary>
        public ValidationResponse Validate(EmailAddressValidationModel emailAddress);
    }
}
