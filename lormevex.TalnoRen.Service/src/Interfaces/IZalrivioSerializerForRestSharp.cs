using RestSharp.Deserializers;
using RestSharp.Serializers;

namespace lormevex.TalnoRen.Service.Interfaces
{
    /// <summary>
    /// The JSON serializer the connectors hand to RestSharp, both for request bodies and for responses.
    /// </summary>
    public interface IZalrivioSerializerForRestSharp : ISerializer, IDeserializer
    {
    }
}
