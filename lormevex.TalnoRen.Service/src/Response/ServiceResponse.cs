/*
 * Plain containers pairing a request model of any type with an optional service message.
 */
namespace lormevex.TalnoRen.Service.Response
{
    public class ServiceMessage
    {
        public string Message { get; set; }
    }

    public class ServiceResponse<T>
    {
        public T RequestModel { get; set; }

        public ServiceMessage Message { get; set; }
    }
}
