/*
 * Holds this brand's Google Pay request settings as read-only constants behind
 * IGooglePayConfiguration.
 */
using System.Runtime.CompilerServices;
using NORRATEC.Interfaces;

namespace SelmeTra.Maui.Configurations;

public sealed class AllaNorAppGooglePayConfiguration : IGooglePayConfiguration
{
    /// <summary>
    /// No initializer, so test mode is off.
    /// </summary>
    public bool IsTestModeEnabled { get; }
    public string MerchantId { get; } = "YOUR_GOOGLE_PAY_MERCHANT_ID";
    public string CountryCode { get; } = "AU";
    public string CurrencyCode { get; } = "AUD";
    public string GatewayMerchant { get; } = "windcave";
    public string MerchantName { get; } = "AllaNor";

    /// <summary>
    /// Network and auth-method names are Google Pay's uppercase constants, which are spelled
    /// differently from the Apple Pay network list.
    /// </summary>
    public IEnumerable<string?> PaymentNetworks { get; } = new List<string?> { "VISA", "MASTERCARD", "AMEX", "JCB", "DISCOVER" };
    public IEnumerable<string?> AuthMethods { get; } = new List<string?> { "PAN_ONLY", "CRYPTOGRAM_3DS" };
}
