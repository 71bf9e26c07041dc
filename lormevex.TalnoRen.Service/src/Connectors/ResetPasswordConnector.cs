/*
 * Fetches the policy details for a password reset by posting the policy Guid to
 * "GetResetPasswordDetails" under the "ResetPassword" controller name, returning a
 * ResetPasswordPolicyDetailsResponse.
 */
using System;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class ResetPasswordConnector : ApiConnectionBase, IResetPasswordConnector
  {
    protected override string ControllerName => "ResetPassword";

    public ResetPasswordConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    public ResetPasswordPolicyDetailsResponse GetResetPasswordDetails(Guid policyId)
    {
      return this.Post<ResetPasswordPolicyDetailsResponse, Guid>("GetResetPasswordDetails", policyId);
    }
  }
}
