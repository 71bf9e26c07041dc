/*
 * Declares reading contact details for a claim keyed by its string id, and sending a question
 * about a claim, which returns an ApiResponse.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IContactClaimsConnector
    {
        ContactClaimsInfoResponse GetContactClaimsInfo(string claimId);
        ApiResponse SendQuestion(ClaimsSendQuestionModel requestModel);
    }
}
