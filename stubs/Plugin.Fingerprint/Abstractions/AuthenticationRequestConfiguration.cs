// Stand-in for Plugin.Fingerprint's AuthenticationRequestConfiguration: what the fingerprint prompt says. The phone
// stand-in's reader takes the finger without showing a prompt.
namespace Plugin.Fingerprint.Abstractions
{
    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
        }
    }
}
