/*
 * Returns a pet parent's name, email and phone, the same fields plus a username for a second
 * insured person, and whether the policy is canceled.
 */
namespace BraraRa.Models.Responses
{
    public class ProfileDataResponse
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string SecondInsuredEmail { get; set; }
        public string SecondInsuredFirstName { get; set; }
        public string SecondInsuredLastName { get; set; }
        public string SecondInsuredUsername { get; set; }
        public bool PolicyCanceled { get; set; }
    }
}
