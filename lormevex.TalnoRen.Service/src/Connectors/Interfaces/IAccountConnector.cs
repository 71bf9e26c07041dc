/*
 * Declares the account operations a connector must provide: activation, authentication, creation,
 * lookup, password and username changes, login history and login-attempt tracking. Each is keyed
 * by a username or a request model. Outcomes come back in different shapes: some as bool, others
 * as an ApiResponse, OperationResult or string.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IAccountConnector
    {
        bool Activate(string activationCode);
        bool AuthenticateOverride(AuthenticateOverrideModel authOverrideModel);
        bool Authenticate(AuthenticateModel authenticateModel);
        AccountDetails Create(CreateAccountModel createAccountModel);
        bool UserExists(string username);
        bool AccountActive(string username);
        AccountDetails Get(string username);
        string ChangePassword(ChangePasswordModel changePasswordModel);
        string ResetPassword(string username);
        ApiResponse CreateHistory(CreateHistoryModel createHistoryModel);
        IList<UserLoginHistory> GetUserLoginHistory(string username);
        IList<UserLoginHistory> GetPagedUserLoginHistory(GetPagedUserLoginHistoryModel requestModel);
        ApiResponse UpdatePetPic(UpdatePetPicModel petPicModel);
        OperationResult ChangeUsername(ChangeUsernameModel changeUsernameModel);
        ApiResponse ClearLoginAttempts(ClearLoginAttemptsModel requestModel);
        /// <summary>
        /// Takes only the username and returns an int, unlike ClearLoginAttempts, which takes a
        /// request model and returns an ApiResponse.
        /// </summary>
        int UpdateLoginAttempts(string username);
    }
}
