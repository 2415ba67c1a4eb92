// Stand-in for Plugin.Fingerprint's IFingerprint: the device's biometric authentication.
using System.Threading.Tasks;

namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false);

        Task<AuthenticationType> GetAuthenticationTypeAsync();

        /// <summary>
        /// Unlike the library's, this takes no cancellation token.
        /// </summary>
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig);
    }
}
