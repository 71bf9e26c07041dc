// Stand-in for Plugin.Fingerprint's FingerprintAvailability: whether the reader can be used.
namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAvailability
    {
        Available
    }
}
