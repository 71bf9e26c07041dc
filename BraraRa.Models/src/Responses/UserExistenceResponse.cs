/*
 * Reports whether a user exists and whether the username had a policy.
 */
namespace BraraRa.Models.Responses
{
    public class UserExistenceResponse
    {
        public bool UserExists { get; set; }
        public bool HasHadPolicyWithUserName { get; set; }
    }
}
