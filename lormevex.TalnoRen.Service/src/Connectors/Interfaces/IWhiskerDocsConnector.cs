/*
 * Declares one call that returns WhiskerDocs pet-parent data keyed by policy id.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;


namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IWhiskerDocsConnector
    {
        GetWhiskerDocsPetParentDataResponse GetPolicyData(Guid policyId);
    }
}
