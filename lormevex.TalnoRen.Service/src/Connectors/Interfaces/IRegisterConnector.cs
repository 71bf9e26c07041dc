/*
 * Declares the registration steps: checking whether a user already exists, creating the account
 * and applying usernames, each through its own request model.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IRegisterConnector
    {
        UserExistenceResponse GetUserExistenceStatus(CheckUserExistenceModel requestModel);
        AccountDetails CreateAccount(CreateAccountModel requestModel);
        ApiResponse ApplyUsernames(ApplyUsernameModel requestModel);
    }
}
