/*
 * Holds the API endpoint and key, SSL public keys, proxy settings, and notification hub and App
 * Center credentials, read through IAppSecrets and IAppAuthModel. All are constant strings;
 * IsAnalyticsEnabled has no initializer and so is false.
 */
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;

namespace LorbeBex.Configurations
{
    public sealed class IxdaDorAppSecrets : IAppSecrets, IAppAuthModel
    {
        public bool IsAnalyticsEnabled { get; }

        public string ApiUrl { get; } = "https://appapi.example/api/";
        public string ApiKey { get; } = "YOUR_API_KEY";
        public string ApiSslPublicKey { get; } = "";
        public string FallbackApiSslPublicKey { get; } = "";
        public string ProxyHost { get; } = "#PROXY_HOST#";
        public string ProxyPort { get; } = "#PROXY_PORT#";
        /// <summary>
        /// An Endpoint, SharedAccessKeyName and SharedAccessKey triple joined by semicolons.
        /// </summary>
        public string NotificationHubConnectionString { get; } = "Endpoint=sb://YOUR_HUB_NAMESPACE.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";
        public string NotificationHubAppIdentifier { get; } = "YOUR_NOTIFICATION_HUB_APP_ID";
        public string AppCenterAndroidSecretKey { get; } = "YOUR_APPCENTER_ANDROID_SECRET";
        public string AppCenterIOSSecretKey { get; } = "YOUR_APPCENTER_IOS_SECRET";
    }
}
