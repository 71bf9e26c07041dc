/*
 * Sends claim-contact requests through the inherited Post under the controller name
 * "ContactClaims"; the constructor passes the serializer straight to the base class.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class ContactClaimsConnector : ApiConnectionBase, IContactClaimsConnector
    {
        protected override string ControllerName => "ContactClaims";

        public ContactClaimsConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }

        public ContactClaimsInfoResponse GetContactClaimsInfo(string requestData)
        {
            return this.Post<ContactClaimsInfoResponse, string>("GetContactClaimsInfo", requestData);
        }

        /// <summary>
        /// The one-type-argument Post overload names only the request type and yields an
        /// ApiResponse, so no result model is read back.
        /// </summary>
        public ApiResponse SendQuestion(ClaimsSendQuestionModel requestModel)
        {
            return this.Post<ClaimsSendQuestionModel>("SendQuestion", requestModel);
        }
    }
}
