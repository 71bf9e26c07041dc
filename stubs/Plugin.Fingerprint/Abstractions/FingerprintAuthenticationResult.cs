// Stand-in for Plugin.Fingerprint's FingerprintAuthenticationResult: whether the finger on the reader was accepted.
namespace Plugin.Fingerprint.Abstractions
{
    public class FingerprintAuthenticationResult
    {
        public bool Authenticated { get; set; }
    }
}
