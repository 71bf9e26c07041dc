/*
 * Holds a pet parent's first name, last name and email address.
 */
namespace BraraRa.Models.Responses
{
    public class GetWhiskerDocsPetParentDataResponse
    {
        public string FirstName { get; set; }
        public string EmailAddress { get; set; }
        public string LastName { get; set; }
    }
}
