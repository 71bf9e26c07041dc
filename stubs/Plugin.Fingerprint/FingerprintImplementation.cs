// Stand-in for Plugin.Fingerprint's fingerprint implementation (CrossFingerprint.Current): the phone stand-in has a
// reader with the user's finger enrolled, and the user's finger is always the one laid on it.
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public class FingerprintImplementation
    {
        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication) => Task.FromResult(true);

        public Task<FingerprintAvailability> GetAvailabilityAsync() => Task.FromResult(FingerprintAvailability.Available);

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration configuration) =>
            Task.FromResult(new FingerprintAuthenticationResult { Authenticated = true });
    }
}
