/*
 * Pairs a target username with separate domain credentials; nothing here checks them.
 */
namespace BraraRa.Models.Requests
{
    public class AuthenticateOverrideModel
    {
        public string Username { get; set; }
        public string DomainUsername { get; set; }
        public string DomainPassword { get; set; }
    }
}
