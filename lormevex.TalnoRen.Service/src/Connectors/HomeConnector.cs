/*
 * Posts a HomeModel to the "GetHomeInfo" action under the "Home" controller name and returns the
 * HomeResponse; the serializer is forwarded to the base class.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class HomeConnector : ApiConnectionBase, IHomeConnector
    {

        public HomeResponse GetHomeInfo(HomeModel request)
        {
            return this.Post<HomeResponse, HomeModel>("GetHomeInfo", request);
        }

        protected override string ControllerName => "Home";

        public HomeConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }
    }
}
