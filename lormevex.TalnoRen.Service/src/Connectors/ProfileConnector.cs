/*
 * Reads and changes a policy holder's profile under the "Profile" controller name. Profile data is
 * fetched by policy Guid and billing info by a BillingModel. The three change methods each post
 * their model and return the remote bool result as is.
 */
using System;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class ProfileConnector : ApiConnectionBase, IProfileConnector
  {
    protected override string ControllerName => "Profile";

    public ProfileConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    public ProfileDataResponse GetProfileData(Guid policyId)
    {
      return Post<ProfileDataResponse, Guid>("GetProfileData", policyId);
    }

    public BillingResponse GetBillingPageInfo(BillingModel model)
    {
      return Post<BillingResponse, BillingModel>("GetBillingPageInfo", model);
    }

    /// <summary>
    /// No check is made locally, so the bool comes straight from the deserialized response.
    /// </summary>
    public bool ChangePhoneNumber(ChangePhoneNumberModel model)
    {
      return Post<bool, ChangePhoneNumberModel>("ChangePhoneNumber", model);
    }

    public bool ChangeUsername(ChangeUsernameModel model)
    {
      return Post<bool, ChangeUsernameModel>("ChangeUsername", model);
    }

    public bool ChangePassword(ChangePasswordModel model)
    {
      return Post<bool, ChangePasswordModel>("ChangePassword", model);
    }
  }
}
