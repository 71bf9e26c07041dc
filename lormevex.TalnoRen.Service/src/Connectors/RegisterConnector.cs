/*
 * Drives account registration under the "Register" controller name. It checks whether a user
 * exists, creates the account and applies usernames, each by posting its model to the action of
 * the same name.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class RegisterConnector : ApiConnectionBase, IRegisterConnector
  {
    public RegisterConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    public UserExistenceResponse GetUserExistenceStatus(CheckUserExistenceModel requestModel)
    {
      return Post<UserExistenceResponse, CheckUserExistenceModel>("GetUserExistenceStatus", requestModel);
    }

    public AccountDetails CreateAccount(CreateAccountModel requestModel)
    {
      return Post<AccountDetails, CreateAccountModel>("CreateAccount", requestModel);
    }

    /// <summary>
    /// The one-type-argument Post overload is used here, so only an ApiResponse comes back, while
    /// CreateAccount reads the new account into AccountDetails.
    /// </summary>
    public ApiResponse ApplyUsernames(ApplyUsernameModel requestModel)
    {
      return Post<ApplyUsernameModel>("ApplyUsernames", requestModel);
    }

    protected override string ControllerName => "Register";
  }
}
