/*
 * Handles address lookups and changes for a policy through the portal's Address controller; each
 * call posts its argument as JSON to Address/<endpoint>, and the base class adds the cookie and
 * turns failures into exceptions.
 */
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using BraraRa.Models.DTO;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class AddressChangeConnector : ApiConnectionBase, IAddressChangeConnector
    {
        /// <summary>
        /// The segment is Address, not AddressChange, so URLs take the form
        /// ApiBaseUrl/Address/&lt;endpoint&gt;.
        /// </summary>
        protected override string ControllerName
        {
            get { return "Address"; }
        }

        public AddressPetParentDto GetAddressPetParentDto(Guid policyId)
        {
            return Post<AddressPetParentDto, Guid>("GetAddressPetParentDto", policyId);
        }

        
        public ChangeAddressResponse ChangeAddress(ChangeAddressModel model)
        {
            return Post<ChangeAddressResponse, ChangeAddressModel>("ChangeAddress", model);
        }

        
        /// <summary>
        /// Posts the same model type as ChangeAddress, but to its own endpoint, and returns only
        /// the server's bool.
        /// </summary>
        public bool ConfirmAddressChange(ChangeAddressModel model)
        {
            return Post<bool, ChangeAddressModel>("ConfirmAddressChange", model);
        }

        
        public Dictionary<string, string> GetStatesList(Guid policyId)
        {
            return Post<Dictionary<string, string>, Guid>("GetStatesList", policyId);
        }

        public AddressChangeConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }
    }
}
