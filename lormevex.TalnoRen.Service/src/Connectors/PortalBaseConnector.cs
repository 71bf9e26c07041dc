/*
 * Gathers account and policy lookups under the "PortalBase" controller name. Each method sends one
 * value, usually a username string, a policy Guid or a model, to an action through the inherited
 * Post. It returns the result in the type given as Post's first type argument, which ranges from
 * bool and Guid to lists and dictionaries.
 */
using System;
using System.Collections.Generic;
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class PortalBaseConnector : ApiConnectionBase, IPortalBaseConnector
  {
    protected override string ControllerName => "PortalBase";

    public bool CheckUserHasAccessToPolicy(CheckUserAccessModel requestModel)
    {
      return this.Post<bool, CheckUserAccessModel>("CheckUserHasAccessToPolicy", requestModel);
    }

    public AccountDetails GetAccountDetails(string username)
    {
      return this.Post<AccountDetails, string>("GetAccountDetails", username);
    }

    public string GetBrandByPolicyid(Guid policyId)
    {
      return this.Post<string, Guid>("GetBrandByPolicyid", policyId);
    }

    public Guid GetDefaultPolicyId(string username)
    {
      return this.Post<Guid, string>("GetDefaultPolicyId", username);
    }

    /// <summary>
    /// The email and zip code come back together as one KeyValuePair of two strings rather than as
    /// a model.
    /// </summary>
    public KeyValuePair<string, string> GetEmailAndZipCodeFromPolicyId(Guid policyId)
    {
      return this.Post<KeyValuePair<string, string>, Guid>("GetEmailAndZipCodeFromPolicyId", policyId);
    }

    public ApiVersionResponse CheckApiVersion(ApiVersionRequest requestData)
    {
      return Post<ApiVersionResponse, ApiVersionRequest>("CheckApiVersion", requestData);
    }

    public Guid GetLatestPolicyVersionId(Guid policyId)
    {
      return Post<Guid, Guid>("GetLatestPolicyVersionId", policyId);
    }

    /// <summary>
    /// The result is read as a dictionary keyed by policy Guid with a string value per policy,
    /// while GetPolicyInfoByUsername returns a list of PolicyInfoDto for the same username.
    /// </summary>
    public IDictionary<Guid, string> GetPolicyIdByUsername(string username)
    {
      return this.Post<IDictionary<Guid, string>, string>("GetPolicyIdByUsername", username);
    }

    public List<PolicyInfoDto> GetPolicyInfoByUsername(string username)
    {
      return this.Post<List<PolicyInfoDto>, string>("GetPolicyInfoByUsername", username);
    }

    /// <summary>
    /// This posts to the "SendCustomEmail" action with a SendCustomEmailModel, the same action and
    /// model as EmailConnector.SendCustomEmail, but under this connector's controller name, and
    /// returns the ApiResponse.
    /// </summary>
    public ApiResponse SendActivationEmail(SendCustomEmailModel requestModel)
    {
      return Post<SendCustomEmailModel>("SendCustomEmail", requestModel);
    }

    public PortalBaseConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }
  }
}
