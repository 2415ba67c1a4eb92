/*
 * Apple Pay merchant, region and card-network settings exposed read-only through
 * IApplePayConfiguration; the network names use Apple's mixed-case spelling.
 */
using NORRATEC.Interfaces;

namespace SelmeTra.Maui.Configurations;

public sealed class AllaNorApplePayConfiguration : IApplePayConfiguration
{
    public string MerchantId { get; } = "YOUR_APPLE_PAY_MERCHANT_ID";
    public string CountryCode { get; } = "AU";
    public string CurrencyCode { get; } = "AUD";
    public IEnumerable<string?> PaymentNetworks { get; } = new List<string?> { "Visa", "MasterCard", "Discover", "JCB", "AmEx" };
}
