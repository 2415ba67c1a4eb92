// Stand-in for the device side of Plugin.Fingerprint on this host, which has no biometric sensor: nothing is available, no prompt authenticates.
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    internal sealed class NoSensorFingerprint : IFingerprint
    {
        public Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false)
            => Task.FromResult(FingerprintAvailability.NoImplementation);

        public Task<AuthenticationType> GetAuthenticationTypeAsync()
            => Task.FromResult(AuthenticationType.None);

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig)
            => Task.FromResult(new FingerprintAuthenticationResult { Authenticated = false });
    }
}
