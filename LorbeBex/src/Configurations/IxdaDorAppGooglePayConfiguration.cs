/*
 * Google Pay settings for Australian dollar payments through the windcave gateway, all read-only
 * constants. The network and auth-method lists are built once for each instance.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces;

namespace LorbeBex.Configurations
{
    public sealed class IxdaDorAppGooglePayConfiguration : IGooglePayConfiguration
    {
        public string MerchantId { get; } = "YOUR_GOOGLE_PAY_MERCHANT_ID";
        public string CountryCode { get; } = "AU";
        public string CurrencyCode { get; } = "AUD";
        public string GatewayMerchant { get; } = "windcave";
        public string MerchantName { get; } = "IxdaDor";
        public IEnumerable<string> PaymentNetworks { get; } = new List<string> { "VISA", "MASTERCARD", "AMEX", "JCB", "DISCOVER" };
        public IEnumerable<string> AuthMethods { get; } = new List<string> { "PAN_ONLY", "CRYPTOGRAM_3DS" };
        /// <summary>
        /// Has no initializer, so it is always false.
        /// </summary>
        public bool IsTestModeEnabled { get; }
    }
}
