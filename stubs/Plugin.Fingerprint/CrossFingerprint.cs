// Stand-in for Plugin.Fingerprint's CrossFingerprint: the phone's fingerprint reader.
namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static FingerprintImplementation Current { get; } = new FingerprintImplementation();
    }
}
