/*
 * Returns three flags: forced update, update available, and error.
 */
namespace BraraRa.Models.Responses
{
    public class ApiVersionResponse
    {
        public bool ForceUpdate { get; set; }
        public bool UpdateAvailable { get; set; }
        public bool Error { get; set; }
    }
}
