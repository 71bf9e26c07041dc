/*
 * Wraps a single email address to be validated.
 */
namespace BraraRa.Models.Requests
{
    public class EmailAddressValidationModel
    {
        public string EmailAddress { get; set; }
    }
}
