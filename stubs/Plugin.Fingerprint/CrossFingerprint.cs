// Stand-in for Plugin.Fingerprint's CrossFingerprint: the device's IFingerprint; a test may set its own.
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; set; } = new NoSensorFingerprint();
    }
}
