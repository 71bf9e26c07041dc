/*
 * Carries a client's version, build and platform strings, none of them validated.
 */
namespace BraraRa.Models.Requests
{
    public class ApiVersionRequest
    {
        public string VersionNumber { get; set; }

        public string BuildNumber { get; set; }

        public string Platform { get; set; }            
    }
}
