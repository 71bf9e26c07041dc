/*
 * Declares the shared portal lookups that link usernames, policies and brands. They cover the
 * default and latest policy ids, policy info and account details per username, and access checks.
 * An API version check is included.
 */
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IPortalBaseConnector
    {
        public Guid GetLatestPolicyVersionId(Guid policyId);
        Guid GetDefaultPolicyId(string username);
        List<PolicyInfoDto> GetPolicyInfoByUsername(string username);
        AccountDetails GetAccountDetails(string username);
        bool CheckUserHasAccessToPolicy(CheckUserAccessModel requestModel);
        IDictionary<Guid, string> GetPolicyIdByUsername(string username);
        string GetBrandByPolicyid(Guid policyId);
        /// <summary>
        /// Returns the email and the zip code packed into one KeyValuePair rather than a named
        /// type.
        /// </summary>
        KeyValuePair<string, string> GetEmailAndZipCodeFromPolicyId(Guid polId);
        ApiVersionResponse CheckApiVersion(ApiVersionRequest requestData);
    }
}
