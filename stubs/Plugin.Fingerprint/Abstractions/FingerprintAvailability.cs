// Stand-in for Plugin.Fingerprint's FingerprintAvailability: whether the device can authenticate.
namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAvailability
    {
        Available,
        /// <summary>
        /// The device has no biometric authentication (as on this host).
        /// </summary>
        NoImplementation
    }
}
