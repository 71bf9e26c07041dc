/*
 * Wraps the portal's Account controller: each method posts its one argument as the JSON body to
 * Account/<endpoint> through the inherited Post and hands back what the server returned. Methods
 * typed bool, string, int, AccountDetails, OperationResult or a login-history list use the typed
 * overload and get the unwrapped Data. Methods returning ApiResponse use the untyped overload and
 * get the whole envelope. The class keeps no state of its own; the base class attaches and
 * refreshes the portalAuth cookie on every call. Any failure, including Success=false, which also
 * raises an alert, reaches the caller as an exception.
 */
using RestSharp;
using System.Collections.Generic;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using BraraRa.Models.Lib;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class AccountConnector : ApiConnectionBase, IAccountConnector
    {
        /// <summary>
        /// Forms the middle URL segment, e.g. ApiBaseUrl/Account/Authenticate, so it must match the
        /// server's controller route.
        /// </summary>
        protected override string ControllerName
        {
            get { return "Account"; }
        }

        public AccountConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }

        public bool Activate(string activationCode)
        {
            return Post<bool, string>("Activate", activationCode);
        }

        public bool AuthenticateOverride(BraraRa.Models.Requests.AuthenticateOverrideModel authOverrideModel)
        {
            return Post<bool, BraraRa.Models.Requests.AuthenticateOverrideModel>("AuthenticateOverride", authOverrideModel);
        }

        public bool Authenticate(BraraRa.Models.Requests.AuthenticateModel authenticateModel)
        {
            return Post<bool, BraraRa.Models.Requests.AuthenticateModel>("Authenticate", authenticateModel);
        }

        public AccountDetails Create(BraraRa.Models.Requests.CreateAccountModel createAccountModel)
        {
            return Post<AccountDetails, BraraRa.Models.Requests.CreateAccountModel>("Create", createAccountModel);
        }

        /// <summary>
        /// The username string itself is the request body, not a field of a model; AccountActive,
        /// Get, ResetPassword, GetUserLoginHistory and UpdateLoginAttempts post a username the same
        /// way.
        /// </summary>
        public bool UserExists(string username)
        {
            return Post<bool, string>("UserExists", username);
        }

        public bool AccountActive(string username)
        {
            return Post<bool, string>("AccountActive", username);
        }

        public AccountDetails Get(string username)
        {
            return Post<AccountDetails, string>("Get", username);
        }

        public string ChangePassword(BraraRa.Models.Requests.ChangePasswordModel changePasswordModel)
        {
            return Post<string, BraraRa.Models.Requests.ChangePasswordModel>("ChangePassword", changePasswordModel);
        }

        public string ResetPassword(string username)
        {
            return Post<string, string>("ResetPassword", username);
        }

        /// <summary>
        /// The returned envelope always has Success true, because a false Success throws before the
        /// untyped Post returns; callers can read messages from it but never see a failure value
        /// here.
        /// </summary>
        public BraraRa.Models.Responses.ApiResponse CreateHistory(BraraRa.Models.Requests.CreateHistoryModel createHistoryModel)
        {
            return Post<BraraRa.Models.Requests.CreateHistoryModel>("CreateHistory", createHistoryModel);
        }

        public IList<UserLoginHistory> GetUserLoginHistory(string username)
        {
            return Post<IList<UserLoginHistory>, string>("GetUserLoginHistory", username);
        }

        /// <summary>
        /// Paging parameters travel inside the request model; the result is the same list type as
        /// GetUserLoginHistory.
        /// </summary>
        public IList<UserLoginHistory> GetPagedUserLoginHistory(BraraRa.Models.Requests.GetPagedUserLoginHistoryModel requestModel)
        {
            return Post<IList<UserLoginHistory>, BraraRa.Models.Requests.GetPagedUserLoginHistoryModel>("GetPagedUserLoginHistory", requestModel);
        }

        public BraraRa.Models.Responses.ApiResponse UpdatePetPic(BraraRa.Models.Requests.UpdatePetPicModel petPicModel)
        {
            return Post<BraraRa.Models.Requests.UpdatePetPicModel>("UpdatePetPic", petPicModel);
        }

        public OperationResult ChangeUsername(BraraRa.Models.Requests.ChangeUsernameModel changeUsernameModel)
        {
            return Post<OperationResult, BraraRa.Models.Requests.ChangeUsernameModel>("ChangeUsername", changeUsernameModel);
        }

        public BraraRa.Models.Responses.ApiResponse ClearLoginAttempts(BraraRa.Models.Requests.ClearLoginAttemptsModel requestModel)
        {
            return Post<BraraRa.Models.Requests.ClearLoginAttemptsModel>("ClearLoginAttempts", requestModel);
        }

        public int UpdateLoginAttempts(string username)
        {
            return Post<int, string>("UpdateLoginAttempts", username);
        }
    }
}
