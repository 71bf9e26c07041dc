/*
 * Extends SendQuestionModel with the id and number of the claim the question concerns.
 */
namespace BraraRa.Models.Requests
{
    public class ClaimsSendQuestionModel : SendQuestionModel
    {
        public string ClaimId { get; set; }
        public string ClaimNumber { get; set; }
    }
}
