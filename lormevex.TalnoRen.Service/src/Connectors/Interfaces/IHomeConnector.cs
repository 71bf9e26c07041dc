/*
 * Declares one call that returns HomeResponse data for a HomeModel request.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IHomeConnector
    {
        HomeResponse GetHomeInfo(HomeModel request);
    }
}
