/*
 * Declares one lookup that returns reset-password policy details for a policy id.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IResetPasswordConnector
    {
        ResetPasswordPolicyDetailsResponse GetResetPasswordDetails(Guid policyId);
    }
}
