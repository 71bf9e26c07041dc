/*
 * Requests one claim's details by claim id and username.
 */
namespace BraraRa.Models.Requests
{
    public class GetClaimDetailsModel
    {
        public string ClaimId { get; set; }
        public string UserName { get; set; }
    }
}
