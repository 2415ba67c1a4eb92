// Stand-in for Plugin.Fingerprint's FingerprintAuthenticationResult: the outcome of an authentication prompt.
namespace Plugin.Fingerprint.Abstractions
{
    public class FingerprintAuthenticationResult
    {
        public bool Authenticated { get; set; }
    }
}
