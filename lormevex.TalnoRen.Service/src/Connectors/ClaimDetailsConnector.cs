/*
 * Wraps two calls under the controller name "ClaimDetails". Claim details come back as a
 * ClaimDetailsResponse and the EOB document as a byte array. Each method hands an action name and
 * the request to the inherited Post.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class ClaimDetailsConnector : ApiConnectionBase, IClaimDetailsConnector
    {
        public ClaimDetailsConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }

        protected override string ControllerName => "ClaimDetails";

        public ClaimDetailsResponse GetClaimDetails(GetClaimDetailsModel request)
        {
            return this.Post<ClaimDetailsResponse, GetClaimDetailsModel>("GetClaimDetails", request);
        }

        public byte[] GetEOBDocument(GetEOBModel request)
        {
            // With byte[] as the result type, the document is read back as raw bytes rather than
            // into a response model.
            return this.Post<byte[], GetEOBModel>("GetEOBDocument", request);
        }
    }
}
