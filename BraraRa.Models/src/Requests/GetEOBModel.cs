/*
 * Identifies a claim by its string id.
 */
namespace BraraRa.Models.Requests
{
    public class GetEOBModel
    {
        public string ClaimId { get; set; }
    }
}
