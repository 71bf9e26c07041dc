/*
 * Declares claim detail lookup and retrieval of an EOB document, which comes back as a raw byte
 * array rather than a response object.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IClaimDetailsConnector
    {
        ClaimDetailsResponse GetClaimDetails(GetClaimDetailsModel request);
        byte[] GetEOBDocument(GetEOBModel request);
    }
}
