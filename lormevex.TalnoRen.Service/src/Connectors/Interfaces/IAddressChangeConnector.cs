/*
 * Declares the policy address-change operations: submitting and confirming a change with the same
 * ChangeAddressModel, plus state list and pet-parent address lookups by policy id.
 */
using BraraRa.Models.DTO;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IAddressChangeConnector
    {
        ChangeAddressResponse ChangeAddress(ChangeAddressModel model);
        bool ConfirmAddressChange(ChangeAddressModel model);
        Dictionary<string, string> GetStatesList(Guid policyId);
        AddressPetParentDto GetAddressPetParentDto(Guid policyId);
    }
}
