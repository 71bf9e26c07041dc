/*
 * Declares one call that sends a custom email from a request model and returns an ApiResponse.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IEmailConnector
    {
        ApiResponse SendCustomEmail(SendCustomEmailModel requestModel);
    }
}
