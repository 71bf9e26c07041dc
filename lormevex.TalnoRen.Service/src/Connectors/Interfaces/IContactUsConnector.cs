/*
 * Declares one call that sends a general question and returns an ApiResponse.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IContactUsConnector
    {
        ApiResponse SendQuestion(SendQuestionModel request);
    }
}
