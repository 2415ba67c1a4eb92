using NORRATEC.Interfaces;

namespace LorbeBex.Maui.Configurations;

/// <inheritdoc cref="IApplePayConfiguration" />
public sealed class IxdaDorApplePayConfiguration : IApplePayConfiguration
{
    /// <inheritdoc />
    public string MerchantId { get; } = "YOUR_APPLE_PAY_MERCHANT_ID";

    /// <inheritdoc />
    public string CountryCode { get; } = "AU";

    /// <inheritdoc />
    public string CurrencyCode { get; } = "AUD";

    /// <inheritdoc />
    public IEnumerable<string> PaymentNetworks { get; } = ["Visa", "MasterCard", "Discover", "JCB", "AmEx"];
}
