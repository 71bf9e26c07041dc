/*
 * Returns the policyholder's name, email and phone, an additional person's name and email under
 * Add-prefixed names, and a canceled flag.
 */
namespace BraraRa.Models.Responses
{
    public class ResetPasswordPolicyDetailsResponse
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string AddFirstName { get; set; }
        public string AddLastName { get; set; }
        public string AddEmailAddress { get; set; }
        public bool PolicyCanceled { get; set; }
    }
}
