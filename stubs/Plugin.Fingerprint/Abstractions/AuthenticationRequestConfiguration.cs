// Stand-in for Plugin.Fingerprint's AuthenticationRequestConfiguration: what the authentication prompt shows and allows.
namespace Plugin.Fingerprint.Abstractions
{
    public class AuthenticationRequestConfiguration
    {
        public string Title { get; }

        public string Reason { get; }

        public bool ConfirmationRequired { get; set; }

        public bool AllowAlternativeAuthentication { get; set; }

        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }
    }
}
