/*
 * Returns a success flag plus a request id and token pair for each of two authorizations,
 * insurance and wellness.
 */
namespace BraraRa.Models.Lib
{
    public class AuthorizeEndorsementResponse
    {
        public bool Success { get; set; }
        public string InsuranceAuthRequestToken { get; set; }
        public string InsuranceAuthRequestId { get; set; }
        public string WellnessAuthRequestId { get; set; }
        public string WellnessAuthRequestToken { get; set; }
    }
}
