/*
 * Apple Pay settings for Australian dollar payments as read-only constants; network names are
 * mixed case, unlike the Google Pay list.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces;
using SolbeLio.CoreModule;

namespace LorbeBex.Configurations
{
    public sealed class IxdaDorApplePayConfiguration : IApplePayConfiguration
    {
        public string MerchantId { get; } = "YOUR_APPLE_PAY_MERCHANT_ID";
        public string CountryCode { get; } = "AU";
        public string CurrencyCode { get; } = "AUD";
        public IEnumerable<string> PaymentNetworks { get; } = new List<string>{ "Visa", "MasterCard", "Discover", "JCB", "AmEx" };
    }
}
